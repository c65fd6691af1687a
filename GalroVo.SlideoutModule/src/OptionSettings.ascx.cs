/*
 * Loads and saves the slide-out panel's display options and the module's stylesheet text. On the
 * first load, Page_Load copies each stored module setting into its input and uses a fixed default
 * when a key is absent. It also reads the CSS file through LoadModuleCssFile. lbSave_Click writes
 * the edited CSS back with WriteTextToModuleCssFile, stores every input as a string module
 * setting, then redirects to the management page with a saved message. The setting keys match
 * those the view control reads, and the defaults here match its fallbacks, so an unsaved module
 * shows the same values in both places.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Services.Exceptions;
using System.IO;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Common;
using DotNetNuke.Entities.Tabs;
using DotNetNuke.Security;
using DotNetNuke.Services.Localization;
using DotNetNuke.Entities.Modules.Definitions;

namespace GalroVo.SlideoutModule
{
    public partial class OptionSettings : PortalModuleBase
    {
        /// <summary>
        /// The physical path is built from the application root and contains no module or portal
        /// ID, so every instance of this module reads and writes the same CSS file.
        /// </summary>
        string moduleCssPath = HttpContext.Current.Request.PhysicalApplicationPath + "DesktopModules\\GalroVo_SlideoutModule\\CSS\\Module.css";
        ModuleController mdcontr = new ModuleController();
        /// <summary>
        /// Used here only to turn the stored expand-icon value into a URL for the preview image.
        /// </summary>
        SlideoutModuleController contr = new SlideoutModuleController();

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Filling the inputs only on the first request keeps posted-back edits from being
                // overwritten before lbSave_Click reads them.
                if (!Page.IsPostBack)
                {
                    if (Settings["rblPanelPosition"] != null)
                    {
                        rblPanelPosition.SelectedValue = (string)Settings["rblPanelPosition"];
                    }
                    else
                    {
                        rblPanelPosition.SelectedValue = "left";
                    }

                    if (Settings["txtPanelWidth"] != null)
                    {
                        txtPanelWidth.Text = (string)Settings["txtPanelWidth"];
                    }
                    else
                    {
                        txtPanelWidth.Text = "347";
                    }

                    if (Settings["txtPanelHeight"] != null)
                    {
                        txtPanelHeight.Text = (string)Settings["txtPanelHeight"];
                    }
                    else
                    {
                        txtPanelHeight.Text = "316";
                    }

                    if (Settings["txtTop"] != null)
                    {
                        txtTop.Text = (string)Settings["txtTop"];
                    }
                    else
                    {
                        txtTop.Text = "170";
                    }

                    if (Settings["txtSlideoutSpeed"] != null)
                    {
                        txtSlideoutSpeed.Text = (string)Settings["txtSlideoutSpeed"];
                    }
                    else
                    {
                        txtSlideoutSpeed.Text = "500";
                    }

                    // An empty stored value is treated like a missing one, so a cleared icon
                    // previews the bundled slidebar.png and the URL control keeps its initial
                    // value.
                    if (Settings["ucExpandIcon"] != null && Settings["ucExpandIcon"].ToString() != "")
                    {
                        ucExpandIcon.Url = Settings["ucExpandIcon"].ToString();
                        imgExpandIcon.ImageUrl = contr.GetImageUrl(Settings["ucExpandIcon"].ToString(), PortalId, PortalSettings.HomeDirectory);
                    }
                    else
                    {
                        imgExpandIcon.ImageUrl = ModulePath + "Images/slidebar.png";
                    }

                    if (Settings["cbExpandedInDefault"] != null)
                    {
                        // Stored as bool.ToString() text such as "True", which Convert.ToBoolean
                        // parses back.
                        cbExpandedInDefault.Checked = Convert.ToBoolean(Settings["cbExpandedInDefault"]);
                    }
                    else
                    {
                        cbExpandedInDefault.Checked = false;
                    }

                    if (Settings["cbHiddenModuleInMobileDevice"] != null)
                    {
                        cbHiddenModuleInMobileDevice.Checked = Convert.ToBoolean(Settings["cbHiddenModuleInMobileDevice"]);
                    }
                    else
                    {
                        cbHiddenModuleInMobileDevice.Checked = false;
                    }

                    // Opening the page for the first time creates an empty CSS file if none exists
                    // yet, because LoadModuleCssFile creates missing files.
                    txtStyle.Text = LoadModuleCssFile(moduleCssPath);
                }
            }
            catch (Exception ex)
            {
                Exceptions.ProcessModuleLoadException(this, ex);
            }
        }

        protected void lbSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The CSS is written before any setting is stored, so if a later setting update
                // fails, the new stylesheet is already on disk.
                WriteTextToModuleCssFile(txtStyle.Text, moduleCssPath);
                mdcontr.UpdateModuleSetting(ModuleId, "rblPanelPosition", rblPanelPosition.SelectedValue);
                mdcontr.UpdateModuleSetting(ModuleId, "txtPanelWidth", txtPanelWidth.Text);
                mdcontr.UpdateModuleSetting(ModuleId, "txtPanelHeight", txtPanelHeight.Text);
                mdcontr.UpdateModuleSetting(ModuleId, "txtTop", txtTop.Text);
                mdcontr.UpdateModuleSetting(ModuleId, "txtSlideoutSpeed", txtSlideoutSpeed.Text);
                mdcontr.UpdateModuleSetting(ModuleId, "ucExpandIcon", ucExpandIcon.Url);
                // Checkbox states are saved as "True" or "False", the text Page_Load and the view
                // convert back.
                mdcontr.UpdateModuleSetting(ModuleId, "cbExpandedInDefault", cbExpandedInDefault.Checked.ToString());
                mdcontr.UpdateModuleSetting(ModuleId, "cbHiddenModuleInMobileDevice", cbHiddenModuleInMobileDevice.Checked.ToString());

                SynchronizeModule();
                Response.Redirect(Globals.NavigateURL(TabId, "ManagementCenter", "mid=" + ModuleId.ToString(), "Token=optionsettings", "Message=Saved Successfully"), true);
            }
            catch (Exception exc)
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        /// <summary>
        /// Returns the file's text with surrounding whitespace trimmed. When the file is absent, it
        /// creates an empty one first so the reader never fails on a missing path. It pairs with
        /// WriteTextToModuleCssFile: saving "a{}" writes "a{}" plus a line break, and the trim here
        /// gives back "a{}", so repeated saves don't grow the file.
        /// </summary>
        public string LoadModuleCssFile(string inPath)
        {
            if (!System.IO.File.Exists(inPath)) // not exist in website server
            {
                System.IO.File.Create(inPath).Close();
            }

            System.IO.StreamReader sr = new System.IO.StreamReader(inPath);
            string str = sr.ReadToEnd().Trim();
            sr.Close();
            return str;
        }

        /// <summary>
        /// Replaces the file's whole content with text followed by a line break. Deleting first
        /// matters because FileMode.OpenOrCreate does not truncate; without the delete, shorter
        /// text would leave the tail of the old content in the file.
        /// </summary>
        public void WriteTextToModuleCssFile(string text, string inPath)
        {
            if (System.IO.File.Exists(inPath))
            {
                System.IO.File.Delete(inPath);
            }

            using (StreamWriter streamWriter = new StreamWriter(new FileStream(inPath, FileMode.OpenOrCreate)))
            {
                streamWriter.WriteLine(text);
                streamWriter.Flush();
                streamWriter.Close();
            }
        }
    }
}
