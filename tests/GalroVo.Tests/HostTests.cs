/*
 * Tests the host-facing features through HTTP against the running site: searching module content,
 * and exporting one module's content and importing it into another. Each test clears the module
 * content rows it uses through Site, seeds HTML, then reads the rendered pages. Exported pulls the
 * XML back out of the export page.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Site search and export/import, as the host calls the module's business controller.</summary>
public class HostTests
{
    /// <summary>
    /// Takes the text inside the textarea with id txtExport and HTML-decodes it, because a textarea
    /// renders its content encoded. The match is lazy and Singleline, so it can span newlines and
    /// stops at the first closing tag. It returns "" when nothing matches, since Groups[1].Value is
    /// empty then.
    /// </summary>
    private static string Exported(string page)
    {
        return WebUtility.HtmlDecode(Regex.Match(page, "id=\"txtExport\">\\s*(.*?)</textarea>", RegexOptions.Singleline).Groups[1].Value);
    }

    [Fact]
    public void SearchListsTheModulesWhoseContentHoldsTheWords()
    {
        // A new word on each run means content left by earlier runs can't produce a hit.
        string word = "w" + Guid.NewGuid().ToString("N");
        Site.ClearContent(1);
        Site.AddContent(1, "en-US", "<p>Opening hours " + word + "</p>");
        string found = Site.Get(Site.Home + "&search=hours+" + word);
        Assert.Contains("<div class=\"SearchResult\"><a href=\"/Default.aspx?tabid=1\">Welcome</a><p>Opening hours " + word + "</p></div>", found);
        // Appending "x" gives a word that no content holds, so the page must show the no-results
        // text instead of any result block.
        string none = Site.Get(Site.Home + "&search=" + word + "x");
        Assert.DoesNotContain("SearchResult\"", none);
        Assert.Contains("No results found.", none);
    }

    [Fact]
    public void ExportedContentImportsIntoAnotherModule()
    {
        string marker = Guid.NewGuid().ToString("N");
        Site.ClearContent(1);
        Site.AddContent(1, "en-US", "<p>Moved & kept " + marker + "</p>");
        Site.ClearContent(2);
        // With module 2's rows deleted, its export page renders an empty textarea.
        Assert.Equal("", Exported(Site.Get("http://127.0.0.1:8080/Default.aspx?tabid=2&export=2")));
        // Module 2 gets content of its own first, so the import has to replace existing content
        // rather than fill an empty module.
        Site.AddContent(2, "en-US", "<p>Earlier content</p>");

        string xml = Exported(Site.Get(Site.Home + "&export=1"));
        Assert.StartsWith("<Content>", xml);
        string import = "http://127.0.0.1:8080/Default.aspx?tabid=2&import=2";
        // The GET comes first so that Post can replay this page's hidden fields along with the
        // import form.
        string page = Site.Get(import);
        string contact = Site.Post(import, page, new Dictionary<string, string> { { "txtImport", xml }, { "btnImport", "Import" } });
        // The raw "&" in the marker text must come back unchanged after export, encoding and
        // import.
        Assert.Equal("<p>Moved & kept " + marker + "</p>", Site.PanelContent(contact));
    }
}
