namespace PelteVel.PCImage.Models.PCImageServices
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="PelteVel.PCImage.Services.PCImageService", ConfigurationName="PCImageServices.PCImage")]
    public interface PCImage
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="PelteVel.PCImage.Services.PCImageService/PCImage/SubmitFeedback", ReplyAction="PelteVel.PCImage.Services.PCImageService/PCImage/SubmitFeedbackResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.BaseFault), Action="PelteVel.PCImage.Services.PCImageService/PCImage/SubmitFeedbackBaseFaultFault", Name="BaseFault" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.ValidationFailed), Action="PelteVel.PCImage.Services.PCImageService/PCImage/SubmitFeedbackValidationFailedFault", Name="ValidationFailed" , Namespace="http://tempuri.org/Test.xsd")]
        void SubmitFeedback(PelteVel.PCImage.Models.PCImageServices.FeedbackRequest Request);
        
        [System.ServiceModel.OperationContractAttribute(Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetAccount", ReplyAction="PelteVel.PCImage.Services.PCImageService/PCImage/GetAccountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SystemUnavailable), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetAccountSystemUnavailableFault", Name="SystemUnavailable" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.AccountDoesNotExist), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetAccountAccountDoesNotExistFault", Name="AccountDoesNotExist" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SessionExpired), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetAccountSessionExpiredFault", Name="SessionExpired" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.BaseFault), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetAccountBaseFaultFault", Name="BaseFault" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.ValidationFailed), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetAccountValidationFailedFault", Name="ValidationFailed" , Namespace="http://tempuri.org/Test.xsd")]
        PelteVel.PCImage.Models.PCImageServices.Account GetAccount();
        
        [System.ServiceModel.OperationContractAttribute(Action="PelteVel.PCImage.Services.PCImageService/PCImage/UpdateAccount", ReplyAction="PelteVel.PCImage.Services.PCImageService/PCImage/UpdateAccountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.BaseFault), Action="PelteVel.PCImage.Services.PCImageService/PCImage/UpdateAccountBaseFaultFault", Name="BaseFault" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.AccountDoesNotExist), Action="PelteVel.PCImage.Services.PCImageService/PCImage/UpdateAccountAccountDoesNotExistFault", Name="AccountDoesNotExist" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.AccountInvalid), Action="PelteVel.PCImage.Services.PCImageService/PCImage/UpdateAccountAccountInvalidFault", Name="AccountInvalid" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SessionExpired), Action="PelteVel.PCImage.Services.PCImageService/PCImage/UpdateAccountSessionExpiredFault", Name="SessionExpired" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SystemUnavailable), Action="PelteVel.PCImage.Services.PCImageService/PCImage/UpdateAccountSystemUnavailableFault", Name="SystemUnavailable" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.ValidationFailed), Action="PelteVel.PCImage.Services.PCImageService/PCImage/UpdateAccountValidationFailedFault", Name="ValidationFailed" , Namespace="http://tempuri.org/Test.xsd")]
        PelteVel.PCImage.Models.PCImageServices.Account UpdateAccount(PelteVel.PCImage.Models.PCImageServices.Account Account);
        
        [System.ServiceModel.OperationContractAttribute(Action="PelteVel.PCImage.Services.PCImageService/PCImage/ResetPassword", ReplyAction="PelteVel.PCImage.Services.PCImageService/PCImage/ResetPasswordResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.BaseFault), Action="PelteVel.PCImage.Services.PCImageService/PCImage/ResetPasswordBaseFaultFault", Name="BaseFault" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.ValidationFailed), Action="PelteVel.PCImage.Services.PCImageService/PCImage/ResetPasswordValidationFailedFault", Name="ValidationFailed" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SystemUnavailable), Action="PelteVel.PCImage.Services.PCImageService/PCImage/ResetPasswordSystemUnavailableFault", Name="SystemUnavailable" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.AccountDoesNotExist), Action="PelteVel.PCImage.Services.PCImageService/PCImage/ResetPasswordAccountDoesNotExistFault", Name="AccountDoesNotExist" , Namespace="http://tempuri.org/Test.xsd")]
        void ResetPassword(PelteVel.PCImage.Models.PCImageServices.SecurityQuestion[] SecurityQuestion, string NewPassword, string EmailAddress);
        
        [System.ServiceModel.OperationContractAttribute(Action="PelteVel.PCImage.Services.PCImageService/PCImage/EmailPasswordRequest", ReplyAction="PelteVel.PCImage.Services.PCImageService/PCImage/EmailPasswordRequestResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SystemUnavailable), Action="PelteVel.PCImage.Services.PCImageService/PCImage/EmailPasswordRequestSystemUnavailableFault", Name="SystemUnavailable" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.AccountDoesNotExist), Action="PelteVel.PCImage.Services.PCImageService/PCImage/EmailPasswordRequestAccountDoesNotExistFault", Name="AccountDoesNotExist" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.ValidationFailed), Action="PelteVel.PCImage.Services.PCImageService/PCImage/EmailPasswordRequestValidationFailedFault", Name="ValidationFailed" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.BaseFault), Action="PelteVel.PCImage.Services.PCImageService/PCImage/EmailPasswordRequestBaseFaultFault", Name="BaseFault" , Namespace="http://tempuri.org/Test.xsd")]
        void EmailPasswordRequest(string EmailAddress);
        
        [System.ServiceModel.OperationContractAttribute(Action="PelteVel.PCImage.Services.PCImageService/PCImage/AuthenticateUser", ReplyAction="PelteVel.PCImage.Services.PCImageService/PCImage/AuthenticateUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.ValidationFailed), Action="PelteVel.PCImage.Services.PCImageService/PCImage/AuthenticateUserValidationFailedFault", Name="ValidationFailed" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.AuthenticationFailed), Action="PelteVel.PCImage.Services.PCImageService/PCImage/AuthenticateUserAuthenticationFailedFault", Name="AuthenticationFailed" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SystemUnavailable), Action="PelteVel.PCImage.Services.PCImageService/PCImage/AuthenticateUserSystemUnavailableFault", Name="SystemUnavailable" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.BaseFault), Action="PelteVel.PCImage.Services.PCImageService/PCImage/AuthenticateUserBaseFaultFault", Name="BaseFault" , Namespace="http://tempuri.org/Test.xsd")]
        bool AuthenticateUser(PelteVel.PCImage.Models.PCImageServices.PelteVelUserIdentity PelteVelUserIdentity);
        
        [System.ServiceModel.OperationContractAttribute(Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetOfferingCategories", ReplyAction="PelteVel.PCImage.Services.PCImageService/PCImage/GetOfferingCategoriesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SystemUnavailable), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetOfferingCategoriesSystemUnavailableFault", Name="SystemUnavailable" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.BaseFault), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetOfferingCategoriesBaseFaultFault", Name="BaseFault" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.ValidationFailed), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetOfferingCategoriesValidationFailedFault", Name="ValidationFailed" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.InvalidFilterCriteria), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetOfferingCategoriesInvalidFilterCriteriaFault", Name="InvalidFilterCriteria" , Namespace="http://tempuri.org/Test.xsd")]
        PelteVel.PCImage.Models.PCImageServices.OfferingCategory[] GetOfferingCategories(string Location, string Culture, string OperatingSystem, string Architecture, string Make, string Model, PelteVel.PCImage.Models.PCImageServices.FilterCriteria FilterCriteria);
        
        [System.ServiceModel.OperationContractAttribute(Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetSecuredDownloadURL", ReplyAction="PelteVel.PCImage.Services.PCImageService/PCImage/GetSecuredDownloadURLResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SessionExpired), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetSecuredDownloadURLSessionExpiredFault", Name="SessionExpired" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.InvalidFilterCriteria), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetSecuredDownloadURLInvalidFilterCriteriaFault", Name="InvalidFilterCriteria" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.BaseFault), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetSecuredDownloadURLBaseFaultFault", Name="BaseFault" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.ValidationFailed), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetSecuredDownloadURLValidationFailedFault", Name="ValidationFailed" , Namespace="http://tempuri.org/Test.xsd")]
        string GetSecuredDownloadURL(string Location, string Culture, string OperatingSystem, string Architecture, string Make, string Model, string FeedbackOfferingId);
        
        [System.ServiceModel.OperationContractAttribute(Action="PelteVel.PCImage.Services.PCImageService/PCImage/Purchase", ReplyAction="PelteVel.PCImage.Services.PCImageService/PCImage/PurchaseResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.BaseFault), Action="PelteVel.PCImage.Services.PCImageService/PCImage/PurchaseBaseFaultFault", Name="BaseFault" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SessionExpired), Action="PelteVel.PCImage.Services.PCImageService/PCImage/PurchaseSessionExpiredFault", Name="SessionExpired" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SystemUnavailable), Action="PelteVel.PCImage.Services.PCImageService/PCImage/PurchaseSystemUnavailableFault", Name="SystemUnavailable" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.ValidationFailed), Action="PelteVel.PCImage.Services.PCImageService/PCImage/PurchaseValidationFailedFault", Name="ValidationFailed" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.PurchaseFailed), Action="PelteVel.PCImage.Services.PCImageService/PCImage/PurchasePurchaseFailedFault", Name="PurchaseFailed" , Namespace="http://tempuri.org/Test.xsd")]
        PelteVel.PCImage.Models.PCImageServices.PurchaseResponse Purchase(PelteVel.PCImage.Models.PCImageServices.PurchaseLineItem[] PurchaseLineItems, PelteVel.PCImage.Models.PCImageServices.CreditCard CreditCard);
        
        [System.ServiceModel.OperationContractAttribute(Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetBillingContracts", ReplyAction="PelteVel.PCImage.Services.PCImageService/PCImage/GetBillingContractsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.ValidationFailed), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetBillingContractsValidationFailedFault", Name="ValidationFailed" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SystemUnavailable), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetBillingContractsSystemUnavailableFault", Name="SystemUnavailable" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SessionExpired), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetBillingContractsSessionExpiredFault", Name="SessionExpired" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.BaseFault), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetBillingContractsBaseFaultFault", Name="BaseFault" , Namespace="http://tempuri.org/Test.xsd")]
        PelteVel.PCImage.Models.PCImageServices.BillingContract[] GetBillingContracts();
        
        [System.ServiceModel.OperationContractAttribute(Action="PelteVel.PCImage.Services.PCImageService/PCImage/UpdateBillingContracts", ReplyAction="PelteVel.PCImage.Services.PCImageService/PCImage/UpdateBillingContractsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SystemUnavailable), Action="PelteVel.PCImage.Services.PCImageService/PCImage/UpdateBillingContractsSystemUnavailableFault", Name="SystemUnavailable" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.BaseFault), Action="PelteVel.PCImage.Services.PCImageService/PCImage/UpdateBillingContractsBaseFaultFault", Name="BaseFault" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.ValidationFailed), Action="PelteVel.PCImage.Services.PCImageService/PCImage/UpdateBillingContractsValidationFailedFault", Name="ValidationFailed" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SessionExpired), Action="PelteVel.PCImage.Services.PCImageService/PCImage/UpdateBillingContractsSessionExpiredFault", Name="SessionExpired" , Namespace="http://tempuri.org/Test.xsd")]
        PelteVel.PCImage.Models.PCImageServices.BillingContract UpdateBillingContracts(PelteVel.PCImage.Models.PCImageServices.BillingContract BillingContracts, bool Bool);
        
        [System.ServiceModel.OperationContractAttribute(Action="PelteVel.PCImage.Services.PCImageService/PCImage/CreateAccount", ReplyAction="PelteVel.PCImage.Services.PCImageService/PCImage/CreateAccountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.BaseFault), Action="PelteVel.PCImage.Services.PCImageService/PCImage/CreateAccountBaseFaultFault", Name="BaseFault" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.ValidationFailed), Action="PelteVel.PCImage.Services.PCImageService/PCImage/CreateAccountValidationFailedFault", Name="ValidationFailed" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SystemUnavailable), Action="PelteVel.PCImage.Services.PCImageService/PCImage/CreateAccountSystemUnavailableFault", Name="SystemUnavailable" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.AccountInvalid), Action="PelteVel.PCImage.Services.PCImageService/PCImage/CreateAccountAccountInvalidFault", Name="AccountInvalid" , Namespace="http://tempuri.org/Test.xsd")]
        PelteVel.PCImage.Models.PCImageServices.Account CreateAccount(PelteVel.PCImage.Models.PCImageServices.Account Account);
        
        [System.ServiceModel.OperationContractAttribute(Action="PelteVel.PCImage.Services.PCImageService/PCImage/Checkout", ReplyAction="PelteVel.PCImage.Services.PCImageService/PCImage/CheckoutResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.BaseFault), Action="PelteVel.PCImage.Services.PCImageService/PCImage/CheckoutBaseFaultFault", Name="BaseFault" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SystemUnavailable), Action="PelteVel.PCImage.Services.PCImageService/PCImage/CheckoutSystemUnavailableFault", Name="SystemUnavailable" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.ValidationFailed), Action="PelteVel.PCImage.Services.PCImageService/PCImage/CheckoutValidationFailedFault", Name="ValidationFailed" , Namespace="http://tempuri.org/Test.xsd")]
        PelteVel.PCImage.Models.PCImageServices.CheckoutResponse Checkout(string[] SKU, PelteVel.PCImage.Models.PCImageServices.Address Address);
        
        [System.ServiceModel.OperationContractAttribute(Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetApplicationTranslationUrl", ReplyAction="PelteVel.PCImage.Services.PCImageService/PCImage/GetApplicationTranslationUrlResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SystemUnavailable), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetApplicationTranslationUrlSystemUnavailableFault", Name="SystemUnavailable" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.ValidationFailed), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetApplicationTranslationUrlValidationFailedFault", Name="ValidationFailed" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.BaseFault), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetApplicationTranslationUrlBaseFaultFault", Name="BaseFault" , Namespace="http://tempuri.org/Test.xsd")]
        PelteVel.PCImage.Models.PCImageServices.TranslationXmlResponse GetApplicationTranslationUrl(string CultureCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetStandardSecurityQuestions", ReplyAction="PelteVel.PCImage.Services.PCImageService/PCImage/GetStandardSecurityQuestionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.ValidationFailed), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetStandardSecurityQuestionsValidationFailedFault", Name="ValidationFailed" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SystemUnavailable), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetStandardSecurityQuestionsSystemUnavailableFault", Name="SystemUnavailable" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.BaseFault), Action="PelteVel.PCImage.Services.PCImageService/PCImage/GetStandardSecurityQuestionsBaseFaultFault", Name="BaseFault" , Namespace="http://tempuri.org/Test.xsd")]
        PelteVel.PCImage.Models.PCImageServices.SecurityQuestion[] GetStandardSecurityQuestions();
        
        [System.ServiceModel.OperationContractAttribute(Action="PelteVel.PCImage.Services.PCImageService/PCImage/ValidatePasswordStrength", ReplyAction="PelteVel.PCImage.Services.PCImageService/PCImage/ValidatePasswordStrengthResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.ValidationFailed), Action="PelteVel.PCImage.Services.PCImageService/PCImage/ValidatePasswordStrengthValidationFailedFault", Name="ValidationFailed" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.SystemUnavailable), Action="PelteVel.PCImage.Services.PCImageService/PCImage/ValidatePasswordStrengthSystemUnavailableFault", Name="SystemUnavailable" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.BaseFault), Action="PelteVel.PCImage.Services.PCImageService/PCImage/ValidatePasswordStrengthBaseFaultFault", Name="BaseFault" , Namespace="http://tempuri.org/Test.xsd")]
        bool ValidatePasswordStrength(string Password);
        
        [System.ServiceModel.OperationContractAttribute(Action="PelteVel.PCImage.Services.PCImageService/PCImage/Ping", ReplyAction="PelteVel.PCImage.Services.PCImageService/PCImage/PingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.ValidationFailed), Action="PelteVel.PCImage.Services.PCImageService/PCImage/PingValidationFailedFault", Name="ValidationFailed" , Namespace="http://tempuri.org/Test.xsd")]
        [System.ServiceModel.FaultContractAttribute(typeof(PelteVel.PCImage.Models.PCImageServices.BaseFault), Action="PelteVel.PCImage.Services.PCImageService/PCImage/PingBaseFaultFault", Name="BaseFault" , Namespace="http://tempuri.org/Test.xsd")]
        void Ping();
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="PelteVel.PCImage.Services.PCImageService/PCImage/LogOut")]
        void LogOut();
    }
}
