/*
 * License tab inside ManagementCenter: it shows the module's license status and lets the user
 * submit an invoice number, deactivate the license or clear a trial file. Each action builds a
 * GalroVo.Library.GalroVoLibrary from the module folder, a host identity string, the module name
 * and the request URL, then calls one method on it. It then redirects back to the License tab, so
 * the next first-request load shows the result.
 */
using System;

using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Tabs;
using DotNetNuke.Entities.Host;
using DotNetNuke.Services.Localization;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Security;
using DotNetNuke.Security.Roles;
using DotNetNuke.Security.Permissions;
namespace GalroVo.SlideoutModule
{
    public partial class License : PortalModuleBase
    {
        #region Page Events
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                LoadLicense();
                // Clearing happens only when the query value is exactly "true"; LoadLicense has
                // already run, but the redirect reloads the tab so the status shown afterwards is
                // fresh.
                if (Request.QueryString["clearlicense"] != null && Request.QueryString["clearlicense"].ToString() == "true")
                {
                    string folderName = base.ModuleConfiguration.FolderName;
                    // The identity passed to the library is the portal GUID in upper case, a "|"
                    // and the host GUID setting; the same string is built in each of the three
                    // places.
                    string HostName = base.PortalSettings.GUID.ToString().ToUpper() + "|" + DotNetNuke.Entities.Host.HostSettings.GetHostSetting("GUID").ToString();
                    GalroVo.Library.GalroVoLibrary lb = new GalroVo.Library.GalroVoLibrary(folderName, HostName, base.ModuleConfiguration.ModuleName, Request.Url.ToString());
                    lb.ClearTrialFile();
                    Response.Redirect(Globals.NavigateURL(base.TabId, "ManagementCenter", new string[] { "mid=" + base.ModuleId.ToString(), "Token=License" }));
                }
            }
        }
        #endregion

        protected void lbActive_Click(object sender, EventArgs e)
        {
            string folderName = base.ModuleConfiguration.FolderName;
            string HostName = base.PortalSettings.GUID.ToString().ToUpper() + "|" + DotNetNuke.Entities.Host.HostSettings.GetHostSetting("GUID").ToString();
            GalroVo.Library.GalroVoLibrary lb = new GalroVo.Library.GalroVoLibrary(folderName, HostName, base.ModuleConfiguration.ModuleName, Request.Url.ToString());
            // The button's text decides the action and is compared literally with "Deactivate";
            // any other text saves the trimmed invoice number.
            if (lbActive.Text == "Deactivate")
            {
                lb.DeactivateLicense();
            }
            else
            {
                lb.SaveInvoiceNumber(txtInvoiceNumber.Text.Trim());
            }

            Response.Redirect(Globals.NavigateURL(base.TabId, "ManagementCenter", new string[] { "mid=" + base.ModuleId.ToString(), "Token=License" }));
        }
        private void LoadLicense()
        {
            try
            {
                string folderName = base.ModuleConfiguration.FolderName;
                string HostName = base.PortalSettings.GUID.ToString().ToUpper() + "|" + DotNetNuke.Entities.Host.HostSettings.GetHostSetting("GUID").ToString();
                // Three HTML badges, with images from this module's Images folder, are passed to
                // the library's constructor.
                string cog = "<span class=\"SubHead\" style=\"color:green\">Standard </span><img border='0' alt='Standard' src='" + ResolveUrl("~/DesktopModules/" + folderName + "/Images/cog.gif") + "' />";
                string lightning = "<span class=\"SubHead\" style=\"color:#EFAC3E\">Professional </span><img border='0' alt='Professional' src='" + ResolveUrl("~/DesktopModules/" + folderName + "/Images/lightning.gif") + "' />";
                string building = "<span class=\"SubHead\" style=\"color:blue\">Enterprise <img border='0' alt='Enterprise' src='" + ResolveUrl("~/DesktopModules/" + folderName + "/Images/building.gif") + "' /></span>";
                GalroVo.Library.GalroVoLibrary lb = new GalroVo.Library.GalroVoLibrary(folderName, HostName, base.ModuleConfiguration.ModuleName, Request.Url.ToString(), cog, lightning, building);
                // The status literal, invoice box and button are handed to CheckLicense2; any
                // exception is swallowed so the tab still renders.
                lb.CheckLicense2(lblCurrentStatusShow, txtInvoiceNumber, lbActive);
            }
            catch { }
        }
    }
}
