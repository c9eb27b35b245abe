namespace Velsatro.Financial.Processing.FirstAmericanService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/", ConfigurationName="FirstAmericanService.RestGW")]
    public interface RestGW {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RestGW/CreateVaultAchRecord", ReplyAction="http://tempuri.org/RestGW/CreateVaultAchRecordResponse")]
        VaultCreateAchResult CreateVaultAchRecord(VaultCreateAchInput input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RestGW/CreateAchCategory", ReplyAction="http://tempuri.org/RestGW/CreateAchCategoryResponse")]
        AchCreateCategoryResult CreateAchCategory(AchCreateCategoryInput input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RestGW/GetAchCategories", ReplyAction="http://tempuri.org/RestGW/GetAchCategoriesResponse")]
        AchCategoryResult GetAchCategories(GatewayInput input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RestGW/CreateAchDebitUsing1stPayVault", ReplyAction="http://tempuri.org/RestGW/CreateAchDebitUsing1stPayVaultResponse")]
        AchDebitResult CreateAchDebitUsing1stPayVault(AchDebitOrAchCreditVaultInput input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RestGW/CreateSaleUsing1stPayVault", ReplyAction="http://tempuri.org/RestGW/CreateSaleUsing1stPayVaultResponse")]
        SaleResult CreateSaleUsing1stPayVault(SaleInputUsingVault input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RestGW/CreateAuthUsing1stPayVault", ReplyAction="http://tempuri.org/RestGW/CreateAuthUsing1stPayVaultResponse")]
        AuthResult CreateAuthUsing1stPayVault(AuthInputUsingVault input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RestGW/PerformVoid", ReplyAction="http://tempuri.org/RestGW/PerformVoidResponse")]
        VoidResult PerformVoid(VoidInput input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RestGW/QueryVaultForCreditCardRecords", ReplyAction="http://tempuri.org/RestGW/QueryVaultForCreditCardRecordsResponse")]
        VaultQueryForCreditCardResult QueryVaultForCreditCardRecords(VaultQueryForCreditCardInput input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RestGW/CreateVaultCreditCardRecord", ReplyAction="http://tempuri.org/RestGW/CreateVaultCreditCardRecordResponse")]
        VaultCreateCreditCardResult CreateVaultCreditCardRecord(VaultCreateCreditCardInput input);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class RestGWClient : System.ServiceModel.ClientBase<RestGW>, RestGW {
        
        public RestGWClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public VaultCreateAchResult CreateVaultAchRecord(VaultCreateAchInput input) {
            return base.Channel.CreateVaultAchRecord(input);
        }
        
        public AchCreateCategoryResult CreateAchCategory(AchCreateCategoryInput input) {
            return base.Channel.CreateAchCategory(input);
        }
        
        public AchCategoryResult GetAchCategories(GatewayInput input) {
            return base.Channel.GetAchCategories(input);
        }
        
        public AchDebitResult CreateAchDebitUsing1stPayVault(AchDebitOrAchCreditVaultInput input) {
            return base.Channel.CreateAchDebitUsing1stPayVault(input);
        }
        
        public SaleResult CreateSaleUsing1stPayVault(SaleInputUsingVault input) {
            return base.Channel.CreateSaleUsing1stPayVault(input);
        }
        
        public AuthResult CreateAuthUsing1stPayVault(AuthInputUsingVault input) {
            return base.Channel.CreateAuthUsing1stPayVault(input);
        }
        
        public VoidResult PerformVoid(VoidInput input) {
            return base.Channel.PerformVoid(input);
        }
        
        public VaultQueryForCreditCardResult QueryVaultForCreditCardRecords(VaultQueryForCreditCardInput input) {
            return base.Channel.QueryVaultForCreditCardRecords(input);
        }
        
        public VaultCreateCreditCardResult CreateVaultCreditCardRecord(VaultCreateCreditCardInput input) {
            return base.Channel.CreateVaultCreditCardRecord(input);
        }
    }
}
