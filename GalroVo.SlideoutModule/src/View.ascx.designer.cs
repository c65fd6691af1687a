namespace GalroVo.SlideoutModule
{
    public partial class View
    {
        protected global::System.Web.UI.WebControls.Panel plLicense;
        protected global::System.Web.UI.WebControls.PlaceHolder phContent;
        protected global::System.Web.UI.WebControls.Image imgExpandIcon;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.Literal litLicense;
        protected global::System.Web.UI.WebControls.Panel plHiddenInMobile;
    }
}
