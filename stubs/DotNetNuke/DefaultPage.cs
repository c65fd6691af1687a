// Stand-in for DotNetNuke's page (Default.aspx inherits it): tab links, and on ?tabid=T each module
// of the tab with its action links and its default control; &ctl=KEY&mid=M loads the manifest's
// control for KEY with that module's configuration. It calls the business controller that the
// manifest names, as DotNetNuke does: site search (ISearchable) and export/import (IPortable).
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke.Common;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Tabs;
using DotNetNuke.Services.Search;

namespace DotNetNuke.Framework
{
    public class DefaultPage : Page
    {
        protected PlaceHolder CSS;
        protected PlaceHolder TabLinks;
        protected PlaceHolder ContentPane;
        protected TextBox search;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            int tabId = Globals.CurrentTabId;
            foreach (TabInfo tab in PortalSettings.Current.DesktopTabs)
            {
                TabLinks.Controls.Add(new HyperLink { Text = tab.TabName, NavigateUrl = Globals.NavigateURL(tab.TabID, ""), CssClass = tab.TabID == tabId ? "tab selected" : "tab" });
            }
            string words = Request["search"];
            if (!string.IsNullOrEmpty(words)) ShowSearchResults(words);
            int moduleId;
            if (int.TryParse(Request.QueryString["export"], out moduleId)) ShowExport(FindModule(moduleId));
            if (int.TryParse(Request.QueryString["import"], out moduleId)) ShowImport(FindModule(moduleId));
            ModuleController modules = new ModuleController();
            string controlKey = Request.QueryString["ctl"];
            if (!string.IsNullOrEmpty(controlKey))
            {
                ModuleInfo module = modules.GetModule(int.Parse(Request.QueryString["mid"]), tabId);
                AddModule(module, module.ModuleControls[controlKey], false);
            }
            else
            {
                foreach (ModuleInfo module in modules.GetPortalTabModules(0, tabId))
                {
                    // Every module goes into the single ContentPane in Portal.xml order, where
                    // DotNetNuke places each module in its skin pane by pane name and module
                    // order.
                    AddModule(module, module.ControlSrc, true);
                }
            }
        }

        /// <summary>
        /// Writes the page without indentation: Mono's writer would put it inside a multi-line text
        /// box, and the browser would take it into the edited text.
        /// </summary>
        protected override HtmlTextWriter CreateHtmlTextWriter(System.IO.TextWriter tw)
        {
            return new HtmlTextWriter(tw, string.Empty);
        }

        private void AddModule(ModuleInfo module, string controlSrc, bool withActions)
        {
            Panel container = new Panel { CssClass = "DnnModule" };
            ContentPane.Controls.Add(container);
            if (module.DisplayTitle)
            {
                container.Controls.Add(new LiteralControl("<h2 class=\"Head\">" + HttpUtility.HtmlEncode(module.ModuleTitle) + "</h2>"));
            }
            PortalModuleBase control = (PortalModuleBase)LoadControl("~/" + controlSrc);
            control.ModuleConfiguration = module;
            control.ID = "ctr" + module.ModuleID;
            if (withActions && control is IActionable)
            {
                foreach (ModuleAction action in ((IActionable)control).ModuleActions)
                {
                    container.Controls.Add(new HyperLink { Text = action.Title, NavigateUrl = action.Url, CssClass = "ModuleAction" });
                }
            }
            if (withActions && BusinessController(module) is IPortable)
            {
                container.Controls.Add(new HyperLink { Text = "Export Content", NavigateUrl = Globals.NavigateURL(module.TabID, "", "export=" + module.ModuleID), CssClass = "ModuleAction" });
                container.Controls.Add(new HyperLink { Text = "Import Content", NavigateUrl = Globals.NavigateURL(module.TabID, "", "import=" + module.ModuleID), CssClass = "ModuleAction" });
            }
            container.Controls.Add(control);
        }

        private static ModuleInfo FindModule(int moduleId)
        {
            return PortalSettings.Current.Modules.Find(m => m.ModuleID == moduleId);
        }

        /// <summary>A new instance of the business controller class that the module's manifest names; null without one.</summary>
        private static object BusinessController(ModuleInfo module)
        {
            Type type = string.IsNullOrEmpty(module.BusinessControllerClass) ? null : Type.GetType(module.BusinessControllerClass);
            return type == null ? null : Activator.CreateInstance(type);
        }

        private static string PlainText(string content)
        {
            return HttpUtility.HtmlDecode(Regex.Replace(HttpUtility.HtmlDecode(content ?? ""), "<[^>]*>", " ")).Trim();
        }

        /// <summary>The search items of every module on the site whose content holds all the words.</summary>
        private void ShowSearchResults(string words)
        {
            search.Text = words;
            string[] terms = words.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Panel results = new Panel { CssClass = "SearchResults" };
            ContentPane.Controls.Add(results);
            foreach (ModuleInfo module in PortalSettings.Current.Modules)
            {
                // Each search request calls GetSearchItems on every searchable module and matches
                // the words as substrings of the plain text. DotNetNuke calls GetSearchItems from
                // its scheduled indexer and answers searches from the stored index.
                ISearchable searchable = BusinessController(module) as ISearchable;
                if (searchable == null) continue;
                foreach (SearchItemInfo item in searchable.GetSearchItems(module))
                {
                    string text = PlainText(item.Content);
                    if (!terms.All(term => text.IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0)) continue;
                    results.Controls.Add(new LiteralControl("<div class=\"SearchResult\"><a href=\"" + Globals.NavigateURL(module.TabID, "") + "\">" + HttpUtility.HtmlEncode(item.Title)
                        + "</a><p>" + HttpUtility.HtmlEncode(PlainText(item.Description)) + "</p></div>"));
                }
            }
            if (results.Controls.Count == 0) results.Controls.Add(new LiteralControl("<p>No results found.</p>"));
        }

        private void ShowExport(ModuleInfo module)
        {
            ContentPane.Controls.Add(new LiteralControl("<h3>Export Content: " + HttpUtility.HtmlEncode(module.ModuleTitle) + "</h3>"));
            // The text box shows ExportModule's string as it is, while DotNetNuke's export wraps
            // it in a content element that carries the module type and version.
            ContentPane.Controls.Add(new TextBox { ID = "txtExport", TextMode = TextBoxMode.MultiLine, Rows = 6, Columns = 80, ReadOnly = true, Text = ((IPortable)BusinessController(module)).ExportModule(module.ModuleID) });
        }

        /// <summary>The pasted XML goes to ImportModule as DotNetNuke hands it over: the module's content element as text.</summary>
        private void ShowImport(ModuleInfo module)
        {
            TextBox content = new TextBox { ID = "txtImport", TextMode = TextBoxMode.MultiLine, Rows = 6, Columns = 80 };
            Button import = new Button { ID = "btnImport", Text = "Import" };
            import.Click += delegate
            {
                ((IPortable)BusinessController(module)).ImportModule(module.ModuleID, content.Text, module.Version, -1);
                Response.Redirect(Globals.NavigateURL(module.TabID, ""), true);
            };
            ContentPane.Controls.Add(new LiteralControl("<h3>Import Content: " + HttpUtility.HtmlEncode(module.ModuleTitle) + "</h3>"));
            ContentPane.Controls.Add(content);
            ContentPane.Controls.Add(import);
        }
    }
}
