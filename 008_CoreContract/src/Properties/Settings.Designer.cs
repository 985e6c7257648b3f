// Application settings of Core.Contract, in the form the settings designer generates from
// Settings.settings: each value is the default written there (no app.config section overrides it).
namespace Core.Contract.Properties
{
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("#7F4CAF50")]
        public string DefaultAreaColor
        {
            get { return (string)this["DefaultAreaColor"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("#FF388E3C")]
        public string DefaultAreaOutlineColor
        {
            get { return (string)this["DefaultAreaOutlineColor"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("1")]
        public float DefaultAreaOutlineWidth
        {
            get { return (float)this["DefaultAreaOutlineWidth"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("#FF2196F3")]
        public string DefaultLineColor
        {
            get { return (string)this["DefaultLineColor"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("2")]
        public float DefaultLineWidth
        {
            get { return (float)this["DefaultLineWidth"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("#FFFF9800")]
        public string DefaultPointColor
        {
            get { return (string)this["DefaultPointColor"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("#FF795548")]
        public string DefaultPointOutlineColor
        {
            get { return (string)this["DefaultPointOutlineColor"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("1")]
        public float DefaultPointOutlineWidth
        {
            get { return (float)this["DefaultPointOutlineWidth"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Circle")]
        public string DefaultPointShape
        {
            get { return (string)this["DefaultPointShape"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("8")]
        public float DefaultPointSize
        {
            get { return (float)this["DefaultPointSize"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Location")]
        public string GeometryColumnName
        {
            get { return (string)this["GeometryColumnName"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("RECID")]
        public string IndexColumnName
        {
            get { return (string)this["IndexColumnName"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Converting {1}: {0}")]
        public string InternalConversion
        {
            get { return (string)this["InternalConversion"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("100000")]
        public int MaxRecordsToDraw
        {
            get { return (int)this["MaxRecordsToDraw"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("#FFFF5722")]
        public string MeasurementColor
        {
            get { return (string)this["MeasurementColor"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("OriginalId")]
        public string OriginalIdColumnName
        {
            get { return (string)this["OriginalIdColumnName"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("road network features")]
        public string RoadNetworkFeature
        {
            get { return (string)this["RoadNetworkFeature"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Saving {3}: {0}% ({1} of {2} records)")]
        public string SaveOnDBRecords
        {
            get { return (string)this["SaveOnDBRecords"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("#FF00BCD4")]
        public string SelectionColor
        {
            get { return (string)this["SelectionColor"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("Circle")]
        public string SelectionPointShape
        {
            get { return (string)this["SelectionPointShape"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("10")]
        public float SelectionPointSize
        {
            get { return (float)this["SelectionPointSize"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("DefaultSettings.xml")]
        public string SettingsFilename
        {
            get { return (string)this["SettingsFilename"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("600")]
        public int Timeout
        {
            get { return (int)this["Timeout"]; }
        }

        [global::System.Configuration.ApplicationScopedSetting]
        [global::System.Configuration.DefaultSettingValue("preparing")]
        public string preparing
        {
            get { return (string)this["preparing"]; }
        }
    }
}
