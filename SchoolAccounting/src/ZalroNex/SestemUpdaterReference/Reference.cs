/*
 * A SOAP client proxy for the updater service, where every operation is a synchronous
 * document/literal call through SoapHttpClientProtocol.Invoke keyed by a system name. The queries
 * report whether an update exists, the latest version and the publish date as longs, and the URLs
 * of updated files, with or without credentials. A further query returns a change description as
 * bytes. Invoke blocks the calling thread until the response arrives or the request times out, so
 * calling these from the UI thread freezes the window for that time.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

// SOAP client of the program updater service (called by common/SystemUpdater.cs).
// Only the operations SystemUpdater calls are declared.
namespace ZalroNex.SestemUpdaterReference {

    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these proxy methods, and DesignerCategory
    /// "code" stops the designer from opening the class as a component.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SystemUpdaterWebServiceSoap", Namespace="http://updater.example/")]
    public class SystemUpdaterWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public SystemUpdaterWebService() {
            // The endpoint is copied from application settings at construction, so a proxy built
            // earlier keeps its old Url.
            this.Url = global::ZalroNex.Properties.Settings.Default.UpdaterWebService;
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://updater.example/ExistUpdate", RequestNamespace="http://updater.example/", ResponseNamespace="http://updater.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ExistUpdate(string systemName) {
            // Each operation sends its arguments in the listed order as one wrapped request and
            // reads the single response part at index 0.
            object[] results = this.Invoke("ExistUpdate", new object[] {
                        systemName});
            // The boxed bool is unboxed directly, so a response part of another type throws an
            // InvalidCastException here.
            return ((bool)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://updater.example/GetLastVersion", RequestNamespace="http://updater.example/", ResponseNamespace="http://updater.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long GetLastVersion(string systemName) {
            object[] results = this.Invoke("GetLastVersion", new object[] {
                        systemName});
            // The version arrives as a bare long; this class makes no comparison with any local
            // version.
            return ((long)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://updater.example/GetLastPublishDate", RequestNamespace="http://updater.example/", ResponseNamespace="http://updater.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public long GetLastPublishDate(string systemName) {
            object[] results = this.Invoke("GetLastPublishDate", new object[] {
                        systemName});
            // The publish date also arrives as a long; how it is encoded is up to the caller.
            return ((long)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://updater.example/GetUpdatedFilesURL", RequestNamespace="http://updater.example/", ResponseNamespace="http://updater.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetUpdatedFilesURL(string systemName, string userName, string password) {
            // The user name and password travel as ordinary SOAP parameters in the message body,
            // together with the system name.
            object[] results = this.Invoke("GetUpdatedFilesURL", new object[] {
                        systemName,
                        userName,
                        password});
            return ((string[])(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://updater.example/GetUpdatedFilesURLWithotPass", RequestNamespace="http://updater.example/", ResponseNamespace="http://updater.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetUpdatedFilesURLWithotPass(string systemName) {
            // Same result type as GetUpdatedFilesURL, but the request carries only the system
            // name.
            object[] results = this.Invoke("GetUpdatedFilesURLWithotPass", new object[] {
                        systemName});
            return ((string[])(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://updater.example/GetUpdateChanges", RequestNamespace="http://updater.example/", ResponseNamespace="http://updater.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] GetUpdateChanges(string systemName) {
            // The base64Binary attribute on the return value makes the XML serializer decode the
            // base64 text of the response into this byte array.
            object[] results = this.Invoke("GetUpdateChanges", new object[] {
                        systemName});
            return ((byte[])(results[0]));
        }
    }
}
