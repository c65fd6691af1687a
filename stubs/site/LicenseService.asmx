<%@ WebService Language="C#" Class="LicenseService" %>
// Stand-in for the licence server: it always refuses. CheckStatus answers "false" and
// DeactivateLicense does nothing.
using System.Web.Services;

[WebService(Namespace = "http://tempuri.org/")]
public class LicenseService : WebService
{
    [WebMethod]
    public string CheckStatus(string invoiceNumber, string moduleName, string domain, string guid)
    {
        return "false";
    }

    [WebMethod]
    public string DeactivateLicense(string invoiceNumber, string moduleName, string guid)
    {
        return "";
    }
}
