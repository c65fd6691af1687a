// Stand-in for DotNetNuke: localization (.resx read as XML), module load exceptions and the
// site search contracts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Portals;

namespace DotNetNuke.Services.Localization
{
    public class Localization
    {
        /// <summary>The request's UI culture (e.g. "de-DE") when the portal has it enabled, else the portal's default language.</summary>
        public string CurrentCulture
        {
            get
            {
                string culture = Thread.CurrentThread.CurrentUICulture.Name;
                return PortalSettings.Current.Languages.Contains(culture) ? culture : PortalSettings.Current.DefaultLanguage;
            }
        }

        /// <summary>The value of key in the resource file; a key without '.' gets ".Text"; null when absent.</summary>
        public static string GetString(string key, string resourceFile)
        {
            if (!key.Contains(".")) key += ".Text";
            if (!resourceFile.EndsWith(".resx")) resourceFile += ".resx";
            string path = HttpContext.Current.Server.MapPath(resourceFile);
            if (!File.Exists(path)) return null;
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlNode value = doc.SelectSingleNode("/root/data[@name='" + key + "']/value");
            return value == null ? null : value.InnerText;
        }

        public static string GetResourceFile(Control control, string fileName)
        {
            return control.TemplateSourceDirectory + "/App_LocalResources/" + fileName;
        }
    }
}

namespace DotNetNuke.Services.Exceptions
{
    public class Exceptions
    {
        /// <summary>
        /// Shows the error just before the module's control. It is inserted when the page has
        /// finished PreRender, so controls with &lt;%= %&gt; blocks and read-only phases are no
        /// obstacle. A redirect's ThreadAbortException is not an error.
        /// </summary>
        public static void ProcessModuleLoadException(Control ctrl, Exception exc)
        {
            if (exc is ThreadAbortException) return;
            Label message = new Label { CssClass = "NormalRed", Text = "Error in " + HttpUtility.HtmlEncode(ctrl.AppRelativeTemplateSourceDirectory + ctrl.ID) + ": " + HttpUtility.HtmlEncode(exc.Message) };
            Page page = ctrl.Page ?? (Page)HttpContext.Current.Handler;
            page.PreRenderComplete += delegate
            {
                Control parent = ctrl.Parent ?? page.Form;
                parent.Controls.AddAt(Math.Max(parent.Controls.IndexOf(ctrl), 0), message);
            };
        }
    }
}

namespace DotNetNuke.Services.Search
{
    public interface ISearchable
    {
        SearchItemInfoCollection GetSearchItems(ModuleInfo ModInfo);
    }

    public class SearchItemInfo
    {
        public SearchItemInfo(string Title, string Description, int Author, DateTime PubDate, int ModuleID, string SearchKey, string Content)
        {
            this.Title = Title;
            this.Description = Description;
            this.Content = Content;
        }

        public string Title { get; set; }
        public string Description { get; set; }
        public string Content { get; set; }
    }

    public class SearchItemInfoCollection : List<SearchItemInfo>
    {
    }
}
