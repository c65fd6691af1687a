/*
 * Wraps two document-style SOAP operations. Each method packs its arguments, in declared order,
 * into an object array for Invoke. Invoke sends the request and returns the response parts, and
 * the method casts the first part to string as its answer.
 */
namespace GalroVo.Library.net.galrovo.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;

    /// <summary>
    /// SOAP client of the licence web service; its address comes from the library's settings.
    /// </summary>
    [WebServiceBinding(Name = "WebServiceSoap", Namespace = "http://tempuri.org/")]
    public partial class WebService : SoapHttpClientProtocol {

        public WebService() {
            // Url can be reassigned after construction to send later calls to another endpoint.
            this.Url = global::GalroVo.Library.Properties.Settings.Default.GalroVo_Library_net_galrovo_www_WebService;
        }

        [SoapDocumentMethod("http://tempuri.org/CheckStatus", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public string CheckStatus(string invoiceNumber, string moduleName, string domain, string guid) {
            // Invoke throws a SoapException when the service replies with a fault, so callers get
            // errors as exceptions and not as the returned string.
            object[] results = this.Invoke("CheckStatus", new object[] { invoiceNumber, moduleName, domain, guid });
            return ((string)(results[0]));
        }

        [SoapDocumentMethod("http://tempuri.org/DeactivateLicense", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public string DeactivateLicense(string invoiceNumber, string moduleName, string guid) {
            object[] results = this.Invoke("DeactivateLicense", new object[] { invoiceNumber, moduleName, guid });
            return ((string)(results[0]));
        }
    }
}
