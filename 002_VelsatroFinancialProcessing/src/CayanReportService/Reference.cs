namespace Velsatro.Financial.Processing.CayanReportService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.merchantwarehouse.com/merchantware/v45/", ConfigurationName="CayanReportService.MustangReportingSoap")]
    public interface MustangReportingSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.merchantwarehouse.com/merchantware/v45/DetailsByTransportKey", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TransactionResult DetailsByTransportKey(string merchantName, string merchantSiteId, string merchantKey, string transportKey);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.merchantwarehouse.com/merchantware/v45/")]
    public partial class TransactionResult {
        
        private string statusField;
        
        private string errorMessageField;
        
        private PaymentDetails paymentDetailsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ErrorMessage {
            get {
                return this.errorMessageField;
            }
            set {
                this.errorMessageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public PaymentDetails PaymentDetails {
            get {
                return this.paymentDetailsField;
            }
            set {
                this.paymentDetailsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.merchantwarehouse.com/merchantware/v45/")]
    public partial class PaymentDetails {
        
        private PaymentDetail paymentDetailField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PaymentDetail PaymentDetail {
            get {
                return this.paymentDetailField;
            }
            set {
                this.paymentDetailField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.merchantwarehouse.com/merchantware/v45/")]
    public partial class PaymentDetail {
        
        private string statusField;
        
        private string paymentTypeField;
        
        private string authorizationCodeField;
        
        private string customerField;
        
        private string accountNumberField;
        
        private AmountDetail amountDetailField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string PaymentType {
            get {
                return this.paymentTypeField;
            }
            set {
                this.paymentTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string AuthorizationCode {
            get {
                return this.authorizationCodeField;
            }
            set {
                this.authorizationCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Customer {
            get {
                return this.customerField;
            }
            set {
                this.customerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string AccountNumber {
            get {
                return this.accountNumberField;
            }
            set {
                this.accountNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public AmountDetail AmountDetail {
            get {
                return this.amountDetailField;
            }
            set {
                this.amountDetailField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.merchantwarehouse.com/merchantware/v45/")]
    public partial class AmountDetail {
        
        private decimal amountApprovedField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public decimal AmountApproved {
            get {
                return this.amountApprovedField;
            }
            set {
                this.amountApprovedField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class MustangReportingSoapClient : System.ServiceModel.ClientBase<MustangReportingSoap>, MustangReportingSoap {
        
        public MustangReportingSoapClient(string endpointConfigurationName) : 
                base(ConfigEndpoint.Binding("CayanReportService.MustangReportingSoap", endpointConfigurationName), ConfigEndpoint.Address("CayanReportService.MustangReportingSoap", endpointConfigurationName)) {
        }
        
        public TransactionResult DetailsByTransportKey(string merchantName, string merchantSiteId, string merchantKey, string transportKey) {
            return base.Channel.DetailsByTransportKey(merchantName, merchantSiteId, merchantKey, transportKey);
        }
    }
}
