/*
 * Connects the slideout module's content records to DotNetNuke, adding, reading and updating one
 * content string per module and language through the shared data provider. Search, export and
 * import all work on the "en-US" record, and import writes through AddModule, so export followed
 * by import round-trips the escaped content. It also resolves image paths and adds the module
 * stylesheet to a page at most once per request.
 */
#region

using System;
using System.Xml;


using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Framework;
using DotNetNuke.Services.Search;
using DotNetNuke.Entities.Modules;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;

#endregion

namespace GalroVo.SlideoutModule
{
    public class SlideoutModuleController : ISearchable,IPortable
    {
        #region method

        /// <summary>
        /// Add module
        /// </summary>
        /// <param name="info"></param>
        public void AddModule(SlideoutModuleInfo info)
        {
            DataProvider.Instance().AddModule(info.ModuleId, info.Content, info.Language);
        }

        /// <summary>
        ///
        /// </summary>
        /// <param name="ModuleId"></param>
        /// <returns></returns>
        public SlideoutModuleInfo GetModule(int ModuleId, string Language)
        {
            // Maps the provider's reader onto a new info object with DotNetNuke's CBO helper;
            // callers here check the result for null before use.
            return  CBO.FillObject<SlideoutModuleInfo>(DataProvider.Instance().GetModule(ModuleId, Language)); 
        }

        public void UpdateModule(SlideoutModuleInfo info)
        {
            DataProvider.Instance().UpdateModule(info.ModuleId, info.Content, info.Language);
        }


        public string GetImageUrl(string UrlControlStr, int PortalId, string HomeDirectory)
        {
            if (UrlControlStr.Contains("http://") || UrlControlStr.Contains("https://"))
            {
                return UrlControlStr;
            }
            else if (UrlControlStr.Trim() == "")
            {
                return "#";
            }
            else
            {
                return HomeDirectory + UrlControlStr;
            }

        }

        #region Load Module CSS

        public void LoadGalroVoCSS(System.Web.UI.Page page, string ModulePath)
        {
            Control CSS = page.FindControl("CSS");
            if (CSS != null)
            {
                // The request-scoped flag makes the link go in once per request even when several
                // module instances call this.
                if (System.Web.HttpContext.Current.Items["galrovo_control"] == null)
                {
                    Literal lt1 = new Literal();
                    lt1.Text = "<link  rel=\"stylesheet\" type=\"text/css\" href=\"" + ModulePath + "CSS/galrovo_control.css\" />\r\n";
                    System.Web.HttpContext.Current.Items.Add("galrovo_control", "true");
                    CSS.Controls.Add(lt1);
                }
            }

        }

        #endregion

        public SearchItemInfoCollection GetSearchItems(ModuleInfo ModInfo)
        {
            SearchItemInfoCollection SearchItemCollection = new SearchItemInfoCollection();

            // Any failure while reading is swallowed and leaves an empty collection, so indexing
            // does not stop on one module.
            try
            {
                SlideoutModuleInfo info = GetModule(ModInfo.ModuleID, "en-US");
                if (info != null)
                {
                    SearchItemInfo SearchItem = new SearchItemInfo(ModInfo.ModuleTitle, info.Content, -1, System.DateTime.Now, ModInfo.ModuleID, "", info.Content);
                    SearchItemCollection.Add(SearchItem);
                }
            }
            catch
            {

            }

            return SearchItemCollection;
        }

        public string ExportModule(int ModuleID)
        {
            string strXML = "";

            SlideoutModuleInfo info = GetModule(ModuleID, "en-US");
            if (info != null)
            {
                // Escaping keeps markup in the content from breaking the XML; ImportModule reads
                // InnerText, which turns it back.
                strXML = strXML + "<Content>" + System.Security.SecurityElement.Escape(info.Content) + "</Content>";
            }

            return strXML;
        }

        public void ImportModule(int ModuleID, string Content, string Version, int UserId)
        {
            XmlNode xmlContent = Globals.GetContent(Content, "Content");
            SlideoutModuleInfo info = new SlideoutModuleInfo();
            info.ModuleId = ModuleID;
            info.Content = xmlContent.InnerText;
            info.Language = "en-US";
            this.AddModule(info);

        }
        #endregion

    }
}
