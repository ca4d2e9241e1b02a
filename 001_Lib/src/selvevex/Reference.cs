namespace Lib.selvevex {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class GuestCheckIdentityResponse : Response {
        
        private GuestCheckIdentity[] valueField;
        
        [System.Xml.Serialization.XmlElementAttribute("Value", Order=0)]
        public GuestCheckIdentity[] Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ResponseOfListOfCustomerCreditInfo : Response {
        
        private CustomerCreditInfo[] valueField;
        
        [System.Xml.Serialization.XmlElementAttribute("Value", Order=0)]
        public CustomerCreditInfo[] Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ResponseOfMerkezBilgiSorguSonuc : Response {
        
        private MerkezBilgiSorguSonuc valueField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public MerkezBilgiSorguSonuc Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UserVerificationInfoResult))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ResponseOfUserVerificationInfo : Response {
        
        private UserVerificationInfo valueField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public UserVerificationInfo Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class UserVerificationInfoResult : ResponseOfUserVerificationInfo {
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TokenResponse))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class ResponseOfUserAccessToken : Response {
        
        private UserAccessToken valueField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public UserAccessToken Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class TokenResponse : ResponseOfUserAccessToken {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class FlagResponse : Response {
        
        private bool valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class StringResponse : Response {
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class GuestCheckIntegrationClient : System.ServiceModel.ClientBase<IGuestCheckIntegration>, IGuestCheckIntegration {
        public GuestCheckIntegrationClient() {
        }
        
        public GuestCheckIntegrationClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public GuestCheckIntegrationClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public GuestCheckIntegrationClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public GuestCheckIntegrationClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public DateResponse GetSystemDate() {
            return base.Channel.GetSystemDate();
        }
        
        public System.Threading.Tasks.Task<DateResponse> GetSystemDateAsync() {
            return base.Channel.GetSystemDateAsync();
        }
        
        public StringResponse GetSystemDateWithFormat(string format) {
            return base.Channel.GetSystemDateWithFormat(format);
        }
        
        public System.Threading.Tasks.Task<StringResponse> GetSystemDateWithFormatAsync(string format) {
            return base.Channel.GetSystemDateWithFormatAsync(format);
        }
        
        public StringResponse GenerateDocumentUrl(DocumentAccessInfo documentAccessInfo) {
            return base.Channel.GenerateDocumentUrl(documentAccessInfo);
        }
        
        public System.Threading.Tasks.Task<StringResponse> GenerateDocumentUrlAsync(DocumentAccessInfo documentAccessInfo) {
            return base.Channel.GenerateDocumentUrlAsync(documentAccessInfo);
        }
        
        public FlagResponse RequestProductInformation(ProductInformationRequest request) {
            return base.Channel.RequestProductInformation(request);
        }
        
        public System.Threading.Tasks.Task<FlagResponse> RequestProductInformationAsync(ProductInformationRequest request) {
            return base.Channel.RequestProductInformationAsync(request);
        }
        
        public TokenResponse GetAccessToken(TokenRequest request) {
            return base.Channel.GetAccessToken(request);
        }
        
        public System.Threading.Tasks.Task<TokenResponse> GetAccessTokenAsync(TokenRequest request) {
            return base.Channel.GetAccessTokenAsync(request);
        }
        
        public UserVerificationInfoResult UserInfoWithNoCheck() {
            return base.Channel.UserInfoWithNoCheck();
        }
        
        public System.Threading.Tasks.Task<UserVerificationInfoResult> UserInfoWithNoCheckAsync() {
            return base.Channel.UserInfoWithNoCheckAsync();
        }
        
        public ResponseOfMerkezBilgiSorguSonuc TryToGetAddressFromVknTckn(string vknTckn) {
            return base.Channel.TryToGetAddressFromVknTckn(vknTckn);
        }
        
        public System.Threading.Tasks.Task<ResponseOfMerkezBilgiSorguSonuc> TryToGetAddressFromVknTcknAsync(string vknTckn) {
            return base.Channel.TryToGetAddressFromVknTcknAsync(vknTckn);
        }
        
        public ResponseOfListOfCustomerCreditInfo GetCustomerCreditInfo() {
            return base.Channel.GetCustomerCreditInfo();
        }
        
        public System.Threading.Tasks.Task<ResponseOfListOfCustomerCreditInfo> GetCustomerCreditInfoAsync() {
            return base.Channel.GetCustomerCreditInfoAsync();
        }
        
        public GuestCheckIdentityResponse SendGuestCheck(GuestCheckInfo[] guestChecks) {
            return base.Channel.SendGuestCheck(guestChecks);
        }
        
        public System.Threading.Tasks.Task<GuestCheckIdentityResponse> SendGuestCheckAsync(GuestCheckInfo[] guestChecks) {
            return base.Channel.SendGuestCheckAsync(guestChecks);
        }
        
        public GuestCheckIdentityResponse SaveAsDraft(GuestCheckInfo[] guestChecks) {
            return base.Channel.SaveAsDraft(guestChecks);
        }
        
        public System.Threading.Tasks.Task<GuestCheckIdentityResponse> SaveAsDraftAsync(GuestCheckInfo[] guestChecks) {
            return base.Channel.SaveAsDraftAsync(guestChecks);
        }
        
        public FlagResponse SendDraft(string[] documentIds) {
            return base.Channel.SendDraft(documentIds);
        }
        
        public System.Threading.Tasks.Task<FlagResponse> SendDraftAsync(string[] documentIds) {
            return base.Channel.SendDraftAsync(documentIds);
        }
        
        public FlagResponse CancelDraft(string[] documentIds) {
            return base.Channel.CancelDraft(documentIds);
        }
        
        public System.Threading.Tasks.Task<FlagResponse> CancelDraftAsync(string[] documentIds) {
            return base.Channel.CancelDraftAsync(documentIds);
        }
        
        public ResponseOfHtmlViewResult GetHtmlView(string documentId) {
            return base.Channel.GetHtmlView(documentId);
        }
        
        public System.Threading.Tasks.Task<ResponseOfHtmlViewResult> GetHtmlViewAsync(string documentId) {
            return base.Channel.GetHtmlViewAsync(documentId);
        }
        
        public GuestCheckInfoResponse GetGuestCheck(string documentId) {
            return base.Channel.GetGuestCheck(documentId);
        }
        
        public System.Threading.Tasks.Task<GuestCheckInfoResponse> GetGuestCheckAsync(string documentId) {
            return base.Channel.GetGuestCheckAsync(documentId);
        }
        
        public GuestCheckDataResponse GetPdfView(string documentId) {
            return base.Channel.GetPdfView(documentId);
        }
        
        public System.Threading.Tasks.Task<GuestCheckDataResponse> GetPdfViewAsync(string documentId) {
            return base.Channel.GetPdfViewAsync(documentId);
        }
        
        public GuestCheckDataResponse GetGuestCheckData(string documentId) {
            return base.Channel.GetGuestCheckData(documentId);
        }
        
        public System.Threading.Tasks.Task<GuestCheckDataResponse> GetGuestCheckDataAsync(string documentId) {
            return base.Channel.GetGuestCheckDataAsync(documentId);
        }
        
        public FlagResponse CancelGuestCheck(GuestCheckCancellationContext cancellationContext) {
            return base.Channel.CancelGuestCheck(cancellationContext);
        }
        
        public System.Threading.Tasks.Task<FlagResponse> CancelGuestCheckAsync(GuestCheckCancellationContext cancellationContext) {
            return base.Channel.CancelGuestCheckAsync(cancellationContext);
        }
        
        public ResponseOfListOfGuestCheckStatusInfo QueryGuestCheckStatus(string[] documentIds) {
            return base.Channel.QueryGuestCheckStatus(documentIds);
        }
        
        public System.Threading.Tasks.Task<ResponseOfListOfGuestCheckStatusInfo> QueryGuestCheckStatusAsync(string[] documentIds) {
            return base.Channel.QueryGuestCheckStatusAsync(documentIds);
        }
        
        public ResponseOfPagedResponseOfGuestCheck QueryGuestCheckList(PagedGuestCheckFilterContext context) {
            return base.Channel.QueryGuestCheckList(context);
        }
        
        public System.Threading.Tasks.Task<ResponseOfPagedResponseOfGuestCheck> QueryGuestCheckListAsync(PagedGuestCheckFilterContext context) {
            return base.Channel.QueryGuestCheckListAsync(context);
        }
        
        public ResponseOfListOfGuestCheckStatusWithLogInfo QueryGuestCheckStatusWithLogs(string[] documentIds) {
            return base.Channel.QueryGuestCheckStatusWithLogs(documentIds);
        }
        
        public System.Threading.Tasks.Task<ResponseOfListOfGuestCheckStatusWithLogInfo> QueryGuestCheckStatusWithLogsAsync(string[] documentIds) {
            return base.Channel.QueryGuestCheckStatusWithLogsAsync(documentIds);
        }
    }
}
