/*
 * Renders the slide-out panel, taking its size, position, speed and icon from module settings
 * through read-only properties with fixed defaults. The panel body is either another module's
 * control or stored HTML content. Page_Init picks the body and adds it to phContent, so it exists
 * before view state and postback events are processed. Page_Load then adds the stylesheet and, on
 * older platform versions, a jQuery script to the page's CSS control, and runs the license check
 * on the first request. Flags in HttpContext.Items make several instances on one page add each
 * shared script or stylesheet only once per request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using System.Data.SqlClient;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Common;
using DotNetNuke.Entities.Tabs;
using DotNetNuke.UI.Utilities;
using DotNetNuke.Services.Localization;
using GalroVo.Library;

namespace GalroVo.SlideoutModule
{
    public partial class View : DotNetNuke.Entities.Modules.PortalModuleBase, DotNetNuke.Entities.Modules.IActionable
    {
        SlideoutModuleController contr = new SlideoutModuleController();
        ModuleController mdcontr = new ModuleController();
        /// <summary>
        /// Creates a new Localization object on each read and returns its current culture, which
        /// serves as the language key when stored content is looked up.
        /// </summary>
        public string CurrentLanguage
        {
            get
            {
                Localization localization = new Localization();
                return localization.CurrentCulture;
            }
        }
        /// <summary>
        /// Like the other string setting properties, this returns the stored text unchanged, or a
        /// default when the key is absent; nothing checks that the value is numeric.
        /// </summary>
        public string PanelWidth
        {
            get
            {
                if (Settings["txtPanelWidth"] != null)
                {
                    return Settings["txtPanelWidth"].ToString();
                }
                else
                {
                    return "347";
                }
            }
        }
        public string PanelHeight
        {
            get
            {
                if (Settings["txtPanelHeight"] != null)
                {
                    return Settings["txtPanelHeight"].ToString();
                }
                else
                {
                    return "316";
                }
            }
        }
        public string Top
        {
            get
            {
                if (Settings["txtTop"] != null)
                {
                    return Settings["txtTop"].ToString();
                }
                else
                {
                    return "170";
                }
            }
        }
        public string SettingsrblDisplayType
        {
            get
            {
                if (Settings["rblDisplayType"] != null)
                {
                    return Settings["rblDisplayType"].ToString();
                }
                else
                {
                    return "0";
                }
            }
        }
        /// <summary>
        /// Convert.ToInt32 throws on non-numeric text; when the key is unset the value is -1, which
        /// is then passed to GetModule as the tab ID.
        /// </summary>
        public int SettingsdrpTabName
        {
            get
            {
                if (Settings["drpTabName"] != null)
                {
                    return Convert.ToInt32(Settings["drpTabName"]);
                }
                else
                {
                    return -1;
                }
            }
        }
        public int SettingsdrpModuleName
        {
            get
            {
                if (Settings["drpModuleName"] != null)
                {
                    return Convert.ToInt32(Settings["drpModuleName"]);
                }
                else
                {
                    return -1;
                }
            }
        }
        public string SettingsrblPanelPosition
        {
            get
            {
                if (Settings["rblPanelPosition"] != null)
                {
                    return Settings["rblPanelPosition"].ToString();
                }
                else
                {
                    return "left";
                }
            }
        }
        public string SettingstxtSlideoutSpeed
        {
            get
            {
                if (Settings["txtSlideoutSpeed"] != null)
                {
                    return Settings["txtSlideoutSpeed"].ToString();
                }
                else
                {
                    return "500";
                }
            }
        }
        /// <summary>
        /// Lowercases the stored text, so the "True" saved from a checkbox comes back as "true";
        /// the default is already lowercase.
        /// </summary>
        public string SettingscbExpandedInDefault
        {
            get
            {
                if (Settings["cbExpandedInDefault"] != null)
                {
                    return Settings["cbExpandedInDefault"].ToString().ToLower();
                }
                else
                {
                    return "false";
                }
            }
        }
        public bool SettingscbHiddenModuleInMobileDevice
        {
            get
            {
                if (Settings["cbHiddenModuleInMobileDevice"] != null)
                {
                    return Convert.ToBoolean(Settings["cbHiddenModuleInMobileDevice"]); 
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// An empty stored value counts as unset and falls back to the bundled slidebar.png under
        /// the module path.
        /// </summary>
        public string ExpandIcon
        {
            get
            {
                if (Settings["ucExpandIcon"] != null && Settings["ucExpandIcon"].ToString() != "")
                {
                    return contr.GetImageUrl(Settings["ucExpandIcon"].ToString(), PortalId, PortalSettings.HomeDirectory);
                }
                else
                {
                    return ModulePath + "Images/slidebar.png";
                }
            }
        }

        protected void Page_Init(object sender, EventArgs e)
        {
            try
            {
                // The message is set only for users who can edit the module, and only when the
                // module displays its title.
                if (IsEditable)
                {
                    if (ModuleConfiguration.DisplayTitle)
                    {
                        lblMessage.Text = Localization.GetString("Msg_Display", this.LocalResourceFile);
                    }

                }

                // The panel is only ever made visible here; when the setting is off, its
                // visibility is whatever the markup declares.
                if (SettingscbHiddenModuleInMobileDevice)
                {
                    plHiddenInMobile.Visible = true;
                }
                imgExpandIcon.ImageUrl = ExpandIcon;

                // "1" selects showing another module's control; any other value, including the
                // default "0", shows this module's own stored content.
                if (SettingsrblDisplayType == "1")
                {
                    // Looks up the chosen module by module ID and tab ID; with unset settings both
                    // are -1, and if no module is found the placeholder stays empty.
                    ModuleInfo mod = mdcontr.GetModule(SettingsdrpModuleName, SettingsdrpTabName);

                    if (mod != null)
                    {
                        // Builds an application-rooted path from the module's ControlSrc so
                        // LoadControl can find the control file.
                        string ctlPath = ResolveClientUrl(Globals.ApplicationPath + "/" + mod.ControlSrc);

                        PortalModuleBase objModule = (PortalModuleBase)LoadControl(ctlPath);

                        // Assigning the found module's configuration makes the loaded control work
                        // with that module's settings and ID rather than this one's.
                        objModule.ModuleConfiguration = mod;

                        // The ID is the file name after the last '/', so "Foo/Bar.ascx" gives "Bar".
                        objModule.ID = mod.ControlSrc.Substring(mod.ControlSrc.LastIndexOf('/') + 1).Replace(".ascx", "");

                        phContent.Controls.Add(objModule);
                    }
                }
                else
                {
                    // Falls back to the portal's default language when no content exists for the
                    // current culture; if neither exists, nothing is added to the placeholder.
                    SlideoutModuleInfo sl = contr.GetModule(ModuleId, CurrentLanguage);
                    if (sl == null)
                    {
                        sl = contr.GetModule(ModuleId, PortalSettings.DefaultLanguage);
                    }
                    if (sl != null)
                    {
                        Literal lt = new Literal();
                        // Content is stored HTML-encoded; decoding it puts the markup into the
                        // page as raw HTML.
                        lt.Text = Server.HtmlDecode(sl.Content);
                        phContent.Controls.Add(lt);
                    }
                }
            }
            catch (Exception exc) //Module failed to load
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Runs on every request, including postbacks, because dynamically added literals
                // are not recreated by the page and must be added again each time.
                LoadScript();
                if (!Page.IsPostBack)
                {
                    LoadLicense();
                }
            }
            catch (Exception exc) //Module failed to load
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        #region Support Functions
        private void LoadScript()
        {
            // Resources go into the page control with ID CSS; if the page has no such control,
            // nothing is added.
            System.Web.UI.Control ctl = Page.FindControl("CSS");
            if (ctl != null)
            {
                // The version becomes a number by dropping its dots, so "5.6.1" gives 561, which
                // is below 600, and jQuery is added. Version text that is not numeric after the
                // dots are removed throws, and Page_Load's catch handles it. Either flag blocks
                // the script, so another module that already set jquery_registered prevents a
                // second copy.
                if (Convert.ToInt32(PortalSettings.Version.Replace(".", "")) < 600 && HttpContext.Current.Items["GalroVo_jquery"] == null && HttpContext.Current.Items["jquery_registered"] == null)
                {
                    Literal lit1 = new Literal();
                    lit1.Text = "\r\n<script type=\"text/javascript\" src=\"" + ModulePath + "js/jquery.min.js\"></script>\r\n";
                    HttpContext.Current.Items.Add("GalroVo_jquery", "true");
                    HttpContext.Current.Items.Add("jquery_registered", "true");
                    ctl.Controls.Add(lit1);
                }

                Literal lit = new Literal();
                // The stylesheet link is added once per request; later instances on the same page
                // add an empty literal.
                if (HttpContext.Current.Items["SlideoutModule_Module_CSS"] == null)
                {
                    lit.Text += "<link  rel=\"stylesheet\" type=\"text/css\" href=\"" + ModulePath + "CSS/Module.css" + "\" />";
                    HttpContext.Current.Items.Add("SlideoutModule_Module_CSS", "true");
                }

                ctl.Controls.Add(lit);
            }

        }
        #endregion

        /// <summary>
        /// Passes the module folder name, the portal and host GUIDs joined by "|", the module name
        /// and the request URL to the library's license check, along with litLicense and plLicense.
        /// Any exception is ignored so the view still renders.
        /// </summary>
        private void LoadLicense()
        {
            try
            {
                string ModuleName = base.ModuleConfiguration.FolderName;
                string ModuleGUID = (base.PortalSettings.GUID.ToString().ToUpper()) + "|" + (DotNetNuke.Entities.Host.HostSettings.GetHostSetting("GUID").ToString());
                GalroVoLibrary galroVo = new GalroVoLibrary(ModuleName, ModuleGUID, base.ModuleConfiguration.ModuleName, Request.Url.ToString());
                galroVo.CheckLicense(litLicense, plLicense);
            }
            catch { }
        }

        /// <summary>
        /// Adds one menu action, shown to users with edit access, that opens the ManagementCenter
        /// control for this module.
        /// </summary>
        public DotNetNuke.Entities.Modules.Actions.ModuleActionCollection ModuleActions
        {
            get
            {
                DotNetNuke.Entities.Modules.Actions.ModuleActionCollection Actions = new DotNetNuke.Entities.Modules.Actions.ModuleActionCollection();
                Actions.Add(base.GetNextActionID(), Localization.GetString("ManagementCenter", base.LocalResourceFile), "AddContent.Action", "", "", base.EditUrl("ManagementCenter"), false, DotNetNuke.Security.SecurityAccessLevel.Edit, true, false);
                return Actions;
            }
        }
    }
}
