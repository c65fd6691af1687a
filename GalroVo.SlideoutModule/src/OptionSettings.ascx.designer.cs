namespace GalroVo.SlideoutModule
{
    public partial class OptionSettings
    {
        protected global::System.Web.UI.UserControl lblPanelPosition;
        protected global::System.Web.UI.WebControls.RadioButtonList rblPanelPosition;
        protected global::System.Web.UI.UserControl lblPanelWidth;
        protected global::System.Web.UI.WebControls.TextBox txtPanelWidth;
        protected global::System.Web.UI.UserControl lblPanelHeight;
        protected global::System.Web.UI.WebControls.TextBox txtPanelHeight;
        protected global::System.Web.UI.UserControl lblTop;
        protected global::System.Web.UI.WebControls.TextBox txtTop;
        protected global::System.Web.UI.UserControl lblSlideoutSpeed;
        protected global::System.Web.UI.WebControls.TextBox txtSlideoutSpeed;
        protected global::System.Web.UI.UserControl lblExpandIcon;
        protected global::DotNetNuke.UI.UserControls.UrlControl ucExpandIcon;
        protected global::System.Web.UI.WebControls.Image imgExpandIcon;
        protected global::System.Web.UI.UserControl lblExpandedInDefault;
        protected global::System.Web.UI.WebControls.CheckBox cbExpandedInDefault;
        protected global::System.Web.UI.UserControl lblHiddenModuleInMobileDevice;
        protected global::System.Web.UI.WebControls.CheckBox cbHiddenModuleInMobileDevice;
        protected global::System.Web.UI.UserControl lblStyle;
        protected global::System.Web.UI.WebControls.TextBox txtStyle;
        protected global::System.Web.UI.WebControls.LinkButton lbSave;
        protected global::System.Web.UI.WebControls.Image Image4;
        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
