/*
 * Chooses the SQL Server connection string the application uses. A connection string in the cached
 * default settings wins. Otherwise one of three named config entries is picked by DataBaseType.
 * The helper also reads or replaces the database name, which serves as the project's Guid.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using Core.Contract;
using Core.Contract.Interfaces.Spitfire;
using Core.Data.EntityFramework.Contexts;
using StructureMap;

namespace Core.Data.Helper
{
    public static class ConfigHelper
    {
        public static string ActiveConnectionString()
        {
            // Returns an empty string instead of null when no connection string has been set.
            return string.IsNullOrEmpty(MigrationsContextFactory.ActiveConnectionString) ? "" : MigrationsContextFactory.ActiveConnectionString;
        }

        #region Properties

        /// <summary>
        /// Shared static state. Set it before GetConnectionString needs its fallback, or the enum's
        /// default value will pick the entry.
        /// </summary>
        public static DataBaseType DataBaseType
        {
            get;
            set;
        }
        #endregion

        #region Methods

        public static string GetActiveProjectGuid()
        {
            // Returns the Database keyword of the chosen connection string, which is treated as
            // the active project's Guid.
            return new SqlConnectionStringBuilder(GetConnectionString())["Database"].ToString();
        }

        public static string GetConnectionString()
        {
            // Needs ISettingHelper to be registered with the StructureMap ObjectFactory.
            var defaultSettings = ObjectFactory.GetInstance<ISettingHelper>().DefaultSettingsCache;
            var connectionString = defaultSettings.DataBaseSettings.ConnectionString;
            return !string.IsNullOrEmpty(connectionString) ? connectionString : GetConnectionString(DataBaseType);
        }

        public static string GetConnectionString(DataBaseType sqlExpress)
        {
            // Any value other than SQLExpress or LocalDB falls through to the "SpitContext" entry.
            switch (sqlExpress)
            {
                case DataBaseType.SQLExpress:
                    return ConfigurationManager.ConnectionStrings["SpitContextSQLExpress"].ConnectionString;
                case DataBaseType.LocalDB:
                    return ConfigurationManager.ConnectionStrings["SpitContextLocalDB"].ConnectionString;
                default:
                    return ConfigurationManager.ConnectionStrings["SpitContext"].ConnectionString;
            }
        }

        public static string GetConnectionStringByGuid(Guid id)
        {
            // Keeps every other setting and swaps only the database. For example,
            // "Server=x;Database=a" with Guid g becomes the same string with Database=g.
            return new SqlConnectionStringBuilder(GetConnectionString())
            {
                ["Database"] = id.ToString()

            }.ConnectionString;
        }

        #endregion
    }
}
