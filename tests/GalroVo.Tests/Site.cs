/*
 * Shared helpers for the site tests. They send GET and POST requests to the running site with a
 * chosen Accept-Language, pick values out of the returned HTML with regexes, and write directly to
 * the module's MySQL tables. The database writes use the connection string of the same data
 * provider the module uses. Every request goes through one static HttpClient.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using GalroVo.SlideoutModule;
using MySqlConnector;

/// <summary>The running site (start.sh), its form posts, and the module's content rows.</summary>
public static class Site
{
    public const string Home = "http://127.0.0.1:8080/Default.aspx?tabid=1";
    public const string ManagementCenter = Home + "&ctl=ManagementCenter&mid=1";
    private static readonly HttpClient client = new HttpClient();

    public static string Get(string url, string language = "en-US")
    {
        return Send(new HttpRequestMessage(HttpMethod.Get, url), language);
    }

    /// <summary>Posts the page's form back as the browser does: its hidden fields, then the given ones.</summary>
    public static string Post(string url, string page, Dictionary<string, string> fields, string language = "en-US")
    {
        // Collects the page's hidden inputs and decodes their values, because attribute values
        // render HTML-encoded. The regex expects the attributes in the order type, name, id,
        // value. ToDictionary throws if two hidden inputs share a name.
        Dictionary<string, string> form = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
            .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => System.Net.WebUtility.HtmlDecode(m.Groups[2].Value));
        // Fields given by the caller override hidden fields with the same name.
        foreach (KeyValuePair<string, string> field in fields) form[field.Key] = field.Value;
        return Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form) }, language);
    }

    private static string Send(HttpRequestMessage request, string language)
    {
        request.Headers.Add("Accept-Language", language);
        // Blocks until the body is read. The status code isn't checked, so an error page comes
        // back as ordinary text.
        return client.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
    }

    /// <summary>The name of the form field whose id ends with the control's ID.</summary>
    public static string Field(string page, string id)
    {
        // Takes the first name attribute ending in id, or "" if there is none.
        return Regex.Match(page, "name=\"([^\"]*" + id + ")\"").Groups[1].Value;
    }

    public static string PanelContent(string page)
    {
        // Returns the trimmed inner text up to the first closing div after the element whose id
        // ends in _plLicense, or "" when that element is absent.
        return Regex.Match(page, "_plLicense\">(.*?)</div>", RegexOptions.Singleline).Groups[1].Value.Trim();
    }

    public static void ClearContent(int moduleId)
    {
        Delete("dnn_GalroVo_SlideoutModule", moduleId);
    }

    /// <summary>Gives the module its default settings again.</summary>
    public static void ClearSettings(int moduleId)
    {
        Delete("ModuleSettings", moduleId);
    }

    private static void Delete(string table, int moduleId)
    {
        using (MySqlConnection connection = new MySqlConnection(((SqlDataProvider)DataProvider.Instance()).ConnectionString))
        {
            connection.Open();
            // The table name is concatenated into the SQL, and only the two constant names above
            // reach it; moduleId is passed as a parameter.
            MySqlCommand command = new MySqlCommand("DELETE FROM " + table + " WHERE ModuleId = @moduleId", connection);
            command.Parameters.AddWithValue("@moduleId", moduleId);
            command.ExecuteNonQuery();
        }
    }

    public static void AddContent(int moduleId, string language, string html)
    {
        // Content is stored HTML-encoded, the form the editor's Text property returns.
        new SlideoutModuleController().AddModule(new SlideoutModuleInfo { ModuleId = moduleId, Language = language, Content = System.Web.HttpUtility.HtmlEncode(html) });
    }
}
