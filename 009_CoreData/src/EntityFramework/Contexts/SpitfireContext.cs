/*
 * Entity Framework 6 DbContext over the application's database. It exposes one DbSet per mapped
 * table or view, applies a command timeout from application settings to the commands it runs, and
 * registers fluent configuration classes in OnModelCreating. EF builds the model from those
 * configurations the first time the context type is used, so the maps decide table, key and column
 * names for the sets declared here. Sets whose entity type gets no map in OnModelCreating fall
 * back on EF conventions and any attributes on the entity.
 */
using Core.Contract;
using Core.Contract.Entities;
using Core.Contract.Spitfire;
using Core.Data.Contract.Entities;
using Core.Data.EntityFramework.Mappings;
using System.Data.Entity;

namespace Core.Data.EntityFramework.Contexts
{
    public class SpitfireContext : DbContext
    {
        /// <summary>
        /// The setting is read on every construction, so each instance gets its current value. The
        /// timeout lives on the underlying ObjectContext, which DbContext exposes only through
        /// IObjectContextAdapter, hence the cast.
        /// </summary>
        public SpitfireContext(string connectionString) : base(connectionString)
        {
            // Set the command timeout for all operations (sec)
            ((System.Data.Entity.Infrastructure.IObjectContextAdapter)this).ObjectContext.CommandTimeout = Core.Contract.Properties.Settings.Default.Timeout;
        }

        /// <summary>
        /// Hides DbContext.Set&lt;TEntity&gt; and returns IDbSet&lt;TEntity&gt; instead; the object
        /// returned is the base DbSet. Because this is new rather than override, a call through a
        /// variable typed as DbContext still runs the base method and gets DbSet&lt;TEntity&gt;.
        /// </summary>
        public new IDbSet<TEntity> Set<TEntity>() where TEntity : class
        {
            return base.Set<TEntity>();
        }

        /// <summary>
        /// CensusFieldName, CensusHeader and Census have no map added in OnModelCreating, so EF
        /// infers their tables and keys by convention. Their key must then come from a property
        /// named Id or TypeNameId, or from a [Key] attribute.
        /// </summary>
        public DbSet<CensusFieldName> CensusFieldNames { get; set; }

        public DbSet<CensusHeader> CensusHeaders { get; set; }

        public DbSet<Census> Censuses { get; set; }

        public DbSet<DestinationHeader> DestinationHeaders { get; set; }

        public DbSet<Destination> Destinations { get; set; }

#pragma warning disable 1591
        public DbSet<Core.Data.Contract.Entities.OriginHeader> OriginHeaders { get; set; }
        public DbSet<Core.Data.Contract.Entities.Origin> Origins { get; set; }
        public DbSet<Core.Data.Contract.Entities.PTNetwork> PTNetworks { get; set; }
        public DbSet<Core.Data.Contract.Entities.ResultHeaderEntity> ResultHeaders { get; set; }
        public DbSet<Core.Data.Contract.Entities.Result> Results { get; set; }
        /// <summary>
        /// PTALResultHeader has no map added below, and neither does RoadNetworkGlobalAreaCache, so
        /// both follow conventions like the census sets; PTALResult does get PTALResultMap.
        /// </summary>
        public DbSet<Core.Data.Contract.Entities.PTALResultHeader> PTALResultHeaders { get; set; }
        public DbSet<Core.Data.Contract.Entities.PTALResult> PTALResults { get; set; }
        public DbSet<Core.Data.Contract.Entities.DRTRouteRoadSpeed> DRTRouteRoadSpeeds { get; set; }
        public DbSet<Core.Data.Contract.Entities.RoadNetworkFeatureRestriction> RoadNetworkFeatureRestrictions { get; set; }
        public DbSet<Core.Data.Contract.Entities.RoadNetworkFeature> RoadNetworkFeatures { get; set; }
        public DbSet<Core.Data.Contract.Entities.RoadNetwork> RoadNetworks { get; set; }
        public DbSet<Core.Data.Contract.Entities.RoadType> RoadTypes { get; set; }
        public DbSet<Core.Data.Contract.Entities.RouteDirection> RouteDirections { get; set; }
        public DbSet<Core.Data.Contract.Entities.RouteHeader> RouteHeaders { get; set; }
        public DbSet<Core.Data.Contract.Entities.RouteStop> RouteStops { get; set; }
        public DbSet<Core.Data.Contract.Entities.RouteStopDistance> RouteStopDistances { get; set; }
        public DbSet<Core.Data.Contract.Entities.Service> Services { get; set; }
        public DbSet<Core.Data.Contract.Entities.ServiceAssistanceService> ServiceAssistanceServices { get; set; }
        public DbSet<Core.Data.Contract.Entities.TripHeaderAssistanceService> TripHeaderAssistanceServices { get; set; }
        public DbSet<Core.Data.Contract.Entities.ServiceServiceFacilitySet> ServiceServiceFacilitySets { get; set; }
        public DbSet<Core.Data.Contract.Entities.TripHeaderServiceFacilitySet> TripHeaderServiceFacilitySets { get; set; }
        public DbSet<Core.Data.Contract.Entities.AccessibilityBooking> AccessibilityBookings { get; set; }
        public DbSet<Core.Data.Contract.Entities.AccessVehicleEquipment> AccessVehicleEquipments { get; set; }
        public DbSet<Core.Data.Contract.Entities.VehiclePassengerInfoEquipment> VehiclePassengerInfoEquipments { get; set; }
        public DbSet<Core.Data.Contract.Entities.WheelchairVehicleEquipment> WheelchairVehicleEquipments { get; set; }
        public DbSet<Core.Data.Contract.Entities.StopAccessibility> StopAccessibilities { get; set; }
        public DbSet<Core.Data.Contract.Entities.DRTService> DRTServices { get; set; }
        public DbSet<Core.Data.Contract.Entities.Stop> Stops { get; set; }
        public DbSet<Core.Data.Contract.Entities.VehicleType> VehicleTypes { get; set; }
        public DbSet<Core.Data.Contract.Entities.TripHeader> TripHeaders { get; set; }
        public DbSet<Core.Data.Contract.Entities.TripTime> TripTimes { get; set; }
        /// <summary>
        /// These view-backed types are handled like any other entity, so each one still needs a
        /// key, supplied by its map or its attributes, before the model can be built.
        /// </summary>
        public DbSet<vwLimitedStopInfo> VwLimitedStopInfoes { get; set; }
        public DbSet<vwPTNetworkSummary> VwPTNetworkSummaries { get; set; }
        public DbSet<vwResultReport> VwResultReports { get; set; }
        public DbSet<vwTripHeadersServiceNumber> VwTripHeadersServiceNumbers { get; set; }
        public DbSet<Core.Data.Contract.Entities.DRTRoute> DRTRoutes { get; set; }
        public DbSet<Core.Data.Contract.Entities.RoadNetworkGlobalAreaCache> RoadNetworkGlobalAreaCaches { get; set; }
        public DbSet<Core.Data.Contract.Entities.vwWrongStopIdsInTripTime> VwWrongStopIdsInTripTimes { get; set; }
        public DbSet<Core.Data.Contract.Entities.JourneyBreakDown> JourneyBreakDowns { get; set; }

        public DbSet<Core.Data.Contract.Entities.ServiceUsage> ServiceUsages { get; set; }


        /// <summary>
        /// EF calls this once per context type per application domain and caches the resulting
        /// model. Changes here take effect only in a new domain, and per-instance settings such as
        /// the constructor's timeout cannot go here.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Order of registration does not matter to EF, but this is the only place each map is
            // added. A new set above that needs non-conventional mapping must also have its map
            // added to this list.
            modelBuilder.Configurations.Add(new DestinationMap());
            modelBuilder.Configurations.Add(new DestinationHeaderMap());
            modelBuilder.Configurations.Add(new OriginMap());
            modelBuilder.Configurations.Add(new OriginHeaderMap());
            modelBuilder.Configurations.Add(new PTNetworkMap());
            modelBuilder.Configurations.Add(new ResultMap());
            modelBuilder.Configurations.Add(new ResultHeaderMap());
            modelBuilder.Configurations.Add(new RoadNetworkMap());
            modelBuilder.Configurations.Add(new RoadNetworkFeatureMap());
            modelBuilder.Configurations.Add(new RoadNetworkFeatureRestrictionMap());
            modelBuilder.Configurations.Add(new RouteDirectionMap());
            modelBuilder.Configurations.Add(new RouteHeaderMap());
            modelBuilder.Configurations.Add(new RouteStopMap());
            modelBuilder.Configurations.Add(new RouteStopDistanceMap());
            modelBuilder.Configurations.Add(new ServiceMap());
            modelBuilder.Configurations.Add(new StopMap());
            modelBuilder.Configurations.Add(new TripHeaderMap());
            modelBuilder.Configurations.Add(new TripTimeMap());
            modelBuilder.Configurations.Add(new RoadTypeMap());
            modelBuilder.Configurations.Add(new VehicleTypeMap());
            modelBuilder.Configurations.Add(new ServiceAssistanceServiceMap());
            modelBuilder.Configurations.Add(new TripHeaderAssistanceServiceMap());
            modelBuilder.Configurations.Add(new ServiceServiceFacilitySetMap());
            modelBuilder.Configurations.Add(new TripHeaderServiceFacilitySetMap());
            modelBuilder.Configurations.Add(new AccessibilityBookingMap());
            modelBuilder.Configurations.Add(new AccessVehicleEquipmentMap());
            modelBuilder.Configurations.Add(new VehiclePassengerInfoEquipmentMap());
            modelBuilder.Configurations.Add(new WheelchairVehicleEquipmentMap());
            modelBuilder.Configurations.Add(new StopAccessibilityMap());
            modelBuilder.Configurations.Add(new DRTServiceMap());
            modelBuilder.Configurations.Add(new DRTRouteMap());
            modelBuilder.Configurations.Add(new DRTRouteRoadSpeedMap());
            modelBuilder.Configurations.Add(new vwLimitedStopInfoMap());
            modelBuilder.Configurations.Add(new VwTripHeadersServiceNumbersMap());
            modelBuilder.Configurations.Add(new vwPTNetworkSummaryMap());
            modelBuilder.Configurations.Add(new vwResultReportMap());
            modelBuilder.Configurations.Add(new vwWrongStopIdsInTripTimeMap());
            modelBuilder.Configurations.Add(new JourneyBreakDownMap());
            modelBuilder.Configurations.Add(new ServiceUsageMap());
            modelBuilder.Configurations.Add(new PTALResultMap());
        }
    }

    #pragma warning restore 1591
}
