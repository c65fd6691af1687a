/*
 * Edit screen for a slide-out module instance: it shows either an HTML editor or a picker for
 * another module on the portal, chosen by a display-type radio list. Content is stored per module
 * and per current culture through SlideoutModuleController, while the display type and the chosen
 * tab and module go into module settings through DNN's ModuleController. On first load the saved
 * values are restored, and the tab list is bound before the module list because the module list is
 * filled from the selected tab. Saving writes both stores and redirects back to the
 * ManagementCenter host.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using DotNetNuke.Services.FileSystem;
using DotNetNuke.Security.Roles;

namespace GalroVo.SlideoutModule
{
    public partial class EditContent : PortalModuleBase
    {
        #region Page Events
        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Runs only on the first request; on postbacks the controls keep their view state
                // and the change handlers below rebind as needed.
                if (!Page.IsPostBack)
                {
                    SlideoutModuleInfo slideout = contr.GetModule(base.ModuleId, CurrentLanguage);
                    if (slideout != null)
                    {
                        rtxtContent.Text = slideout.Content;
                        // Display type "0" shows the HTML editor, and it is the default when no
                        // setting has been saved.
                        if (Settings["rblDisplayType"] != null)
                        {
                            rblDisplayType.SelectedValue = Settings["rblDisplayType"].ToString();
                        }
                        else
                        {
                            rblDisplayType.SelectedValue = "0";
                        }
                        // Tabs must be bound before a saved tab is selected, and BindModule reads
                        // drpTabName.SelectedValue, so it runs after that selection for the saved
                        // module to be in the list.
                        BindTab();
                        if (Settings["drpTabName"] != null)
                        {
                            drpTabName.SelectedValue = Settings["drpTabName"].ToString();
                        }
                        BindModule();
                        if (Settings["drpModuleName"] != null)
                        {
                            drpModuleName.SelectedValue = Settings["drpModuleName"].ToString();
                        }
                        LoadDisplayType();
                    }
                    else
                    {
                        // With no stored row for this culture, saved settings are not read: the
                        // tab list starts on its "-1" placeholder and the HTML editor is shown.
                        BindTab();
                        BindModule();
                        rblDisplayType.SelectedValue = "0";
                        trHtml.Visible = true;
                        plModule.Visible = false;
                    }
                }
            }
            catch (Exception exc)
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }
        #endregion



        #region Events
        protected void lbSave_Click(object sender, System.EventArgs e)
        {
            // The row is looked up by module and current culture, so a save in one language
            // updates or creates only that language's content.
            SlideoutModuleInfo slideout = contr.GetModule(base.ModuleId, CurrentLanguage);
            if (slideout != null)
            {
                slideout.Content = rtxtContent.Text;
                contr.UpdateModule(slideout);
            }
            else
            {
                slideout = new SlideoutModuleInfo();
                slideout.ModuleId = base.ModuleId;
                slideout.Content = rtxtContent.Text;
                slideout.Language = CurrentLanguage;
                contr.AddModule(slideout);
            }
            // All three settings are written whichever display type is chosen, so the hidden
            // choice is kept for later.
            mdcontr.UpdateModuleSetting(base.ModuleId, "rblDisplayType", rblDisplayType.SelectedValue);
            mdcontr.UpdateModuleSetting(base.ModuleId, "drpTabName", drpTabName.SelectedValue);
            mdcontr.UpdateModuleSetting(base.ModuleId, "drpModuleName", drpModuleName.SelectedValue);

            // The Token and Message parameters bring the user back to the Edit Content tab of
            // ManagementCenter, which shows the HTML-encoded message at the top.
            Response.Redirect(Globals.NavigateURL(base.TabId, "ManagementCenter", new string[] { "mid=" + base.ModuleId.ToString(), "Token=EditContent", "Message=Saved Successfully" }), true);
        }

        protected void rblDisplayType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            LoadDisplayType();
        }

        protected void drpTabName_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Choosing the "-1" placeholder leaves the module list as it was instead of binding it
            // for tab -1.
            if (drpTabName.SelectedValue != "-1")
            {
                BindModule();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The two sections are exclusive: "0" shows the editor row, and any other value shows the
        /// module picker.
        /// </summary>
        private void LoadDisplayType()
        {
            if (rblDisplayType.SelectedValue == "0")
            {
                plModule.Visible = false;
                trHtml.Visible = true;
            }
            else
            {
                plModule.Visible = true;
                trHtml.Visible = false;
            }
        }

        private void BindTab()
        {
            // Tab names become the text and TabID the value; the "-1" placeholder is inserted
            // after DataBind so binding does not wipe it.
            drpTabName.DataSource = Globals.GetPortalTabs(PortalSettings.DesktopTabs, false, true, false, true);
            drpTabName.DataTextField = "TabName";
            drpTabName.DataValueField = "TabID";
            drpTabName.DataBind();
            ListItem li = new ListItem(Localization.GetString("SelectTab", base.LocalResourceFile), "-1");
            drpTabName.Items.Insert(0, li);
        }

        private void BindModule()
        {
            try
            {
                // Fills the list from the modules on the tab selected in drpTabName; exceptions
                // from the lookup or binding are swallowed.
                drpModuleName.DataSource = mdcontr.GetPortalTabModules(base.PortalId, Convert.ToInt32(drpTabName.SelectedValue));
                drpModuleName.DataTextField = "ModuleTitle";
                drpModuleName.DataValueField = "ModuleID";
                drpModuleName.DataBind();
                ListItem li = new ListItem(Localization.GetString("SelectModule", base.LocalResourceFile), "-1");
                drpModuleName.Items.Insert(0, li);
                // This module's own entry is removed so it cannot pick itself as the module to
                // show; only the first match is removed.
                for (int i = 0; i < drpModuleName.Items.Count; i++)
                {
                    if (drpModuleName.Items[i].Value == base.ModuleId.ToString())
                    {
                        drpModuleName.Items.RemoveAt(i);
                        break;
                    }
                }
            }
            catch { }
        }
        #endregion








        /// <summary>
        /// Culture of the current request, used together with ModuleId as the key for stored
        /// content.
        /// </summary>
        public string CurrentLanguage
        {
            get
            {
                var locale = new DotNetNuke.Services.Localization.Localization();
                return locale.CurrentCulture;
            }
        }

        SlideoutModuleController contr = new SlideoutModuleController();
        DotNetNuke.Entities.Modules.ModuleController mdcontr = new DotNetNuke.Entities.Modules.ModuleController();
    }
}
