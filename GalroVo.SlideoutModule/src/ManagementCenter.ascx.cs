/*
 * Host control that frames the module's admin pages as jQuery UI-style tabs. The active tab comes
 * from the Token query parameter, and a fixed token list supplies each tab's title and the .ascx
 * file to load. The tab strip is written as raw HTML links, and a repeater emits one panel per
 * token, loading only the active token's control into its placeholder. Page_Init also injects
 * scripts and stylesheets once per request, shows an optional status message passed in the URL,
 * and checks a remote XML feed for a newer module version. Child pages such as EditContent and
 * License return here by redirecting with Token and Message parameters.
 */
using System;
using System.Drawing;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using System.Collections.Generic;
using System.Linq;

using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Security.Roles;
using DotNetNuke.Services.Localization;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Users;

namespace GalroVo.SlideoutModule
{
    public partial class ManagementCenter : PortalModuleBase
    {
        /// <summary>
        /// Read when the control is constructed; a missing parameter selects the EditContent tab.
        /// </summary>
        public string Token = WebHelper.GetStringParam(HttpContext.Current.Request, "Token", "EditContent");

        #region Page Events
        protected void Page_Init(System.Object sender, System.EventArgs e)
        {
            try
            {
                contr.LoadGalroVoCSS(Page, base.ModulePath);
                if (!Page.IsPostBack)
                {
                    DotNetNuke.Entities.Modules.ModuleInfo module = new ModuleController().GetModule(base.ModuleId, base.TabId);
                    litModuleTitle.Text = module.FriendlyName;
                    litModuleVersion.Text = module.Version;
                }
                if (Request.QueryString["Message"] != null)
                {
                    // The message is HTML-encoded before display; a "warning" parameter of any
                    // value turns it red.
                    if (Request.QueryString["warning"] != null)
                    {
                        lblMessage.ForeColor = Color.Red;
                    }
                    lblMessage.Text = HttpUtility.HtmlEncode(Request.QueryString["Message"]);
                    lblMessage.Visible = true;
                }
                else
                {
                    lblMessage.Visible = false;
                }
                LoadScript();
                LoadUpdateVersion();
                // BindContainer runs on postbacks too, because the active child control is created
                // dynamically and must be recreated on every request for its own click handlers,
                // such as EditContent's save, to fire.
                BindContainer();
            }
            catch (Exception exc)
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }
        protected void Page_Load(object sender, System.EventArgs e)
        {
        }
        #endregion
        private void LoadUpdateVersion()
        {
            try
            {
                XmlDocument xmld = new XmlDocument();
                string url = "https://updates.example/ModuleVersion.xml";
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.DtdProcessing = DtdProcessing.Ignore;
                using (XmlReader reader = XmlReader.Create(url, readerSettings))
                {
                    xmld.Load(reader);
                }
                // Each module element is matched on its name child, ignoring case and surrounding
                // spaces; the first match supplies latestversion and downloadlink, and without a
                // match the version stays "01.00.00".
                XmlNodeList xnl = xmld.DocumentElement.SelectNodes("//module");
                string latestversion = "01.00.00";
                string downloadLink = "";
                for (int i = 0; i < xnl.Count; i++)
                {
                    string modulename = "";
                    if (xnl[i].SelectSingleNode("name") != null)
                    {
                        modulename = xnl[i].SelectSingleNode("name").InnerText;
                    }
                    if (modulename.ToLower().Trim() == base.ModuleConfiguration.ModuleName.ToLower().Trim())
                    {
                        if (xnl[i].SelectSingleNode("latestversion") != null)
                        {
                            latestversion = xnl[i].SelectSingleNode("latestversion").InnerText;
                        }
                        if (xnl[i].SelectSingleNode("downloadlink") != null)
                        {
                            downloadLink = xnl[i].SelectSingleNode("downloadlink").InnerText;
                        }
                        break;
                    }
                }
                // Versions are compared as integers after dropping the dots: "01.02.03" becomes
                // 10203 and "01.01.05" becomes 10105, so the link shows. Any failure in fetching,
                // parsing or comparing is swallowed and the link keeps its markup state.
                if (Convert.ToInt32(latestversion.Replace(".", "")) > Convert.ToInt32(new ModuleController().GetModule(base.ModuleId, base.TabId).Version.Replace(".", "")))
                {
                    hyUpdate.Visible = true;
                    hyUpdate.NavigateUrl = downloadLink;
                    lblVersion.Text = latestversion;
                }
            }
            catch { }
        }
        private void LoadScript()
        {
            // "CSS" is the head control the literals are appended to; without it nothing is
            // injected.
            Control c = Page.FindControl("CSS");
            if (c != null)
            {
                // jQuery is added only when the dot-stripped portal version is below 600 and
                // nothing has registered jQuery in this request.
                if (Convert.ToInt32(PortalSettings.Version.Replace(".", "")) < 600)
                {
                    // HttpContext.Items flags last for one request, so several module instances on
                    // a page inject each resource once; the null checks also keep Items.Add from
                    // throwing on a duplicate key.
                    if (HttpContext.Current.Items["GalroVo_jquery"] == null && HttpContext.Current.Items["jquery_registered"] == null)
                    {
                        Literal l = new Literal();
                        l.Text = "\r\n<script type=\"text/javascript\" src=\"" + base.ModulePath + "JS/jquery.min.js\"></script>\r\n";
                        HttpContext.Current.Items.Add("GalroVo_jquery", "true");
                        HttpContext.Current.Items.Add("jquery_registered", "true");
                        c.Controls.Add(l);
                    }
                }
                if (HttpContext.Current.Items["GalroVo_Bootstrap"] == null)
                {
                    Literal l = new Literal();
                    l.Text = "\r\n<meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\">";
                    l.Text += "\r\n<link  rel=\"stylesheet\" type=\"text/css\" href=\"//netdna.bootstrapcdn.com/bootstrap/3.0.3/css/bootstrap.min.css\" />";
                    l.Text += "\r\n<!--[if lt IE 9]>\r\n<script src=\"https://oss.maxcdn.com/libs/html5shiv/3.7.0/html5shiv.js\"></script>\r\n<script src=\"https://oss.maxcdn.com/libs/respond.js/1.3.0/respond.min.js\"></script>\r\n<![endif]-->\r\n";
                    HttpContext.Current.Items.Add("GalroVo_Bootstrap", "true");
                    c.Controls.Add(l);
                }
                if (HttpContext.Current.Items["ManagementCenterCSS"] == null)
                {
                    Literal l = new Literal();
                    l.Text = "<link  rel=\"stylesheet\" type=\"text/css\" href=\"" + base.ModulePath + "CSS/ManagementCenter.css\" />";
                    HttpContext.Current.Items.Add("ManagementCenterCSS", "true");
                    c.Controls.Add(l);
                }
            }
        }

        private void BindContainer()
        {
            if (InitTokenCollection != null && InitTokenCollection.Count > 0)
            {
                List<TokenItem> lstToken = InitTokenCollection.ToList();
                rpJqueryPanels.DataSource = lstToken;
                rpJqueryPanels.DataBind();
                //Bind Tab
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < lstToken.Count; i++)
                {
                    TokenItem t = lstToken[i];
                    // Placeholders: {0} is the title, {1} a URL reloading this page with that
                    // token, {2} the token for the li id, and {3} the active classes when the
                    // token equals the current one, ignoring case.
                    sb.AppendFormat("<li id=\"tab{2}\" class=\"ui-state-default ui-corner-top {3}\"><a href=\"{1}\">{0}</a></li>",
                        t.Title,
                        Globals.NavigateURL("ManagementCenter", new string[] { "mid=" + base.ModuleId.ToString(), "Token=" + t.Token }),
                        t.Token,
                        (Token.ToLower() == t.Token.ToLower() ? "ui-tabs-selected ui-state-active" : "")
                    )
                    .AppendLine();
                }
                LiJqueryTabs.Text = sb.ToString();
            }
        }

        protected void rpJqueryPanels_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                PlaceHolder phContainer = e.Item.FindControl("phContainer") as PlaceHolder;
                Literal LiContainer = e.Item.FindControl("LiContainer") as Literal;
                TokenItem itemData = e.Item.DataItem as TokenItem;
                if (phContainer != null && InitTokenCollection.Count > 0 && itemData != null)
                {
                    // Only the item whose token equals the current Token, ignoring case, gets its
                    // control loaded; every other panel is rendered hidden, and if Token matches
                    // no item every panel is hidden.
                    TokenItem tokenCurrent = InitTokenCollection[Token];
                    if (tokenCurrent != null && tokenCurrent.Token.ToLower() == Token.ToLower() && itemData.Token.ToLower() == Token.ToLower())
                    {
                        // The Src file is resolved under this control's directory; the child gets
                        // this module's configuration so its ModuleId and settings are this
                        // module's, its token as ID, and a resource file named after the Src file.
                        var path = ResolveClientUrl(string.Format("{0}/{1}", TemplateSourceDirectory, tokenCurrent.Src));
                        PortalModuleBase control = (PortalModuleBase)LoadControl(path);
                        control.ModuleConfiguration = ModuleConfiguration;
                        control.ID = tokenCurrent.Token;
                        control.LocalResourceFile = Localization.GetResourceFile(this, string.Format("{0}.resx", tokenCurrent.Src));
                        // Users without edit rights see a localized message in place of the child
                        // control.
                        if (IsEditable)
                        {
                            phContainer.Controls.Add(control);
                        }
                        else
                        {
                            Label lblMessage = new Label();
                            lblMessage.CssClass = "SubHead";
                            lblMessage.Text = Localization.GetString("lblPopedomMessage.Text", LocalResourceFile);
                            phContainer.Controls.Add(lblMessage);
                        }
                        // Panel ids run tabs-1, tabs-2 and so on from the zero-based item index
                        // plus one.
                        LiContainer.Text = string.Format("<div id=\"tabs-{0}\" class=\"ui-tabs-panel ui-widget-content ui-corner-bottom {1}\">", e.Item.ItemIndex + 1, "");
                    }
                    else
                    {
                        LiContainer.Text = string.Format("<div id=\"tabs-{0}\" class=\"ui-tabs-panel ui-widget-content ui-corner-bottom {1}\">", e.Item.ItemIndex + 1, "ui-tabs-hide");
                    }
                }
            }
        }

        protected void lbBack_Click(object sender, EventArgs e)
        {
            Response.Redirect(Globals.NavigateURL());
        }


        /// <summary>
        /// Rebuilds the list whenever it is empty; the field starts as an empty collection, so the
        /// first read fills it.
        /// </summary>
        public TokenCollection InitTokenCollection
        {
            get
            {
                if (_InitTokenCollection == null || !(_InitTokenCollection.Count >= 1))
                {
                    BindTokenCollection();
                }
                return _InitTokenCollection;
            }
        }
        TokenCollection _InitTokenCollection = new TokenCollection();
        /// <summary>
        /// The order of Add sets the tab and panel order: EditContent, OptionSettings, License,
        /// each with token, title and control file.
        /// </summary>
        private void BindTokenCollection()
        {
            _InitTokenCollection = new TokenCollection();
            TokenItem t = new TokenItem("EditContent", "Edit Content", "EditContent.ascx");
            _InitTokenCollection.Add(t);
            t = new TokenItem("OptionSettings", "Option Settings", "OptionSettings.ascx");
            _InitTokenCollection.Add(t);
            t = new TokenItem("License", "License", "License.ascx");
            _InitTokenCollection.Add(t);
        }

        SlideoutModuleController contr = new SlideoutModuleController();
    }
}
