using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;

// SOAP client of the portal send/receive service. The only caller
// (AccountingEngin/SendAndRecieveManager.GetSendRecievWebService) creates it and calls no
// operation, so none is declared.
namespace ZalroNex.PortalSendRecievService {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PortalSendRecievWebServiceSoap", Namespace="http://portal.example/")]
    public class PortalSendRecievWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public PortalSendRecievWebService() {
            this.Url = global::ZalroNex.Properties.Settings.Default.ZalroNex_PortalSendRecievService_PortalSendRecievWebService;
        }
    }
}
