namespace Velsatro.Financial.Processing.FirstAmericanService {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AchQueryRejectsInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class AchQueryRejectsInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AuthInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class AuthInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreditInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class CreditInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreditAloneInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class CreditAloneInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReAuthInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class ReAuthInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="QueryInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class QueryInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReDebitInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class ReDebitInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReSaleInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class ReSaleInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SettleInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class SettleInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TipAdjustInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class TipAdjustInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VoidInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class VoidInput : GatewayInput {
        
        private string refNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string refNumber {
            get {
                return this.refNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.refNumberField, value) != true)) {
                    this.refNumberField = value;
                    this.RaisePropertyChanged("refNumber");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SaleInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class SaleInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VaultCreateAchInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class VaultCreateAchInput : GatewayInput {
        
        private string abaField;
        
        private string accountTypeField;
        
        private string ddaField;
        
        private string ownerCityField;
        
        private string ownerNameField;
        
        private string ownerStateField;
        
        private string ownerStreetField;
        
        private string ownerZipField;
        
        private string vaultKeyField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string aba {
            get {
                return this.abaField;
            }
            set {
                if ((object.ReferenceEquals(this.abaField, value) != true)) {
                    this.abaField = value;
                    this.RaisePropertyChanged("aba");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string accountType {
            get {
                return this.accountTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.accountTypeField, value) != true)) {
                    this.accountTypeField = value;
                    this.RaisePropertyChanged("accountType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string dda {
            get {
                return this.ddaField;
            }
            set {
                if ((object.ReferenceEquals(this.ddaField, value) != true)) {
                    this.ddaField = value;
                    this.RaisePropertyChanged("dda");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ownerCity {
            get {
                return this.ownerCityField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerCityField, value) != true)) {
                    this.ownerCityField = value;
                    this.RaisePropertyChanged("ownerCity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ownerName {
            get {
                return this.ownerNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerNameField, value) != true)) {
                    this.ownerNameField = value;
                    this.RaisePropertyChanged("ownerName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ownerState {
            get {
                return this.ownerStateField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerStateField, value) != true)) {
                    this.ownerStateField = value;
                    this.RaisePropertyChanged("ownerState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ownerStreet {
            get {
                return this.ownerStreetField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerStreetField, value) != true)) {
                    this.ownerStreetField = value;
                    this.RaisePropertyChanged("ownerStreet");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ownerZip {
            get {
                return this.ownerZipField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerZipField, value) != true)) {
                    this.ownerZipField = value;
                    this.RaisePropertyChanged("ownerZip");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string vaultKey {
            get {
                return this.vaultKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.vaultKeyField, value) != true)) {
                    this.vaultKeyField = value;
                    this.RaisePropertyChanged("vaultKey");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VaultCreateCreditCardInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class VaultCreateCreditCardInput : GatewayInput {
        
        private string cardExpMonthField;
        
        private string cardExpYearField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string cardNumberField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string cardTypeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string creditCardCryptogramField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string creditCardTokenField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerStreetField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerZipField;
        
        private string vaultKeyField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string cardExpMonth {
            get {
                return this.cardExpMonthField;
            }
            set {
                if ((object.ReferenceEquals(this.cardExpMonthField, value) != true)) {
                    this.cardExpMonthField = value;
                    this.RaisePropertyChanged("cardExpMonth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string cardExpYear {
            get {
                return this.cardExpYearField;
            }
            set {
                if ((object.ReferenceEquals(this.cardExpYearField, value) != true)) {
                    this.cardExpYearField = value;
                    this.RaisePropertyChanged("cardExpYear");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string cardNumber {
            get {
                return this.cardNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.cardNumberField, value) != true)) {
                    this.cardNumberField = value;
                    this.RaisePropertyChanged("cardNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string cardType {
            get {
                return this.cardTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.cardTypeField, value) != true)) {
                    this.cardTypeField = value;
                    this.RaisePropertyChanged("cardType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string creditCardCryptogram {
            get {
                return this.creditCardCryptogramField;
            }
            set {
                if ((object.ReferenceEquals(this.creditCardCryptogramField, value) != true)) {
                    this.creditCardCryptogramField = value;
                    this.RaisePropertyChanged("creditCardCryptogram");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string creditCardToken {
            get {
                return this.creditCardTokenField;
            }
            set {
                if ((object.ReferenceEquals(this.creditCardTokenField, value) != true)) {
                    this.creditCardTokenField = value;
                    this.RaisePropertyChanged("creditCardToken");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerName {
            get {
                return this.ownerNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerNameField, value) != true)) {
                    this.ownerNameField = value;
                    this.RaisePropertyChanged("ownerName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerStreet {
            get {
                return this.ownerStreetField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerStreetField, value) != true)) {
                    this.ownerStreetField = value;
                    this.RaisePropertyChanged("ownerStreet");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerZip {
            get {
                return this.ownerZipField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerZipField, value) != true)) {
                    this.ownerZipField = value;
                    this.RaisePropertyChanged("ownerZip");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string vaultKey {
            get {
                return this.vaultKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.vaultKeyField, value) != true)) {
                    this.vaultKeyField = value;
                    this.RaisePropertyChanged("vaultKey");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VaultCreateShippingAddressInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class VaultCreateShippingAddressInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VaultDeleteContainerAndAllAsscDataInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class VaultDeleteContainerAndAllAsscDataInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VaultDeleteAchRecordInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class VaultDeleteAchRecordInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VaultDeleteCreditCardRecordInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class VaultDeleteCreditCardRecordInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VaultDeleteShippingRecordInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class VaultDeleteShippingRecordInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VaultUpdateContainerInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class VaultUpdateContainerInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VaultUpdateAchRecordInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class VaultUpdateAchRecordInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VaultUpdateCreditCardRecordInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class VaultUpdateCreditCardRecordInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VaultUpdateShippingAddressInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class VaultUpdateShippingAddressInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VaultQueryForAchInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class VaultQueryForAchInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VaultQueryForCreditCardInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class VaultQueryForCreditCardInput : GatewayInput {
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<bool> queryDefaultField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string queryVaultKeyField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> queryDefault {
            get {
                return this.queryDefaultField;
            }
            set {
                if ((this.queryDefaultField.Equals(value) != true)) {
                    this.queryDefaultField = value;
                    this.RaisePropertyChanged("queryDefault");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string queryVaultKey {
            get {
                return this.queryVaultKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.queryVaultKeyField, value) != true)) {
                    this.queryVaultKeyField = value;
                    this.RaisePropertyChanged("queryVaultKey");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VaultQueryForShippingInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class VaultQueryForShippingInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VaultQueryVaultInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class VaultQueryVaultInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AchCreateCategoryInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class AchCreateCategoryInput : GatewayInput {
        
        private string achCategoryTextField;
        
        private string achClassCodeField;
        
        private string achEntryField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string achCategoryText {
            get {
                return this.achCategoryTextField;
            }
            set {
                if ((object.ReferenceEquals(this.achCategoryTextField, value) != true)) {
                    this.achCategoryTextField = value;
                    this.RaisePropertyChanged("achCategoryText");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string achClassCode {
            get {
                return this.achClassCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.achClassCodeField, value) != true)) {
                    this.achClassCodeField = value;
                    this.RaisePropertyChanged("achClassCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string achEntry {
            get {
                return this.achEntryField;
            }
            set {
                if ((object.ReferenceEquals(this.achEntryField, value) != true)) {
                    this.achEntryField = value;
                    this.RaisePropertyChanged("achEntry");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AchDeleteCategoryInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class AchDeleteCategoryInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AchSetupStoreInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class AchSetupStoreInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AchDebitOrAchCreditVaultInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class AchDebitOrAchCreditVaultInput : GatewayInput {
        
        private System.Nullable<bool> autoGenerateorderIdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string categoryTextField;
        
        private string orderIdField;
        
        private System.Nullable<bool> orderIdIsUniqueField;
        
        private string transactionAmountField;
        
        private string vaultKeyField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> autoGenerateorderId {
            get {
                return this.autoGenerateorderIdField;
            }
            set {
                if ((this.autoGenerateorderIdField.Equals(value) != true)) {
                    this.autoGenerateorderIdField = value;
                    this.RaisePropertyChanged("autoGenerateorderId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string categoryText {
            get {
                return this.categoryTextField;
            }
            set {
                if ((object.ReferenceEquals(this.categoryTextField, value) != true)) {
                    this.categoryTextField = value;
                    this.RaisePropertyChanged("categoryText");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string orderId {
            get {
                return this.orderIdField;
            }
            set {
                if ((object.ReferenceEquals(this.orderIdField, value) != true)) {
                    this.orderIdField = value;
                    this.RaisePropertyChanged("orderId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> orderIdIsUnique {
            get {
                return this.orderIdIsUniqueField;
            }
            set {
                if ((this.orderIdIsUniqueField.Equals(value) != true)) {
                    this.orderIdIsUniqueField = value;
                    this.RaisePropertyChanged("orderIdIsUnique");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string transactionAmount {
            get {
                return this.transactionAmountField;
            }
            set {
                if ((object.ReferenceEquals(this.transactionAmountField, value) != true)) {
                    this.transactionAmountField = value;
                    this.RaisePropertyChanged("transactionAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string vaultKey {
            get {
                return this.vaultKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.vaultKeyField, value) != true)) {
                    this.vaultKeyField = value;
                    this.RaisePropertyChanged("vaultKey");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AuthInputUsingVault", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class AuthInputUsingVault : GatewayInput {
        
        [System.Runtime.Serialization.OptionalField()]
        private string cVVField;
        
        private string orderIdField;
        
        private System.Nullable<bool> orderIdIsUniqueField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerCityField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerCountryField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerEmailField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerPhoneField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerStateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerStreetField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerStreet2Field;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerZipField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<bool> preventPartialField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string recurringField;
        
        private string transactionAmountField;
        
        private string vaultKeyField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string cVV {
            get {
                return this.cVVField;
            }
            set {
                if ((object.ReferenceEquals(this.cVVField, value) != true)) {
                    this.cVVField = value;
                    this.RaisePropertyChanged("cVV");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string orderId {
            get {
                return this.orderIdField;
            }
            set {
                if ((object.ReferenceEquals(this.orderIdField, value) != true)) {
                    this.orderIdField = value;
                    this.RaisePropertyChanged("orderId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> orderIdIsUnique {
            get {
                return this.orderIdIsUniqueField;
            }
            set {
                if ((this.orderIdIsUniqueField.Equals(value) != true)) {
                    this.orderIdIsUniqueField = value;
                    this.RaisePropertyChanged("orderIdIsUnique");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerCity {
            get {
                return this.ownerCityField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerCityField, value) != true)) {
                    this.ownerCityField = value;
                    this.RaisePropertyChanged("ownerCity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerCountry {
            get {
                return this.ownerCountryField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerCountryField, value) != true)) {
                    this.ownerCountryField = value;
                    this.RaisePropertyChanged("ownerCountry");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerEmail {
            get {
                return this.ownerEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerEmailField, value) != true)) {
                    this.ownerEmailField = value;
                    this.RaisePropertyChanged("ownerEmail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerName {
            get {
                return this.ownerNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerNameField, value) != true)) {
                    this.ownerNameField = value;
                    this.RaisePropertyChanged("ownerName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerPhone {
            get {
                return this.ownerPhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerPhoneField, value) != true)) {
                    this.ownerPhoneField = value;
                    this.RaisePropertyChanged("ownerPhone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerState {
            get {
                return this.ownerStateField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerStateField, value) != true)) {
                    this.ownerStateField = value;
                    this.RaisePropertyChanged("ownerState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerStreet {
            get {
                return this.ownerStreetField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerStreetField, value) != true)) {
                    this.ownerStreetField = value;
                    this.RaisePropertyChanged("ownerStreet");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerStreet2 {
            get {
                return this.ownerStreet2Field;
            }
            set {
                if ((object.ReferenceEquals(this.ownerStreet2Field, value) != true)) {
                    this.ownerStreet2Field = value;
                    this.RaisePropertyChanged("ownerStreet2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerZip {
            get {
                return this.ownerZipField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerZipField, value) != true)) {
                    this.ownerZipField = value;
                    this.RaisePropertyChanged("ownerZip");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> preventPartial {
            get {
                return this.preventPartialField;
            }
            set {
                if ((this.preventPartialField.Equals(value) != true)) {
                    this.preventPartialField = value;
                    this.RaisePropertyChanged("preventPartial");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string recurring {
            get {
                return this.recurringField;
            }
            set {
                if ((object.ReferenceEquals(this.recurringField, value) != true)) {
                    this.recurringField = value;
                    this.RaisePropertyChanged("recurring");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string transactionAmount {
            get {
                return this.transactionAmountField;
            }
            set {
                if ((object.ReferenceEquals(this.transactionAmountField, value) != true)) {
                    this.transactionAmountField = value;
                    this.RaisePropertyChanged("transactionAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string vaultKey {
            get {
                return this.vaultKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.vaultKeyField, value) != true)) {
                    this.vaultKeyField = value;
                    this.RaisePropertyChanged("vaultKey");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CloseBatchInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class CloseBatchInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreditAloneInputUsingVault", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class CreditAloneInputUsingVault : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SaleInputUsingVault", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class SaleInputUsingVault : GatewayInput {
        
        [System.Runtime.Serialization.OptionalField()]
        private string cVVField;
        
        private string orderIdField;
        
        private System.Nullable<bool> orderIdIsUniqueField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerCityField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerCountryField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerEmailField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerPhoneField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerStateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerStreetField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerStreet2Field;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ownerZipField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<bool> preventPartialField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string recurringField;
        
        private string transactionAmountField;
        
        private string vaultKeyField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string cVV {
            get {
                return this.cVVField;
            }
            set {
                if ((object.ReferenceEquals(this.cVVField, value) != true)) {
                    this.cVVField = value;
                    this.RaisePropertyChanged("cVV");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string orderId {
            get {
                return this.orderIdField;
            }
            set {
                if ((object.ReferenceEquals(this.orderIdField, value) != true)) {
                    this.orderIdField = value;
                    this.RaisePropertyChanged("orderId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> orderIdIsUnique {
            get {
                return this.orderIdIsUniqueField;
            }
            set {
                if ((this.orderIdIsUniqueField.Equals(value) != true)) {
                    this.orderIdIsUniqueField = value;
                    this.RaisePropertyChanged("orderIdIsUnique");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerCity {
            get {
                return this.ownerCityField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerCityField, value) != true)) {
                    this.ownerCityField = value;
                    this.RaisePropertyChanged("ownerCity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerCountry {
            get {
                return this.ownerCountryField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerCountryField, value) != true)) {
                    this.ownerCountryField = value;
                    this.RaisePropertyChanged("ownerCountry");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerEmail {
            get {
                return this.ownerEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerEmailField, value) != true)) {
                    this.ownerEmailField = value;
                    this.RaisePropertyChanged("ownerEmail");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerName {
            get {
                return this.ownerNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerNameField, value) != true)) {
                    this.ownerNameField = value;
                    this.RaisePropertyChanged("ownerName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerPhone {
            get {
                return this.ownerPhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerPhoneField, value) != true)) {
                    this.ownerPhoneField = value;
                    this.RaisePropertyChanged("ownerPhone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerState {
            get {
                return this.ownerStateField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerStateField, value) != true)) {
                    this.ownerStateField = value;
                    this.RaisePropertyChanged("ownerState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerStreet {
            get {
                return this.ownerStreetField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerStreetField, value) != true)) {
                    this.ownerStreetField = value;
                    this.RaisePropertyChanged("ownerStreet");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerStreet2 {
            get {
                return this.ownerStreet2Field;
            }
            set {
                if ((object.ReferenceEquals(this.ownerStreet2Field, value) != true)) {
                    this.ownerStreet2Field = value;
                    this.RaisePropertyChanged("ownerStreet2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ownerZip {
            get {
                return this.ownerZipField;
            }
            set {
                if ((object.ReferenceEquals(this.ownerZipField, value) != true)) {
                    this.ownerZipField = value;
                    this.RaisePropertyChanged("ownerZip");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> preventPartial {
            get {
                return this.preventPartialField;
            }
            set {
                if ((this.preventPartialField.Equals(value) != true)) {
                    this.preventPartialField = value;
                    this.RaisePropertyChanged("preventPartial");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string recurring {
            get {
                return this.recurringField;
            }
            set {
                if ((object.ReferenceEquals(this.recurringField, value) != true)) {
                    this.recurringField = value;
                    this.RaisePropertyChanged("recurring");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string transactionAmount {
            get {
                return this.transactionAmountField;
            }
            set {
                if ((object.ReferenceEquals(this.transactionAmountField, value) != true)) {
                    this.transactionAmountField = value;
                    this.RaisePropertyChanged("transactionAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string vaultKey {
            get {
                return this.vaultKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.vaultKeyField, value) != true)) {
                    this.vaultKeyField = value;
                    this.RaisePropertyChanged("vaultKey");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RecurringUpdateInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class RecurringUpdateInput : GatewayInput {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VaultCreateContainerInput", Namespace="http://schemas.datacontract.org/2004/07/RestGatewayDataStructures")]
    [System.SerializableAttribute()]
    public class VaultCreateContainerInput : GatewayInput {
    }
}
