// Stand-in for DotNetNuke: the user controls that modules register from ~/controls/ (their markup
// is in the host site's controls/ folder), the security level enum, and one empty class in each
// namespace that the module only imports.
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Services.Localization;

namespace DotNetNuke.UI.UserControls
{
    /// <summary>
    /// Text gives the editor's HTML encoded and its setter decodes, as DotNetNuke's editor does.
    /// </summary>
    public class TextEditor : UserControl
    {
        protected TextBox txtDesktopHTML;

        public string Text
        {
            get { return HttpUtility.HtmlEncode(txtDesktopHTML.Text); }
            set { txtDesktopHTML.Text = HttpUtility.HtmlDecode(value); }
        }
    }

    public class UrlControl : UserControl
    {
        protected TextBox txtUrl;

        public string Url
        {
            get { return txtUrl.Text; }
            set { txtUrl.Text = value; }
        }
    }

    /// <summary>Shows ResourceKey's text from the nearest module's LocalResourceFile.</summary>
    public class LabelControl : UserControl
    {
        protected Label lblLabel;

        public string ResourceKey { get; set; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            Control module = Parent;
            while (module != null && !(module is PortalModuleBase)) module = module.Parent;
            if (module != null) lblLabel.Text = Localization.GetString(ResourceKey, ((PortalModuleBase)module).LocalResourceFile);
        }
    }
}

namespace DotNetNuke.Security
{
    public enum SecurityAccessLevel
    {
        Edit = 1
    }
}

namespace DotNetNuke.Security.Roles { public class RoleController { } }
namespace DotNetNuke.Security.Permissions { public class ModulePermissionController { } }
namespace DotNetNuke.Entities.Users { public class UserController { } }
namespace DotNetNuke.Entities.Modules.Definitions { public class ModuleDefinitionController { } }
namespace DotNetNuke.Services.FileSystem { public class FolderController { } }
namespace DotNetNuke.UI.Utilities { public class ClientAPI { } }
