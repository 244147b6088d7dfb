/*
 * SOAP client proxy for the error-message web service. Its one operation sends a file as base64
 * and returns a bool.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Commons.ErrorMessageReference {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ErrorMessageWebServiceSoap", Namespace="http://errors.example/")]
    public class ErrorMessageWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public ErrorMessageWebService() {
            // The endpoint is read from the Commons settings, so it can be changed without
            // touching this class.
            this.Url = global::Commons.Properties.Settings.Default.Commons_ErrorMessageReference_ErrorMessageWebService;
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://errors.example/UploadErrorMessage", RequestNamespace="http://errors.example/", ResponseNamespace="http://errors.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UploadErrorMessage([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] file) {
            // Invoke sends the request synchronously and blocks until the reply arrives; the
            // wrapped response holds a single value, results[0], which is cast to bool. Network
            // errors and SOAP faults reach the caller as exceptions.
            object[] results = this.Invoke("UploadErrorMessage", new object[] {
                        file});
            return ((bool)(results[0]));
        }
    }
}
