using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace ZalroNex.PortalReference {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3062.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AccountingSoap", Namespace="http://portal.example/")]
    public class Accounting : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback UploadStudentsBillOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadStudentsChequesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getStudentsListOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public Accounting() {
            this.Url = global::ZalroNex.Properties.Settings.Default.ZalroNex_PortalReference_Accounting;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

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
        public event UploadStudentsBillCompletedEventHandler UploadStudentsBillCompleted;
        
        /// <remarks/>
        public event UploadStudentsChequesCompletedEventHandler UploadStudentsChequesCompleted;
        
        /// <remarks/>
        public event getStudentsListCompletedEventHandler getStudentsListCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://portal.example/UploadStudentsBill", RequestNamespace="http://portal.example/", ResponseNamespace="http://portal.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UploadStudentsBill(string schoolEDUID, string From, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] xmlFile) {
            object[] results = this.Invoke("UploadStudentsBill", new object[] {
                        schoolEDUID,
                        From,
                        xmlFile});
            return ((int)(results[0]));
        }

        /// <remarks/>
        public void UploadStudentsBillAsync(string schoolEDUID, string From, byte[] xmlFile) {
            this.UploadStudentsBillAsync(schoolEDUID, From, xmlFile, null);
        }
        
        /// <remarks/>
        public void UploadStudentsBillAsync(string schoolEDUID, string From, byte[] xmlFile, object userState) {
            if ((this.UploadStudentsBillOperationCompleted == null)) {
                this.UploadStudentsBillOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadStudentsBillOperationCompleted);
            }
            this.InvokeAsync("UploadStudentsBill", new object[] {
                        schoolEDUID,
                        From,
                        xmlFile}, this.UploadStudentsBillOperationCompleted, userState);
        }
        
        private void OnUploadStudentsBillOperationCompleted(object arg) {
            if ((this.UploadStudentsBillCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadStudentsBillCompleted(this, new UploadStudentsBillCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://portal.example/UploadStudentsCheques", RequestNamespace="http://portal.example/", ResponseNamespace="http://portal.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UploadStudentsCheques(string schoolEDUID, string From, string xmlFile) {
            object[] results = this.Invoke("UploadStudentsCheques", new object[] {
                        schoolEDUID,
                        From,
                        xmlFile});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void UploadStudentsChequesAsync(string schoolEDUID, string From, string xmlFile) {
            this.UploadStudentsChequesAsync(schoolEDUID, From, xmlFile, null);
        }
        
        /// <remarks/>
        public void UploadStudentsChequesAsync(string schoolEDUID, string From, string xmlFile, object userState) {
            if ((this.UploadStudentsChequesOperationCompleted == null)) {
                this.UploadStudentsChequesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadStudentsChequesOperationCompleted);
            }
            this.InvokeAsync("UploadStudentsCheques", new object[] {
                        schoolEDUID,
                        From,
                        xmlFile}, this.UploadStudentsChequesOperationCompleted, userState);
        }
        
        private void OnUploadStudentsChequesOperationCompleted(object arg) {
            if ((this.UploadStudentsChequesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadStudentsChequesCompleted(this, new UploadStudentsChequesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://portal.example/getStudentsList", RequestNamespace="http://portal.example/", ResponseNamespace="http://portal.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] getStudentsList(string schoolCode, long studenID) {
            object[] results = this.Invoke("getStudentsList", new object[] {
                        schoolCode,
                        studenID});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void getStudentsListAsync(string schoolCode, long studenID) {
            this.getStudentsListAsync(schoolCode, studenID, null);
        }
        
        /// <remarks/>
        public void getStudentsListAsync(string schoolCode, long studenID, object userState) {
            if ((this.getStudentsListOperationCompleted == null)) {
                this.getStudentsListOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetStudentsListOperationCompleted);
            }
            this.InvokeAsync("getStudentsList", new object[] {
                        schoolCode,
                        studenID}, this.getStudentsListOperationCompleted, userState);
        }
        
        private void OngetStudentsListOperationCompleted(object arg) {
            if ((this.getStudentsListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getStudentsListCompleted(this, new getStudentsListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
}
