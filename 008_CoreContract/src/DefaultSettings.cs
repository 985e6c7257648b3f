/*
 * Serializable root of the default settings, holding one object per settings area and a combined
 * error flag. The parameterless constructor fills all twelve areas, so none starts null, and the
 * bool constructor can then apply the PTAL defaults. A process-wide instance is fetched through
 * StructureMap from the cache of ISettingHelper.
 */
using Core.Contract.Interfaces.Spitfire;
using WMSMapSetting = Core.Contract.Setting.WMSMapSetting;
using StructureMap;
using System;
using System.ComponentModel;

namespace Core.Contract
{
    [Serializable]
    public class DefaultSettings : INotifyPropertyChanged
    {
        public DefaultSettings()
        {
            ODCalculationSettings = new ODCalculationSettings();
            PTALCalculationSettings = new PTALCalculationSettings();
            LACalculationSettings = new LACalculationSettings();
            ContourSettings = new ContourSettings();
            PublishingSettings = new PublishingSettings();
            RoadEditingSettings = new RoadEditingSettings();
            RouteLineSettings = new RouteLineSettings();
            // Database settings are the only area given an explicit starting value here: a bulk
            // copy chunk size of 1000.
            DataBaseSettings = new DataBaseSettings() { BulkCopyChunkSize = 1000 };
            MapTypeSettings = new WMSMapSetting.MapTypeSettings();
            ODSettings = new ODSettings();
            ScaleSettings = new ScaleSettings();
            GeneralSettings = new GeneralSettings();
        }

        public DefaultSettings(bool applyDefaultValue)
            : this()
        {
            // Passing false leaves every area exactly as its own constructor built it.
            if (applyDefaultValue)
            {
                ApplyDefaultValues();
            }
        }

        /// <summary>
        /// The event's backing field is left out of serialization, so subscribers are not written
        /// out with the settings.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public ContourSettings ContourSettings { get; set; }

        public DataBaseSettings DataBaseSettings { get; set; }

        public bool HasError
        {
            get
            {
                // ODSettings, PublishingSettings, DataBaseSettings, MapTypeSettings, ScaleSettings
                // and GeneralSettings play no part in this flag.
                return ODCalculationSettings.HasError || ContourSettings.HasError || LACalculationSettings.HasError ||
                   RoadEditingSettings.HasError || PTALCalculationSettings.HasError || RouteLineSettings.HasError;
            }
        }

        public GeneralSettings GeneralSettings { get; set; }

        public LACalculationSettings LACalculationSettings { get; set; }

        public WMSMapSetting.MapTypeSettings MapTypeSettings { get; set; }

        public ODCalculationSettings ODCalculationSettings { get; set; }

        public ODSettings ODSettings { get; set; }

        public PTALCalculationSettings PTALCalculationSettings { get; set; }

        public PublishingSettings PublishingSettings { get; set; }

        public RoadEditingSettings RoadEditingSettings { get; set; }

        public RouteLineSettings RouteLineSettings { get; set; }

        public ScaleSettings ScaleSettings { get; set; }

        /// <summary>
        /// Resolved through ObjectFactory on every read, so it returns whatever
        /// DefaultSettingsCache holds at that moment.
        /// </summary>
        public static DefaultSettings Settings => ObjectFactory.GetInstance<ISettingHelper>().DefaultSettingsCache;

        /// <summary>
        /// Applies defaults to the PTAL area only, and the other areas keep their current values.
        /// </summary>
        public void ApplyDefaultValues()
        {
            PTALCalculationSettings.ApplyDefaultValues();
        }
    }
}
