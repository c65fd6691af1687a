/*
 * Drives the module's management center over HTTP. The Token query selects a tab, and Click
 * imitates a LinkButton press on a postback. The tests cover the page layout and messages, an
 * unknown token, saving content per language or showing another module's content, option settings
 * that round-trip and change the view, and a refused license. They share modules 1 and 2 on the
 * running site, so each test resets the rows it depends on.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

public class ManagementCenterTests
{
    private static string Tab(string token) { return Site.ManagementCenter + "&Token=" + token; }

    /// <summary>
    /// LinkButtons post back through __doPostBack with their full name, which the page renders
    /// between &amp;#39; quotes. The regex takes the first such name ending in id and sends it as
    /// __EVENTTARGET, as a click would. If no link matches, __EVENTTARGET is empty and the post is
    /// a plain postback.
    /// </summary>
    private static string Click(string url, string page, string id, Dictionary<string, string> fields = null, string language = "en-US")
    {
        // A dictionary passed in by the caller is modified in place and gains the __EVENTTARGET
        // entry.
        fields = fields ?? new Dictionary<string, string>();
        fields["__EVENTTARGET"] = Regex.Match(page, "__doPostBack\\(&#39;([^&]*" + id + ")&#39;").Groups[1].Value;
        return Site.Post(url, page, fields, language);
    }

    [Fact]
    public void ShowsModuleTabsMessagesAndGoesBack()
    {
        string page = Site.Get(Site.ManagementCenter);
        Assert.Contains("<span class=\"Head\">GalroVo Slideout Module</span>", page);
        Assert.Contains("Version 01.00.00", page);
        Assert.Contains("id=\"tabeditcontent\" class=\"ui-state-default ui-corner-top ui-tabs-selected ui-state-active\"", page);
        Assert.Contains("id=\"taboptionsettings\" class=\"ui-state-default ui-corner-top \"", page);
        // There are three tab panels. The edit content tab is selected by default, so the other
        // two carry ui-tabs-hide; the unknown-token test below expects all three hidden.
        Assert.Equal(2, Regex.Matches(page, "ui-tabs-hide").Count);
        // Only the selected tab's controls render: names from edit content appear, names from
        // option settings don't.
        Assert.Contains("_editcontent_", page);
        Assert.DoesNotContain("_optionsettings_", page);
        Assert.DoesNotContain("Update to", page);
        Assert.DoesNotContain("galrovo-message", page);

        // The Message query value is shown in lblMessage; adding warning=1 turns it red.
        Assert.Matches("<span id=\"[^\"]*lblMessage\" class=\"galrovo-message\">Saved Successfully</span>", Site.Get(Site.ManagementCenter + "&Message=Saved Successfully"));
        Assert.Matches("class=\"galrovo-message\" style=\"color:Red;\">Saved Successfully<", Site.Get(Site.ManagementCenter + "&Message=Saved Successfully&warning=1"));

        // The back link leaves the management center for the normal view, which holds the slideout
        // panel.
        string back = Click(Site.ManagementCenter, page, "lbBack");
        Assert.Contains("id=\"slideout1\"", back);
        Assert.DoesNotContain("galrovo-mc", back);
    }

    [Fact]
    public void UnknownTokenShowsNoPanelAndNoError()
    {
        string page = Site.Get(Tab("Nothing"));
        // No tab matches "Nothing", so all three panels are hidden, none is selected, and the page
        // still renders without an error.
        Assert.Equal(3, Regex.Matches(page, "ui-tabs-hide").Count);
        Assert.DoesNotContain("Error", page);
        Assert.DoesNotContain("ui-tabs-selected", page);
    }

    [Fact]
    public void EditContentSavesUpdatesPerLanguageAndShowsAnotherModule()
    {
        // Clearing content and settings starts module 1 with no content row and the default
        // display type.
        Site.ClearContent(1);
        Site.ClearSettings(1);
        string marker = Guid.NewGuid().ToString("N");
        // The first save inserts the English row and the second updates it; the view must show
        // each text right after its save.
        foreach (string text in new[] { "<p>First " + marker + "</p>", "<p>Second " + marker + "</p>" })
        {
            string page = Site.Get(Tab("EditContent"));
            // Control names carry their naming-container prefixes, so the posted field name is
            // looked up on the page.
            string saved = Click(Tab("EditContent"), page, "lbSave", new Dictionary<string, string> { { Site.Field(page, "txtDesktopHTML"), text } });
            Assert.Contains("Saved Successfully", saved);
            Assert.Equal(text, Site.PanelContent(Site.Get(Site.Home)));
        }
        // Sending de-DE as Accept-Language edits a separate German row, and the English row keeps
        // the second text.
        string german = Site.Get(Tab("EditContent"), "de-DE");
        Click(Tab("EditContent"), german, "lbSave", new Dictionary<string, string> { { Site.Field(german, "txtDesktopHTML"), "<p>Deutsch " + marker + "</p>" } }, "de-DE");
        Assert.Equal("<p>Deutsch " + marker + "</p>", Site.PanelContent(Site.Get(Site.Home, "de-DE")));
        Assert.Equal("<p>Second " + marker + "</p>", Site.PanelContent(Site.Get(Site.Home)));

        Site.ClearContent(2);
        Site.AddContent(2, "en-US", "<p>Contact " + marker + "</p>");
        string edit = Site.Get(Tab("EditContent"));
        string type = Site.Field(edit, "rblDisplayType");
        // Display type 1 shows another module's content. Each post rebuilds the tab and module
        // lists from the values sent.
        edit = Site.Post(Tab("EditContent"), edit, new Dictionary<string, string> { { type, "1" } });
        string tab = Site.Field(edit, "drpTabName"), module = Site.Field(edit, "drpModuleName");
        edit = Site.Post(Tab("EditContent"), edit, new Dictionary<string, string> { { type, "1" }, { tab, "1" } });
        // Only the markup after the module list's name is searched. Tab 1 holds this module
        // (mid=1), and its list offers no option 1.
        Assert.DoesNotContain("<option value=\"1\"", edit.Substring(edit.IndexOf(module)));
        edit = Site.Post(Tab("EditContent"), edit, new Dictionary<string, string> { { type, "1" }, { tab, "2" } });
        Assert.Contains("<option value=\"2\">Contact Us</option>", edit);
        // Picking tab -1 leaves the module list as it was for tab 2.
        string unchanged = Site.Post(Tab("EditContent"), edit, new Dictionary<string, string> { { type, "1" }, { tab, "-1" } });
        Assert.Contains("<option value=\"2\">Contact Us</option>", unchanged);
        Click(Tab("EditContent"), edit, "lbSave", new Dictionary<string, string> { { type, "1" }, { tab, "2" }, { module, "2" } });
        Assert.Contains("<p>Contact " + marker + "</p>", Site.PanelContent(Site.Get(Site.Home)));

        edit = Site.Get(Tab("EditContent"));
        // Switching back to type 0 shows the module's own English row again.
        Click(Tab("EditContent"), edit, "lbSave", new Dictionary<string, string> { { type, "0" } });
        Assert.Equal("<p>Second " + marker + "</p>", Site.PanelContent(Site.Get(Site.Home)));
    }

    [Fact]
    public void OptionSettingsComeBackAndTheViewFollowsThem()
    {
        string page = Site.Get(Tab("OptionSettings"));
        // The default stylesheet text is read from the txtStyle textarea and decoded, so the last
        // save can put it back.
        string style = System.Net.WebUtility.HtmlDecode(Regex.Match(page, "txtStyle\">\\s*(.*?)</textarea>", RegexOptions.Singleline).Groups[1].Value);
        // Builds the posted option fields. A checkbox is left out when its value is null, because
        // an unchecked box posts nothing.
        Func<string, string, string, string, string, string, string, string, string, Dictionary<string, string>> form = (side, width, height, top, speed, icon, expanded, hidden, css) =>
        {
            Dictionary<string, string> fields = new Dictionary<string, string> { { Site.Field(page, "rblPanelPosition"), side }, { Site.Field(page, "txtPanelWidth"), width },
                { Site.Field(page, "txtPanelHeight"), height }, { Site.Field(page, "txtTop"), top }, { Site.Field(page, "txtSlideoutSpeed"), speed },
                { Site.Field(page, "txtUrl"), icon }, { Site.Field(page, "txtStyle"), css } };
            if (expanded != null) fields[Site.Field(page, "cbExpandedInDefault")] = expanded;
            if (hidden != null) fields[Site.Field(page, "cbHiddenModuleInMobileDevice")] = hidden;
            return fields;
        };
        // A unique CSS comment lets the test find this save's style in Module.css and see it gone
        // later.
        string marker = "/* " + Guid.NewGuid().ToString("N") + " */";
        Assert.Contains("Saved Successfully", Click(Tab("OptionSettings"), page, "lbSave", form("right", "420", "280", "60", "900", "icons/open.png", "on", "on", marker + " .slideout-panel { background: #ffe; }")));

        string reopened = Site.Get(Tab("OptionSettings"));
        Assert.Contains("value=\"right\" checked=\"checked\"", reopened);
        foreach (string value in new[] { "420", "280", "60", "900", "icons/open.png" }) Assert.Contains("value=\"" + value + "\"", reopened);
        Assert.Contains("cbExpandedInDefault\" checked=\"checked\"", reopened);
        Assert.Contains("cbHiddenModuleInMobileDevice\" checked=\"checked\"", reopened);
        string view = Site.Get(Site.Home);
        // The panel sits off-screen by its own width on the chosen side: a width of 420 on the
        // right gives right: -420px.
        Assert.Contains("top: 60px; right: -420px; width: 420px; height: 280px;", view);
        Assert.Contains("speed = 900, open = true", view);
        // A relative icon path is served from under /Portals/0/.
        Assert.Contains("src=\"/Portals/0/icons/open.png\"", view);
        // Hiding the module on mobile adds a media query for widths up to 767px.
        Assert.Contains("@media (max-width: 767px) { #slideout1 { display: none; } }", view);
        Assert.Contains("href=\"/DesktopModules/GalroVo_SlideoutModule/CSS/Module.css\"", view);
        Assert.Contains(marker, Site.Get("http://127.0.0.1:8080/DesktopModules/GalroVo_SlideoutModule/CSS/Module.css"));

        // The second save goes back to the values ViewTests expects by default: left, 347 by 316,
        // unchecked boxes and the original style. An empty icon falls back to slidebar.png.
        Click(Tab("OptionSettings"), reopened, "lbSave", form("left", "347", "316", "170", "500", "", null, null, style));
        view = Site.Get(Site.Home);
        Assert.Contains("src=\"/DesktopModules/GalroVo_SlideoutModule/Images/slidebar.png\"", view);
        Assert.Contains("top: 170px; left: -347px; width: 347px; height: 316px;", view);
        Assert.Contains("speed = 500, open = false", view);
        Assert.DoesNotContain("@media", view);
        Assert.DoesNotContain(marker, Site.Get("http://127.0.0.1:8080/DesktopModules/GalroVo_SlideoutModule/CSS/Module.css"));
    }

    [Fact]
    public void LicenseRefusedByTheServerHidesTheContentUntilTheTrialIsCleared()
    {
        // "trail" is spelled as the page renders it.
        const string fresh = "The trail version will expire in <span style=\"color:red\">30</span> days.";
        // clearlicense=true resets the trial, so 30 days remain and the Activate button shows.
        string page = Site.Get(Tab("License") + "&clearlicense=true");
        Assert.Contains(fresh, page);
        Assert.Contains("value=\"Activate\"", page);

        // Activating with an invoice number is refused here, and the entered number stays in the
        // box.
        string refused = Site.Post(Tab("License"), page, new Dictionary<string, string> { { Site.Field(page, "txtInvoiceNumber"), "INV-1234" }, { Site.Field(page, "lbActive"), "Activate" } });
        Assert.Contains("Your module hasn't been authorized yet.", refused);
        Assert.Contains("value=\"INV-1234\"", refused);
        // While the license is refused, the view shows the message in place of the content panel.
        string view = Site.Get(Site.Home);
        Assert.Contains("Your module hasn't been authorized yet.", view);
        Assert.DoesNotContain("_plLicense", view);

        // Clearing the trial again brings the content panel back.
        Assert.Contains(fresh, Site.Get(Tab("License") + "&clearlicense=true"));
        Assert.Contains("_plLicense", Site.Get(Site.Home));
    }
}
