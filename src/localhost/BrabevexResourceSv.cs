namespace Brabevex.localhost {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BrabevexResourceSvSoap", Namespace="http://www.gardalix.com.br/BrabevexNetServer")]
    public class BrabevexResourceSv : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetValuesSetOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;

        /// <remarks/>
        public BrabevexResourceSv() {
            this.Url = "http://localhost/telosnetserver/telosresourcesv.asmx";
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        /// <remarks/>
        public event GetValuesSetCompletedEventHandler GetValuesSetCompleted;
    
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.gardalix.com.br/BrabevexNetServer/GetValuesSet", RequestNamespace="http://www.gardalix.com.br/BrabevexNetServer", ResponseNamespace="http://www.gardalix.com.br/BrabevexNetServer", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetValuesSet(string resName, string sessionCulture) {
            object[] results = this.Invoke("GetValuesSet", new object[] {
                        resName,
                        sessionCulture});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetValuesSet(string resName, string sessionCulture, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetValuesSet", new object[] {
                        resName,
                        sessionCulture}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetValuesSet(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }

        /// <remarks/>
        public void GetValuesSetAsync(string resName, string sessionCulture) {
            this.GetValuesSetAsync(resName, sessionCulture, null);
        }
        
        /// <remarks/>
        public void GetValuesSetAsync(string resName, string sessionCulture, object userState) {
            if ((this.GetValuesSetOperationCompleted == null)) {
                this.GetValuesSetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetValuesSetOperationCompleted);
            }
            this.InvokeAsync("GetValuesSet", new object[] {
                        resName,
                        sessionCulture}, this.GetValuesSetOperationCompleted, userState);
        }
        
        private void OnGetValuesSetOperationCompleted(object arg) {
            if ((this.GetValuesSetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetValuesSetCompleted(this, new GetValuesSetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    public delegate void GetValuesSetCompletedEventHandler(object sender, GetValuesSetCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetValuesSetCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetValuesSetCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
