/*
 * A SOAP client proxy for the certificate service. It binds to a document/literal endpoint whose
 * address is read from application settings when the proxy is constructed. Both operations send
 * the user name, the password and the office id as one wrapped request through
 * SoapHttpClientProtocol.Invoke. Invoke performs the HTTP call synchronously and hands back the
 * response parts as an object array.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;

// SOAP client of the licence/company service (called by AccountingEngin/SendAndRecieveManager.cs:
// GetOrgCertificate, SetOrgUseCertificate). Only the operations those callers use are declared.
namespace ZalroNex.CompanyReference {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DradarelAccountingWSSoap", Namespace="http://accounting-services.example/")]
    public class DradarelAccountingWS : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public DradarelAccountingWS() {
            // Url is copied once here; changing the setting afterwards does not affect a proxy
            // that already exists.
            this.Url = global::ZalroNex.Properties.Settings.Default.CompanyWebService;
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://accounting-services.example/GetCertificate", RequestNamespace="http://accounting-services.example/", ResponseNamespace="http://accounting-services.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetCertificate(string userName, string password, long officeId) {
            // The array order must match the operation's parameter order, because Invoke maps the
            // values by position onto userName, password and officeId.
            object[] results = this.Invoke("GetCertificate", new object[] {
                        userName,
                        password,
                        officeId});
            // The wrapped response carries one part, the certificate string, at index 0; a SOAP
            // fault is thrown by Invoke as a SoapException before this cast is reached.
            return ((string)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://accounting-services.example/SetCertUsed", RequestNamespace="http://accounting-services.example/", ResponseNamespace="http://accounting-services.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetCertUsed(string userName, string password, long officeId) {
            // No result is read back; success only means that Invoke returned without throwing.
            this.Invoke("SetCertUsed", new object[] {
                        userName,
                        password,
                        officeId});
        }
    }
}
