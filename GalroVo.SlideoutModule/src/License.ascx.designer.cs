namespace GalroVo.SlideoutModule
{
    public partial class License
    {
        protected global::System.Web.UI.WebControls.Label lblInvoiceNumber;
        protected global::System.Web.UI.WebControls.TextBox txtInvoiceNumber;
        protected global::System.Web.UI.WebControls.Button lbActive;
        protected global::System.Web.UI.WebControls.Label lblCurrentStatus;
        protected global::System.Web.UI.WebControls.Literal lblCurrentStatusShow;
    }
}
