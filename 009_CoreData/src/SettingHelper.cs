namespace Core.Data
{
    using System;
    using System.IO;
    using System.Linq;

    using Core.Contract;
    using Core.Contract.Exceptions;
    using Core.Contract.Extensions;
    using Core.Contract.Interfaces;
    using Core.Contract.Interfaces.Spitfire;
    using Core.Data.Helper;
    using Core.Common;
    using Core.Common.Enumerations;
    using PointMap;
    using StructureMap;

    using Privora.TRACC.Services.RequirementsChecker;

    using TypeExtensions = Core.Contract.Extensions.TypeExtensions;

    /// <summary>
    /// A class that loads and caches default settings.
    /// </summary>
    public class SettingHelper : ISettingHelper
    {
        /// <summary>
        /// Shared by all instances; null means the next read loads from the file.
        /// </summary>
        private static DefaultSettings s_defaultSettingsCache;

        DefaultSettings ISettingHelper.DefaultSettingsCache => s_defaultSettingsCache ?? (s_defaultSettingsCache = Load());

        /// <summary>Loads the default settings file from the 'AppData' folder.</summary>
        /// <returns>The default settings.</returns>
        private static DefaultSettings Load()
        {
            // load local config file
            if (!File.Exists(GeneralConfiguration.GetFullApplicationDataFilePath(
                Core.Contract.Properties.Settings.Default.SettingsFilename)))
            {
                // file does not exist, so initially create the settings file in the 'AppData' folder 
                new SettingHelper().Save(new DefaultSettings(true));
            }

            // load the settings initially from the 'AppData' folder on app startup
            var newDefaultSettings = new DefaultSettings();

            // A failed import and a null result both end in the same catch, which rewrites the
            // file with defaults and loads again.
            try
            {
                newDefaultSettings = PointMap.Extensions.ImportFromXML(newDefaultSettings,
                    GeneralConfiguration.GetFullApplicationDataFilePath(Core.Contract.Properties.Settings.Default.SettingsFilename),
                    typeof(DefaultSettings)) as DefaultSettings;

                // The as cast yields null when the import returns nothing or a different type.
                if (newDefaultSettings == null)
                {
                    throw new InvalidOperationException("settings is not provided.");
                }

                newDefaultSettings.ApplyDefaultValues();
            }
            catch (InvalidOperationException)
            {
                // there was an error deserializing the settings, so recreate the default settings file
                new SettingHelper().Save(new DefaultSettings(true));
                return Load();
            }
            
            return newDefaultSettings;
        }

        private static void SetBulkCopyChunkSizeToValidValue()
        {
            // Raises any chunk size below 1000 to 1000 and persists it, e.g. 500 becomes 1000;
            // 1000 or more is left as is.
            s_defaultSettingsCache = s_defaultSettingsCache ?? Load();
            if (s_defaultSettingsCache.DataBaseSettings.BulkCopyChunkSize < 1000)
            {
                s_defaultSettingsCache.DataBaseSettings.BulkCopyChunkSize = 1000;
                // Save clears the static cache, so the property read in SetDatabaseOption reloads
                // from disk.
                new SettingHelper().Save(s_defaultSettingsCache);
            }
        }

        /// <summary>Saves the default settings to the <see cref="DefaultSettings" /> file in 'AppData' folder.</summary>
        /// <param name="settings">The default settings to save.</param>
        public void Save(DefaultSettings settings)
        {
            PointMap.Extensions.SaveAsXML(settings, typeof(DefaultSettings),
                GeneralConfiguration.GetFullApplicationDataFilePath(Core.Contract.Properties.Settings.Default.SettingsFilename));

            // Keeps ConfigHelper's database type in step with what was written.
            ConfigHelper.DataBaseType = settings.DataBaseSettings.DataBaseType;
            // Clearing the cache makes the next DefaultSettingsCache read reload from the file
            // just written, not reuse the object passed in.
            s_defaultSettingsCache = null;
        }
        
        public void SetDatabaseOption(bool hasProjects)
        {
            // Better safe than sorry
            SetBulkCopyChunkSizeToValidValue();

            var settings = ((ISettingHelper)this).DefaultSettingsCache;
            
            var connectionString = settings.DataBaseSettings.ConnectionString;
            // An existing connection string means no provider is chosen and nothing is saved.
            if (!string.IsNullOrEmpty(connectionString))
            {
                // user has explicitly configured something so leave it be.
                return;
            }
            var sqlServerLocalDbCheckerService = new SqlServerLocalDbCheckerService();
            var sqlServerCheckerService = new SqlServerCheckerService();

            // With existing projects SQL Express is always chosen here; otherwise LocalDB is used when
            // its check passes.
            if (hasProjects)
            {
                connectionString = ConfigHelper.GetConnectionString(DataBaseType.SQLExpress);
                settings.DataBaseSettings.DataBaseType = DataBaseType.SQLExpress;
            }
            else
            {
                connectionString = ConfigHelper.GetConnectionString(sqlServerLocalDbCheckerService.Check() 
                    ? DataBaseType.LocalDB 
                    : DataBaseType.SQLExpress);

                settings.DataBaseSettings.DataBaseType = sqlServerLocalDbCheckerService.Check()
                    ? DataBaseType.LocalDB
                    : DataBaseType.SQLExpress;
            }

            settings.DataBaseSettings.ConnectionString = connectionString;

            // The service is queried only when SQL Express was chosen; otherwise the && skips the call.
            var sqlExpressRunning = settings.DataBaseSettings.DataBaseType == DataBaseType.SQLExpress
                                     && sqlServerCheckerService.IsServiceRunning(
                                         settings.DataBaseSettings.InstanceName,
                                         settings.DataBaseSettings.Username,
                                         settings.DataBaseSettings.Password);

            // When SQL Express was picked but no SQL Server service answers and LocalDB is available,
            // the type moves to LocalDB.
            if (settings.DataBaseSettings.DataBaseType == DataBaseType.SQLExpress //
                && !sqlExpressRunning && sqlServerLocalDbCheckerService.Check())
            {
                // The user has did not start the service but the database might still be there.
                if (settings.DataBaseSettings.DataBaseType == DataBaseType.SQLExpress)
                {
                    settings.DataBaseSettings.DataBaseType = DataBaseType.LocalDB;
                }
                else
                {
                    throw new CoreGenericException("No database provider found.", 
                        Edition.Alpha, null, false);
                }
            }

            Save(settings);
            // Save cleared the cache, so this reads the type back from the reloaded file.
            ConfigHelper.DataBaseType = ((ISettingHelper)this).DefaultSettingsCache.DataBaseSettings.DataBaseType;
        }
    }
}
