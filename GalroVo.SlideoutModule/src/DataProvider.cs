/*
 * Holds one process-wide data provider for the slideout module, created through DotNetNuke's
 * Reflection helper from the configured "data" provider, and exposes the abstract add, update and
 * get calls that concrete providers implement.
 */
#region

using System.Data;


using DotNetNuke;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Framework;
using DotNetNuke.Services.Search;
#endregion


namespace GalroVo.SlideoutModule
{
    #region class DataProvider


    public abstract class DataProvider
    {
        #region private field
        private static DataProvider objProvider;
        #endregion

        #region method
        /// <summary>
        /// Runs once before the class is first used, so every Instance call returns the same
        /// object.
        /// </summary>
        static DataProvider()
        {
            objProvider = null;
            CreateProvider();
        }

        private static void CreateProvider()
        {
            objProvider = (DataProvider)Reflection.CreateObject("data", "GalroVo.SlideoutModule", "");
        }

        public static DataProvider Instance()
        {
            return objProvider;
        }

        public abstract void AddModule(int ModuleId, string Content, string Language);
        public abstract IDataReader UpdateModule(int ModuleId, string Content, string Language);
        public abstract IDataReader GetModule(int ModuleId, string Language);
        #endregion
    }
    #endregion
}
