/*
 * Tells Entity Framework's Code First model how to store ResultHeaderEntity: which property is the
 * key, which text properties have length limits, which table holds the rows and which column each
 * property uses. All rules are registered in the constructor and take effect once an instance is
 * added to a model builder's configurations. Each Property call returns the same configuration
 * object for that property, so the length limits set first and the column names set later add up
 * on the same property.
 */
#region Using Directives

using System.Data.Entity.ModelConfiguration;

using Core.Data.Contract.Entities;

#endregion

namespace Core.Data.EntityFramework.Mappings {
    #region << Class ResultHeaderMap>>

    /// <summary>
    /// Holds no state of its own; everything it defines lives in the base configuration built up by
    /// the constructor.
    /// </summary>
    public class ResultHeaderMap : EntityTypeConfiguration<ResultHeaderEntity> {
        #region Constructors

        /// <summary>
        /// The key, length limits and column mappings are all declared here so the model sees them
        /// together when this configuration is registered.
        /// </summary>
        public ResultHeaderMap() {
            // Primary Key
            HasKey(t => t.ResultHeaderId);

            // Properties
            Property(t => t.Extent)
                .HasMaxLength(4000);

            // The limits in this block shape the column size Code First generates, and Entity
            // Framework's validation on save checks them. A value longer than its limit, such as
            // an 11-character WorkingPeriodWeekDay against its 10, makes the save fail.
            Property(t => t.WorkingPeriodWeekDay)
                .HasMaxLength(10);

            Property(t => t.AccessibilityType)
                .HasMaxLength(20);

            Property(t => t.SpeedColumn)
                .HasMaxLength(30);

            // Both selection lists share a 150-character limit, so whatever list form they are
            // saved in must fit within it.
            Property(t => t.SelectedPTVehicleTypes)
                .HasMaxLength(150);

            Property(t => t.SelectedDRTServices)
                .HasMaxLength(150);

            Property(t => t.Name)
                .HasMaxLength(100);

            Property(t => t.Description)
                .HasMaxLength(500);

            Property(t => t.CalculationMode)
                .HasMaxLength(50);

            Property(t => t.Direction)
                .HasMaxLength(10);

            // CalculationType ends the length rules; properties not listed above get no explicit
            // limit from this class.
            Property(t => t.CalculationType)
                .HasMaxLength(20);

            // Table & Column Mappings
            ToTable("ResultHeader");
            // Renaming the key column here keeps the HasKey choice above pointing at a column of
            // the same name.
            Property(t => t.ResultHeaderId)
                .HasColumnName("ResultHeaderId");
            Property(t => t.PTNetworkId)
                .HasColumnName("PTNetworkId");
            Property(t => t.RoadNetworkId)
                .HasColumnName("RoadNetworkId");
            Property(t => t.OriginHeaderId)
                .HasColumnName("OriginHeaderId");

            Property(t => t.DestinationHeaderId)
                .HasColumnName("DestinationHeaderId");
            // Extent keeps its 4000-character limit from earlier; this call only adds the column
            // name.
            Property(t => t.Extent)
                .HasColumnName("Extent");
            Property(t => t.MinValidValue)
                .HasColumnName("MinValidValue");

            Property(t => t.MaxValidValue)
                .HasColumnName("MaxValidValue");
            Property(t => t.Name)
                .HasColumnName("Name");
            Property(t => t.Description)
                .HasColumnName("Description");

            Property(t => t.CalculationMode)
                .HasColumnName("CalculationMode");
            Property(t => t.AccessibilityType)
                .HasColumnName("AccessibilityType");

            Property(t => t.SpeedColumn)
                .HasColumnName("SpeedColumn");

            Property(t => t.SelectedPTVehicleTypes)
                .HasColumnName("SelectedPTVehicleTypes");
            Property(t => t.SelectedDRTServices)
                .HasColumnName("SelectedDRTServices");
            Property(t => t.WorkingPeriodWeekDay)
                .HasColumnName("WorkingPeriodWeekDay");
            Property(t => t.WorkingPeriodDepartureTime)
                .HasColumnName("WorkingPeriodDepartureTime");
            Property(t => t.WorkingPeriodArrivalTime)
                .HasColumnName("WorkingPeriodArrivalTime");

            Property(t => t.WorkingPeriodReturnDepartureTime)
                .HasColumnName("WorkingPeriodReturnDepartureTime");
            Property(t => t.WorkingPeriodReturnArrivalTime)
                .HasColumnName("WorkingPeriodReturnArrivalTime");

            Property(t => t.HasStopFrequency)
                .HasColumnName("HasStopFrequency");
            Property(t => t.StopFrequencyPerHour)
                .HasColumnName("StopFrequencyPerHour");
            Property(t => t.WalkSpeedWhenNotOnNetwork)
                .HasColumnName("WalkSpeedWhenNotOnNetwork");

            Property(t => t.WalkVarianceWhenNotOnNetwork)
                .HasColumnName("WalkVarianceWhenNotOnNetwork");
            Property(t => t.MaxODCrowFliesDistance)
                .HasColumnName("MaxODCrowFliesDistance");
            Property(t => t.HasTimeCatchment)
                .HasColumnName("HasTimeCatchment");

            Property(t => t.TimeCatchment)
                .HasColumnName("TimeCatchment");
            Property(t => t.HasDistanceCatchment)
                .HasColumnName("HasDistanceCatchment");
            Property(t => t.DistanceCatchment)
                .HasColumnName("DistanceCatchment");

            Property(t => t.ReturnAccessibleResultOnly)
                .HasColumnName("ReturnAccessibleResultOnly");
            Property(t => t.NormalizeRoads)
                .HasColumnName("NormalizeRoads");
            Property(t => t.IsNumberOfDestinationPerOriginLimited)
                .HasColumnName("IsNumberOfDestinationPerOriginLimited");

            Property(t => t.MaxNumberOfDestinationPerOrigin)
                .HasColumnName("MaxNumberOfDestinationPerOrigin");
            // Unlike the other mappings, this property and the next are stored under columns whose
            // names differ from the property names. Renaming either side without updating the
            // other breaks reads and writes of these two values.
            Property(t => t.ApplyExtentBuffer)
                .HasColumnName("ApplyExtentToRoadNetwork");
            // Pairs with ApplyExtentBuffer above: the buffer value is stored in
            // ExtentBufferForRoadNetwork, not in a column called ExtentBuffer.
            Property(t => t.ExtentBuffer)
                .HasColumnName("ExtentBufferForRoadNetwork");

            Property(t => t.MaxExternalConnectionDistance)
                .HasColumnName("MaxExternalConnectionDistance");
            Property(t => t.MaxInternalConnectionDistance)
                .HasColumnName("MaxInternalConnectionDistance");
            Property(t => t.InterchangePenalty)
                .HasColumnName("InterchangePenalty");

            Property(t => t.StopHoppingPenalty)
                .HasColumnName("StopHoppingPenalty");
            Property(t => t.HasStopClustering)
                .HasColumnName("HasStopClustering");
            Property(t => t.StopClusteringAccuracy)
                .HasColumnName("StopClusteringAccuracy");

            // The column name repeats the full long property name, so changing the property name
            // alone leaves the column name as it is.
            Property(t => t.MaxConnectionDistanceToFirstStopInPTRoadWhenWeAreInRoad)
                .HasColumnName("MaxConnectionDistanceToFirstStopInPTRoadWhenWeAreInRoad");
            Property(t => t.ApplyMaxNumberOfFirstStops)
                .HasColumnName("ApplyMaxNumberOfFirstStops");
            Property(t => t.MaxNumberOfFirstStops)
                .HasColumnName("MaxNumberOfFirstStops");

            Property(t => t.ApplyMaxNumberOfInterchanges)
                .HasColumnName("ApplyMaxNumberOfInterchanges");
            Property(t => t.MaxNumberOfInterchanges)
                .HasColumnName("MaxNumberOfInterchanges");
            Property(t => t.UseRoadNetworkForInternalInterchange)
                .HasColumnName("UseRoadNetworkForInternalInterchange");

            // Direction also appears among the length rules above, so it is held to 10 characters
            // while being stored in this column.
            Property(t => t.Direction)
                .HasColumnName("Direction");
            Property(t => t.CalculationType)
                .HasColumnName("CalculationType");

            // IgnoreValue is the last mapped property; any entity property not named in this
            // constructor falls back to Entity Framework's default conventions.
            Property(t => t.IgnoreValue)
                .HasColumnName("IgnoreValue");
        }

        #endregion
    }

    #endregion
}
