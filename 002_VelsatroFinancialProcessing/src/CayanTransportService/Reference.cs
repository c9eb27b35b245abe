namespace Velsatro.Financial.Processing.CayanTransportService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://transport.merchantware.net/v4/", ConfigurationName="CayanTransportService.TransportServiceSoap")]
    public interface TransportServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://transport.merchantware.net/v4/CreateTransaction", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TransportResponse CreateTransaction(string merchantName, string merchantSiteId, string merchantKey, TransportRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://transport.merchantware.net/v4/")]
    public partial class TransportRequest {
        
        private string transactionTypeField;
        
        private decimal amountField;
        
        private string clerkIdField;
        
        private string orderNumberField;
        
        private string dbaField;
        
        private string softwareNameField;
        
        private string softwareVersionField;
        
        private string cardholderField;
        
        private string addressLine1Field;
        
        private string zipField;
        
        private string terminalIdField;
        
        private string redirectLocationField;
        
        private string logoLocationField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string TransactionType {
            get {
                return this.transactionTypeField;
            }
            set {
                this.transactionTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ClerkId {
            get {
                return this.clerkIdField;
            }
            set {
                this.clerkIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string OrderNumber {
            get {
                return this.orderNumberField;
            }
            set {
                this.orderNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Dba {
            get {
                return this.dbaField;
            }
            set {
                this.dbaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string SoftwareName {
            get {
                return this.softwareNameField;
            }
            set {
                this.softwareNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string SoftwareVersion {
            get {
                return this.softwareVersionField;
            }
            set {
                this.softwareVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string Cardholder {
            get {
                return this.cardholderField;
            }
            set {
                this.cardholderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string AddressLine1 {
            get {
                return this.addressLine1Field;
            }
            set {
                this.addressLine1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string Zip {
            get {
                return this.zipField;
            }
            set {
                this.zipField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string TerminalId {
            get {
                return this.terminalIdField;
            }
            set {
                this.terminalIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string RedirectLocation {
            get {
                return this.redirectLocationField;
            }
            set {
                this.redirectLocationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string LogoLocation {
            get {
                return this.logoLocationField;
            }
            set {
                this.logoLocationField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://transport.merchantware.net/v4/")]
    public partial class TransportResponse {
        
        private string transportKeyField;
        
        private Message[] messagesField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string TransportKey {
            get {
                return this.transportKeyField;
            }
            set {
                this.transportKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        public Message[] Messages {
            get {
                return this.messagesField;
            }
            set {
                this.messagesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://transport.merchantware.net/v4/")]
    public partial class Message {
        
        private string informationField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Information {
            get {
                return this.informationField;
            }
            set {
                this.informationField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TransportServiceSoapClient : System.ServiceModel.ClientBase<TransportServiceSoap>, TransportServiceSoap {
        
        public TransportServiceSoapClient() : 
                base(ConfigEndpoint.Binding("CayanTransportService.TransportServiceSoap", "*"), ConfigEndpoint.Address("CayanTransportService.TransportServiceSoap", "*")) {
        }
        
        public TransportResponse CreateTransaction(string merchantName, string merchantSiteId, string merchantKey, TransportRequest request) {
            return base.Channel.CreateTransaction(merchantName, merchantSiteId, merchantKey, request);
        }
    }
}
