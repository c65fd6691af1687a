/*
 * SQL Server data provider for the slide-out module's content rows. The constructor reads DNN's
 * "data" provider configuration once to get the connection string, object qualifier and database
 * owner. Every call then builds a stored procedure name from those and runs it through SqlHelper,
 * passing values by position. Add returns nothing, while Update and Get return an open IDataReader
 * that the caller must read and close.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Microsoft.ApplicationBlocks.Data;
using DotNetNuke;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Framework.Providers;

namespace GalroVo.SlideoutModule
{
    public class SqlDataProvider : DataProvider
    {
        #region Constructors
        /// <summary>
        /// _providerConfiguration is a field initializer, so it is already loaded when this body
        /// runs.
        /// </summary>
        public SqlDataProvider()
        {
            // Read the configuration specific information for this provider
            Provider objProvider = ((Provider)(_providerConfiguration.Providers[_providerConfiguration.DefaultProvider]));

            // Read the attributes for this provider
            //Get Connection string from web.config
            _connectionString = Config.GetConnectionString();

            // The web.config connection string wins; the provider's connectionString attribute is
            // used only when that is empty.
            if (_connectionString.Length == 0)
            {
                _connectionString = objProvider.Attributes["connectionString"];
            }

            _providerPath = objProvider.Attributes["providerPath"];
            _objectQualifier = objProvider.Attributes["objectQualifier"];

            // Non-empty qualifiers get a trailing "_" so "dnn" and "dnn_" both give
            // "dnn_GalroVo_SlideoutModule_...". The single & evaluates both sides, so a missing
            // attribute (null) throws here.
            if (_objectQualifier != "" & _objectQualifier.EndsWith("_") == false)
            {
                _objectQualifier += "_";
            }

            _databaseOwner = objProvider.Attributes["databaseOwner"];

            // Same rule for the owner: "dbo" becomes "dbo.", and an empty owner stays empty so the
            // name starts with the qualifier.
            if (_databaseOwner != "" & _databaseOwner.EndsWith(".") == false)
            {
                _databaseOwner += ".";
            }
        }

        #endregion

        #region Private Members
        private const string ProviderType = "data";
        private const string ModuleQualifier = "GalroVo_SlideoutModule_";
        private ProviderConfiguration _providerConfiguration = ProviderConfiguration.GetProviderConfiguration(ProviderType);
        private string _connectionString;
        private string _providerPath;
        private string _objectQualifier;
        private string _databaseOwner;

        #endregion

        #region Properties
        public string ConnectionString
        {
            get
            {
                return _connectionString;
            }
        }

        public string ProviderPath
        {
            get
            {
                return _providerPath;
            }
        }

        public string ObjectQualifier
        {
            get
            {
                return _objectQualifier;
            }
        }

        public string DatabaseOwner
        {
            get
            {
                return _databaseOwner;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Example: owner "dbo.", qualifier "dnn_", name "GetModule" gives
        /// "dbo.dnn_GalroVo_SlideoutModule_GetModule".
        /// </summary>
        private string GetFullyQualifiedName(string name)
        {
            return DatabaseOwner + ObjectQualifier + ModuleQualifier + name;
        }

        /// <summary>
        /// Returns DBNull.Value when Field holds DNN's Null sentinel for its type, and otherwise
        /// returns Field unchanged.
        /// </summary>
        private object GetNull(object Field)
        {
            return DotNetNuke.Common.Utilities.Null.GetNull(Field, System.DBNull.Value);
        }
        #endregion

        #region Optional Methods
        public override void AddModule(int ModuleId, string Content, string Language)
        {
            // SqlHelper derives the procedure's parameters and assigns these values in order, so
            // the argument order must match the procedure: module id, content, language.
            SqlHelper.ExecuteNonQuery(ConnectionString, GetFullyQualifiedName("AddModule"), ModuleId, Content, Language);
        }

        public override IDataReader UpdateModule(int ModuleId, string Content, string Language)
        {
            // The returned reader is still open on its connection; the caller owns it, and closing
            // it also releases the connection.
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("UpdateModule"), ModuleId, Content, Language);
        }

        public override IDataReader GetModule(int ModuleId, string Language)
        {
            // The lookup key is module id plus language, matching how EditContent keeps one
            // content row per culture.
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetModule"), ModuleId, Language);
        }

        #endregion
    }
}
