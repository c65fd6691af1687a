// Stand-in for DotNetNuke: provider configuration (web.config section dotnetnuke/<type>) and
// Reflection.CreateObject, which creates a provider from it.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.Xml;
using DotNetNuke.Framework.Providers;

namespace DotNetNuke.Framework
{
    public class Reflection
    {
        /// <summary>Creates ObjectNamespace + "." + the default provider's name, searched in the loaded assemblies.</summary>
        public static object CreateObject(string ObjectProviderType, string ObjectNamespace, string ObjectAssemblyName)
        {
            string typeName = ObjectNamespace + "." + ProviderConfiguration.GetProviderConfiguration(ObjectProviderType).DefaultProvider;
            // ObjectAssemblyName is ignored and only assemblies already loaded are searched,
            // giving null when none has the type; DotNetNuke loads the type from that assembly
            // name joined with the provider name.
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName);
                if (type != null) return Activator.CreateInstance(type);
            }
            return null;
        }
    }
}

namespace DotNetNuke.Framework.Providers
{
    public class Provider
    {
        public string Name { get; set; }
        public NameValueCollection Attributes { get; } = new NameValueCollection();
    }

    public class ProviderConfiguration
    {
        public string DefaultProvider { get; set; }
        public Hashtable Providers { get; } = new Hashtable();

        public static ProviderConfiguration GetProviderConfiguration(string strProvider)
        {
            return (ProviderConfiguration)ConfigurationManager.GetSection("dotnetnuke/" + strProvider);
        }
    }

    /// <summary>Reads &lt;data defaultProvider="..."&gt;&lt;providers&gt;&lt;add name="..." .../&gt;.</summary>
    public class ProviderConfigurationHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            ProviderConfiguration config = new ProviderConfiguration { DefaultProvider = section.Attributes["defaultProvider"].Value };
            foreach (XmlNode add in section.SelectNodes("providers/add"))
            {
                Provider provider = new Provider { Name = add.Attributes["name"].Value };
                foreach (XmlAttribute attribute in add.Attributes) provider.Attributes.Add(attribute.Name, attribute.Value);
                config.Providers[provider.Name] = provider;
            }
            return config;
        }
    }
}
