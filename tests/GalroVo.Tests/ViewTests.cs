/*
 * Checks the view of module 1 on the home page. With content and settings cleared it must show
 * defaults; it must pick the content row for the request language; and it must show the trial text
 * and the management center action link.
 */
using System;
using Xunit;

public class ViewTests
{
    [Fact]
    public void PanelIsClosedWithDefaultIconAndShowsTheContentOfTheRequestLanguage()
    {
        Site.ClearContent(1);
        // With settings cleared, the panel is closed, uses the default icon, and sits 347px off to
        // the left at 347 by 316.
        Site.ClearSettings(1);
        string page = Site.Get(Site.Home);
        Assert.Equal("", Site.PanelContent(page));
        Assert.Contains("src=\"/DesktopModules/GalroVo_SlideoutModule/Images/slidebar.png\"", page);
        Assert.Contains("open = false", page);
        Assert.Contains("left: -347px; width: 347px; height: 316px;", page);
        Assert.Contains("panel.stop().animate(position, speed)", page);

        string marker = Guid.NewGuid().ToString("N");
        Site.AddContent(1, "en-US", "<p>English " + marker + "</p>");
        Site.AddContent(1, "de-DE", "<p>Deutsch " + marker + "</p>");
        Assert.Equal("<p>English " + marker + "</p>", Site.PanelContent(Site.Get(Site.Home)));
        Assert.Equal("<p>Deutsch " + marker + "</p>", Site.PanelContent(Site.Get(Site.Home, "de-DE")));
        // fr-FR has no row of its own, so the English row is shown.
        Assert.Equal("<p>English " + marker + "</p>", Site.PanelContent(Site.Get(Site.Home, "fr-FR")));
    }

    [Fact]
    public void TrialTextShowsWithTheContentAndTheActionLinkOpensTheManagementCenter()
    {
        string page = Site.Get(Site.Home);
        Assert.Contains("Trial Version, </span>", page);
        // The action link renders the management center URL with its ampersands HTML-encoded.
        Assert.Contains("<a class=\"ModuleAction\" href=\"/Default.aspx?tabid=1&amp;ctl=ManagementCenter&amp;mid=1\">Management Center</a>", page);
        Assert.Contains("<span class=\"Head\">GalroVo Slideout Module</span>", Site.Get(Site.ManagementCenter));
    }
}
