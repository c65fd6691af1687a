// Stand-in for DotNetNuke: the module, portal, tab and host entities that the module calls.
// The portal, its tabs and module instances come from ~/Portal.xml; each module's definition
// (friendly name, version, folder, controls, business controller) from its manifest
// ~/DesktopModules/<folder>/*.dnn, as DotNetNuke takes them on install. Module settings are kept in
// the ModuleSettings table of the site's database (stubs/site/ModuleSettings.sql).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Xml;
using DotNetNuke.Common;
using DotNetNuke.Entities.Portals;
using MySqlConnector;

namespace DotNetNuke.Entities.Modules
{
    public class ModuleInfo
    {
        public int ModuleID { get; set; }
        public int TabID { get; set; }
        public string ModuleTitle { get; set; }
        public bool DisplayTitle { get; set; }
        public string FriendlyName { get; set; }
        public string Version { get; set; }
        public string ModuleName { get; set; }
        public string FolderName { get; set; }
        public string ControlSrc { get; set; }
        public string BusinessControllerClass { get; set; }
        /// <summary>Control key to control source, from the manifest's moduleControls.</summary>
        public Dictionary<string, string> ModuleControls { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }

    public class ModuleController
    {
        public ModuleInfo GetModule(int moduleId, int tabId)
        {
            return PortalSettings.Current.Modules.Find(m => m.ModuleID == moduleId && m.TabID == tabId);
        }

        public ArrayList GetPortalTabModules(int portalId, int tabId)
        {
            // portalId is ignored, and the tab's modules come back in Portal.xml order.
            return new ArrayList(PortalSettings.Current.Modules.FindAll(m => m.TabID == tabId));
        }

        private static MySqlConnection OpenSiteDatabase()
        {
            MySqlConnection connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["SiteSqlServer"].ConnectionString);
            connection.Open();
            return connection;
        }

        public void UpdateModuleSetting(int moduleId, string settingName, string settingValue)
        {
            using (MySqlConnection connection = OpenSiteDatabase())
            {
                MySqlCommand command = new MySqlCommand("INSERT INTO ModuleSettings (ModuleID, SettingName, SettingValue) VALUES (@moduleId, @name, @value) ON DUPLICATE KEY UPDATE SettingValue = @value", connection);
                command.Parameters.AddWithValue("@moduleId", moduleId);
                command.Parameters.AddWithValue("@name", settingName);
                command.Parameters.AddWithValue("@value", settingValue);
                command.ExecuteNonQuery();
            }
        }

        public Hashtable GetModuleSettings(int moduleId)
        {
            Hashtable settings = new Hashtable();
            using (MySqlConnection connection = OpenSiteDatabase())
            {
                MySqlCommand command = new MySqlCommand("SELECT SettingName, SettingValue FROM ModuleSettings WHERE ModuleID = @moduleId", connection);
                command.Parameters.AddWithValue("@moduleId", moduleId);
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read()) settings[reader.GetString(0)] = reader.IsDBNull(1) ? null : reader.GetString(1);
                }
            }
            return settings;
        }
    }

    public class PortalModuleBase : UserControl
    {
        private string localResourceFile;
        private int nextActionId;
        private Hashtable settings;

        public ModuleInfo ModuleConfiguration { get; set; }
        public int ModuleId { get { return ModuleConfiguration.ModuleID; } }
        public int TabId { get { return ModuleConfiguration.TabID; } }
        public int PortalId { get { return 0; } }
        public PortalSettings PortalSettings { get { return PortalSettings.Current; } }
        /// <summary>The module's settings, read once for the control, as DotNetNuke loads them with the module.</summary>
        public Hashtable Settings { get { return settings ?? (settings = new ModuleController().GetModuleSettings(ModuleId)); } }
        /// <summary>There is no sign-in: every visitor is the site's administrator.</summary>
        public bool IsEditable { get { return true; } }
        public string ModulePath { get { return TemplateSourceDirectory + "/"; } }

        public string LocalResourceFile
        {
            get { return localResourceFile ?? TemplateSourceDirectory + "/App_LocalResources/" + Path.GetFileName(AppRelativeVirtualPath); }
            set { localResourceFile = value; }
        }

        public string EditUrl(string controlKey)
        {
            return Globals.NavigateURL(TabId, controlKey, "mid=" + ModuleId);
        }

        public int GetNextActionID()
        {
            return ++nextActionId;
        }

        /// <summary>DotNetNuke clears the module's output cache here; the stand-in caches no output.</summary>
        public void SynchronizeModule()
        {
        }
    }

    public interface IActionable
    {
        Actions.ModuleActionCollection ModuleActions { get; }
    }

    public interface IPortable
    {
        string ExportModule(int ModuleID);
        void ImportModule(int ModuleID, string Content, string Version, int UserID);
    }
}

namespace DotNetNuke.Entities.Modules.Actions
{
    public class ModuleAction
    {
        public string Title { get; set; }
        public string Url { get; set; }
    }

    public class ModuleActionCollection : List<ModuleAction>
    {
        /// <summary>
        /// Only the title and URL are kept. DotNetNuke also stores the ID, command, icon, security
        /// level, visibility and new-window flag and uses them when it renders the action menu,
        /// while here every action shows as a plain link.
        /// </summary>
        public ModuleAction Add(int id, string title, string cmdName, string cmdArg, string icon, string url, bool useActionEvent, DotNetNuke.Security.SecurityAccessLevel secure, bool visible, bool newWindow)
        {
            ModuleAction action = new ModuleAction { Title = title, Url = url };
            Add(action);
            return action;
        }
    }
}

namespace DotNetNuke.Entities.Tabs
{
    public class TabInfo
    {
        public int TabID { get; set; }
        public string TabName { get; set; }
    }
}

namespace DotNetNuke.Entities.Host
{
    public class HostSettings
    {
        public static string GetHostSetting(string key)
        {
            // Reads web.config appSettings, where DotNetNuke reads the host settings kept in its
            // database; a missing key gives null.
            return ConfigurationManager.AppSettings[key];
        }
    }
}

namespace DotNetNuke.Entities.Portals
{
    using DotNetNuke.Entities.Modules;
    using DotNetNuke.Entities.Tabs;

    public class PortalSettings
    {
        /// <summary>
        /// Set once and kept for the life of the application, so edits to Portal.xml or the
        /// manifests show only after a restart; DotNetNuke builds portal settings for each request.
        /// </summary>
        private static PortalSettings current;

        public Guid GUID { get; private set; }
        public string HomeDirectory { get; private set; }
        public string DefaultLanguage { get; private set; }
        /// <summary>The portal's enabled languages.</summary>
        internal List<string> Languages { get; } = new List<string>();
        public string Version { get; private set; }
        public ArrayList DesktopTabs { get; } = new ArrayList();
        internal List<ModuleInfo> Modules { get; } = new List<ModuleInfo>();

        public static PortalSettings Current
        {
            get { return current ?? (current = Load(HttpContext.Current.Server.MapPath("~/"))); }
        }

        private static PortalSettings Load(string root)
        {
            XmlDocument portal = new XmlDocument();
            portal.Load(Path.Combine(root, "Portal.xml"));
            XmlElement p = portal.DocumentElement;
            PortalSettings s = new PortalSettings
            {
                GUID = new Guid(p.GetAttribute("guid")),
                HomeDirectory = p.GetAttribute("homeDirectory"),
                DefaultLanguage = p.GetAttribute("defaultLanguage"),
                Version = p.GetAttribute("version")
            };
            foreach (XmlElement language in p.SelectNodes("language")) s.Languages.Add(language.GetAttribute("code"));
            foreach (XmlElement tab in p.SelectNodes("tab"))
            {
                int tabId = int.Parse(tab.GetAttribute("id"));
                s.DesktopTabs.Add(new TabInfo { TabID = tabId, TabName = tab.GetAttribute("name") });
                foreach (XmlElement m in tab.SelectNodes("module"))
                {
                    ModuleInfo info = new ModuleInfo { ModuleID = int.Parse(m.GetAttribute("id")), TabID = tabId, ModuleTitle = m.GetAttribute("title"), DisplayTitle = m.GetAttribute("displayTitle") == "true" };
                    ReadDefinition(root, m.GetAttribute("moduleName"), info);
                    s.Modules.Add(info);
                }
            }
            return s;
        }

        /// <summary>Fills the module's definition from the manifest that names its moduleName.</summary>
        private static void ReadDefinition(string root, string moduleName, ModuleInfo info)
        {
            foreach (string file in Directory.GetFiles(Path.Combine(root, "DesktopModules"), "*.dnn", SearchOption.AllDirectories))
            {
                XmlDocument manifest = new XmlDocument();
                manifest.Load(file);
                foreach (XmlElement package in manifest.SelectNodes("//package"))
                {
                    XmlNode desktopModule = package.SelectSingleNode(".//desktopModule[moduleName='" + moduleName + "']");
                    if (desktopModule == null) continue;
                    info.ModuleName = moduleName;
                    info.FriendlyName = package.SelectSingleNode("friendlyName").InnerText;
                    info.Version = package.GetAttribute("version");
                    info.FolderName = desktopModule.SelectSingleNode("foldername").InnerText;
                    info.BusinessControllerClass = desktopModule.SelectSingleNode("businessControllerClass").InnerText;
                    foreach (XmlNode control in desktopModule.SelectNodes(".//moduleControl"))
                    {
                        info.ModuleControls[control.SelectSingleNode("controlKey").InnerText] = control.SelectSingleNode("controlSrc").InnerText;
                    }
                    info.ControlSrc = info.ModuleControls[""];
                    return;
                }
            }
        }
    }
}
