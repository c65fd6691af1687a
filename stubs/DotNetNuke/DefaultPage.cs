// Stand-in for DotNetNuke's page (Default.aspx inherits it): tab links, and on ?tabid=T each module
// of the tab with its action links and its default control; &ctl=KEY&mid=M loads the manifest's
// control for KEY with that module's configuration.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke.Common;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Tabs;

namespace DotNetNuke.Framework
{
    public class DefaultPage : Page
    {
        protected PlaceHolder CSS;
        protected PlaceHolder TabLinks;
        protected PlaceHolder ContentPane;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            int tabId = Globals.CurrentTabId;
            foreach (TabInfo tab in PortalSettings.Current.DesktopTabs)
            {
                TabLinks.Controls.Add(new HyperLink { Text = tab.TabName, NavigateUrl = Globals.NavigateURL(tab.TabID, ""), CssClass = tab.TabID == tabId ? "tab selected" : "tab" });
            }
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
                    AddModule(module, module.ControlSrc, true);
                }
            }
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
            container.Controls.Add(control);
        }
    }
}
