// Stand-in for DotNetNuke: Globals (URLs, tabs, content) and the data utilities CBO, Null, Config.
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Reflection;
using System.Web;
using System.Xml;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Tabs;
using DotNetNuke.Framework.Providers;

namespace DotNetNuke.Common
{
    public class Globals
    {
        /// <summary>"" when the site runs at the root.</summary>
        public static string ApplicationPath
        {
            get { return HttpContext.Current.Request.ApplicationPath.TrimEnd('/'); }
        }

        /// <summary>The tab of the request's tabid, or the portal's first tab.</summary>
        public static int CurrentTabId
        {
            get
            {
                int tabId;
                return int.TryParse(HttpContext.Current.Request.QueryString["tabid"], out tabId) ? tabId : ((TabInfo)PortalSettings.Current.DesktopTabs[0]).TabID;
            }
        }

        public static string NavigateURL()
        {
            return NavigateURL(CurrentTabId, "");
        }

        public static string NavigateURL(string controlKey, params string[] additionalParameters)
        {
            return NavigateURL(CurrentTabId, controlKey, additionalParameters);
        }

        /// <summary>"/Default.aspx?tabid=T&amp;ctl=K&amp;p1&amp;p2".</summary>
        public static string NavigateURL(int tabID, string controlKey, params string[] additionalParameters)
        {
            string url = ApplicationPath + "/Default.aspx?tabid=" + tabID;
            if (!string.IsNullOrEmpty(controlKey)) url += "&ctl=" + controlKey;
            foreach (string parameter in additionalParameters) url += "&" + parameter;
            return url;
        }

        public static ArrayList GetPortalTabs(ArrayList objDesktopTabs, bool blnIncludeActiveTab, bool blnIncludeNone, bool blnIncludeHidden, bool blnIncludeDeleted)
        {
            return objDesktopTabs;
        }

        /// <summary>The node of that name in the XML content.</summary>
        public static XmlNode GetContent(string content, string contentType)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(content);
            return doc.SelectSingleNode(contentType);
        }
    }
}

namespace DotNetNuke.Common.Utilities
{
    public class CBO
    {
        /// <summary>The first row into a new T, column to property by name; null when there is no row.</summary>
        public static T FillObject<T>(IDataReader dr) where T : class, new()
        {
            try
            {
                if (!dr.Read()) return null;
                T obj = new T();
                for (int i = 0; i < dr.FieldCount; i++)
                {
                    PropertyInfo property = typeof(T).GetProperty(dr.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (property != null && !dr.IsDBNull(i))
                    {
                        property.SetValue(obj, Convert.ChangeType(dr.GetValue(i), property.PropertyType), null);
                    }
                }
                return obj;
            }
            finally
            {
                dr.Close();
            }
        }
    }

    public class Null
    {
        /// <summary>The framework's null values (null, -1, "", DateTime.MinValue) become objDBNull.</summary>
        public static object GetNull(object objField, object objDBNull)
        {
            if (objField == null || objField.Equals(-1) || objField.Equals("") || objField.Equals(DateTime.MinValue))
            {
                return objDBNull;
            }
            return objField;
        }
    }

    public class Config
    {
        /// <summary>The connection string named by the data provider's connectionStringName; "" without one.</summary>
        public static string GetConnectionString()
        {
            ProviderConfiguration config = ProviderConfiguration.GetProviderConfiguration("data");
            Provider provider = (Provider)config.Providers[config.DefaultProvider];
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings[provider.Attributes["connectionStringName"]];
            return setting == null ? "" : setting.ConnectionString;
        }
    }
}
