namespace GalroVo.SlideoutModule
{
    public partial class ManagementCenter
    {
        protected global::System.Web.UI.WebControls.PlaceHolder phScript;
        protected global::System.Web.UI.WebControls.Literal litModuleTitle;
        protected global::System.Web.UI.WebControls.Literal litModuleVersion;
        protected global::System.Web.UI.WebControls.LinkButton lbBack;
        protected global::System.Web.UI.WebControls.Label lblBack;
        protected global::System.Web.UI.WebControls.HyperLink hyUpdate;
        protected global::System.Web.UI.WebControls.Label lblVersion;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.Literal LiJqueryTabs;
        protected global::System.Web.UI.WebControls.Repeater rpJqueryPanels;
    }
}
