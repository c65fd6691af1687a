namespace GalroVo.SlideoutModule
{
    public partial class EditContent
    {
        protected global::System.Web.UI.UserControl lblDisplayType;
        protected global::System.Web.UI.WebControls.RadioButtonList rblDisplayType;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trHtml;
        protected global::System.Web.UI.UserControl lblContent;
        protected global::DotNetNuke.UI.UserControls.TextEditor rtxtContent;
        protected global::System.Web.UI.WebControls.Panel plModule;
        protected global::System.Web.UI.UserControl lblTabName;
        protected global::System.Web.UI.WebControls.DropDownList drpTabName;
        protected global::System.Web.UI.UserControl lblModuleName;
        protected global::System.Web.UI.WebControls.DropDownList drpModuleName;
        protected global::System.Web.UI.WebControls.LinkButton lbSave;
        protected global::System.Web.UI.WebControls.Image Image4;
        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
