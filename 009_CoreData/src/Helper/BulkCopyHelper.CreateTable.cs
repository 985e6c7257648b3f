/*
 * Builds an empty DataTable whose columns describe one kind of record, picked by a DBTables value,
 * and returns it to the caller to fill with rows. BulkCopyHelper is a partial class, and this part
 * holds only CreateTable. CreateTable clears the shared _rowsCopied field, names the table after
 * the enum member in square brackets, and then adds columns for that record kind in a fixed order.
 * Most column names and types come from PropertyReflectionHelper, which is given a throwaway
 * entity instance and a lambda that selects a property. A few columns, mostly "Location" geometry
 * columns, are added under literal names with explicit types. Enum values that have no case throw.
 */
using System;
using System.Data;
using Core.Data.Contract.Entities;
using PointMap.Helpers;
using Microsoft.SqlServer.Types;
using Spitfire.Contract;
using Result = Core.Data.Contract.Entities.Result;

namespace Core.Data.Helper
{
	public partial class BulkCopyHelper
	{
		/// <summary>
		/// Returns a new table with columns and no rows. The caller adds the rows and must fill the
		/// columns in the order they are created here. Each call builds a fresh DataTable, so
		/// callers never share one schema object. The switch is the only place that decides which
		/// columns exist for a record kind. Adding a DBTables member needs a matching case, or the
		/// call ends in the default branch. Removing or moving an Add call changes the ordinal of
		/// every later column in that case.
		/// </summary>
		public DataTable CreateTable(DBTables tableName)
		{
			// The counter is reset before the switch runs. It is therefore zero even when the call
			// goes on to throw for an unknown table kind. Any code that reads _rowsCopied after
			// CreateTable sees the count start again for each new table.
			_rowsCopied = 0;

			// The DataTable is created before any column is known. Its name is set now so every
			// branch shares it.
			var dataTable = new DataTable
			{
				TableName = string.Format("[{0}]", tableName)
			};

			// C# gives all switch sections one shared scope for locals. That is why each case
			// names its dummy instance differently, for example dummyStop or dummyTripTime. A new
			// case must pick a fresh name or wrap its body in braces, as the RoadNetworkFeature
			// case does. Within a case, columns get ordinals 0, 1, 2 and so on in the order of the
			// Add calls.
			switch (tableName)
			{
				// The Census layout has 53 columns. Code is at ordinal 0 and CensusHeaderId at 1.
				// Field1 to Field50 sit at ordinals 2 to 51, and Location is at 52. Field n is
				// therefore at ordinal n + 1. For example, Field37 is column 38.
				case DBTables.Census:
					// This new instance exists only to be passed to the reflection helper next to
					// each selector lambda. No values from it are copied into the table.
					Census dummyCensus = new Census();

					// Both helper calls use the same selector, so the column name and the column
					// type describe one property. If the two lambdas in a pair ever pointed at
					// different properties, the name would come from one and the type from the
					// other. The generic argument (string here) must be a type the selected
					// property converts to implicitly, or the lambda will not compile.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, string>(dummyCensus, pam => pam.Code), PropertyReflectionHelper.GetPropertyType<Census, string>(dummyCensus, pam => pam.Code));

					// This column has a literal name and typeof(int) instead of a selector on
					// Census. Its name and type do not follow any Census property. If the
					// header-id property of the entity is renamed or retyped, this line must be
					// changed by hand.
					dataTable.Columns.Add(@"CensusHeaderId", typeof(int));

					// Field1 to Field10 all use int? as the generic argument of the helper. Each
					// must be a property of Census that converts implicitly to int?. The blank
					// lines only split the fifty fields into groups of ten. They do not affect the
					// schema.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field1), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field1));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field2), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field2));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field3), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field3));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field4), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field4));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field5), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field5));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field6), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field6));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field7), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field7));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field8), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field8));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field9), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field9));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field10), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field10));

					// Field11 to Field20 take ordinals 12 to 21. Each ordinal is the field number
					// plus one, because of the two columns added before Field1.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field11), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field11));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field12), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field12));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field13), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field13));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field14), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field14));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field15), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field15));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field16), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field16));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field17), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field17));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field18), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field18));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field19), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field19));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field20), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field20));

					// Field21 to Field30 take ordinals 22 to 31. They follow the same int?
					// selector pattern as the earlier groups.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field21), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field21));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field22), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field22));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field23), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field23));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field24), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field24));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field25), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field25));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field26), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field26));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field27), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field27));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field28), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field28));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field29), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field29));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field30), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field30));

					// Field31 to Field40 take ordinals 32 to 41. If a field were inserted here,
					// Field41 to Field50 and Location would each move up by one.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field31), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field31));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field32), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field32));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field33), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field33));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field34), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field34));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field35), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field35));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field36), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field36));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field37), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field37));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field38), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field38));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field39), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field39));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field40), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field40));

					// Field41 to Field50 take ordinals 42 to 51. Field50 is the last numbered
					// column before the geometry column.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field41), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field41));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field42), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field42));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field43), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field43));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field44), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field44));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field45), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field45));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field46), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field46));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field47), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field47));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field48), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field48));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field49), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field49));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Census, int?>(dummyCensus, pam => pam.Field50), PropertyReflectionHelper.GetPropertyType<Census, int?>(dummyCensus, pam => pam.Field50));

					// The geometry column is added by literal name with the SqlGeometry type from
					// Microsoft.SqlServer.Types. No Census property is selected for it. Rows must
					// place SqlGeometry values here at ordinal 52.
					dataTable.Columns.Add(@"Location", typeof(SqlGeometry));
					// Each case ends with break, because C# does not let control fall through from
					// one non-empty section into the next.
					break;
				// The Origin layout has 7 columns: OriginHeaderId at 0, OriginId at 1, Name at 2,
				// Suspend at 3, WeightFactor at 4, Location at 5 and MatchId at 6.
				case DBTables.Origin:
					Origin dummyOrigin = new Origin();
					// Both identifier columns use int as the generic argument, so the selected
					// properties are value-typed. The header id comes first and the per-row
					// OriginId comes second.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Origin, int>(dummyOrigin, pam => pam.OriginHeaderId), PropertyReflectionHelper.GetPropertyType<Origin, int>(dummyOrigin, pam => pam.OriginHeaderId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Origin, int>(dummyOrigin, pam => pam.OriginId), PropertyReflectionHelper.GetPropertyType<Origin, int>(dummyOrigin, pam => pam.OriginId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Origin, string>(dummyOrigin, pam => pam.Name), PropertyReflectionHelper.GetPropertyType<Origin, string>(dummyOrigin, pam => pam.Name));
					// Suspend uses bool as the generic argument, while WeightFactor uses double?.
					// The flag is non-nullable on the selector side, but the weight may be absent.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Origin, bool>(dummyOrigin, pam => pam.Suspend), PropertyReflectionHelper.GetPropertyType<Origin, bool>(dummyOrigin, pam => pam.Suspend));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Origin, double?>(dummyOrigin, pam => pam.WeightFactor), PropertyReflectionHelper.GetPropertyType<Origin, double?>(dummyOrigin, pam => pam.WeightFactor));
					// Location is added by literal name between WeightFactor and MatchId, not at
					// the end. MatchId therefore sits at ordinal 6, after the geometry.
					dataTable.Columns.Add(@"Location", typeof(SqlGeometry));
					// MatchId is a string column that closes the Origin layout.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Origin, string>(dummyOrigin, pam => pam.MatchId), PropertyReflectionHelper.GetPropertyType<Origin, string>(dummyOrigin, pam => pam.MatchId));

					break;
				// The DRTRoute layout has 22 columns and no literal names. Even its two geometry
				// columns come from SqlGeometry properties through the helper.
				case DBTables.DRTRoute:
					DRTRoute dummyDrtRoute = new DRTRoute();
					// PTNetworkId comes first, followed by RouteId and ServiceId, all selected
					// with int.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, int>(dummyDrtRoute, pam => pam.PTNetworkId), PropertyReflectionHelper.GetPropertyType<DRTRoute, int>(dummyDrtRoute, pam => pam.PTNetworkId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, int>(dummyDrtRoute, pam => pam.RouteId), PropertyReflectionHelper.GetPropertyType<DRTRoute, int>(dummyDrtRoute, pam => pam.RouteId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, int>(dummyDrtRoute, pam => pam.ServiceId), PropertyReflectionHelper.GetPropertyType<DRTRoute, int>(dummyDrtRoute, pam => pam.ServiceId));
					// TreatAllPickupAreaStatus is selected as a string, not a bool, so rows carry
					// a text value for it.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, string>(dummyDrtRoute, pam => pam.TreatAllPickupAreaStatus), PropertyReflectionHelper.GetPropertyType<DRTRoute, string>(dummyDrtRoute, pam => pam.TreatAllPickupAreaStatus));
					// StopId is the only nullable integer in this layout. The other ids here are
					// selected as plain int.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, int?>(dummyDrtRoute, pam => pam.StopId), PropertyReflectionHelper.GetPropertyType<DRTRoute, int?>(dummyDrtRoute, pam => pam.StopId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, int>(dummyDrtRoute, pam => pam.VehicleType), PropertyReflectionHelper.GetPropertyType<DRTRoute, int>(dummyDrtRoute, pam => pam.VehicleType));
					// VehicleType, VehicleCapacity and NumberOfPickUps are selected as int and
					// take ordinals 5, 6 and 7.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, int>(dummyDrtRoute, pam => pam.VehicleCapacity), PropertyReflectionHelper.GetPropertyType<DRTRoute, int>(dummyDrtRoute, pam => pam.VehicleCapacity));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, int>(dummyDrtRoute, pam => pam.NumberOfPickUps), PropertyReflectionHelper.GetPropertyType<DRTRoute, int>(dummyDrtRoute, pam => pam.NumberOfPickUps));
					// MaximumSpeed and WaitTime use double as the generic argument, at ordinals 8
					// and 9.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, double>(dummyDrtRoute, pam => pam.MaximumSpeed), PropertyReflectionHelper.GetPropertyType<DRTRoute, double>(dummyDrtRoute, pam => pam.MaximumSpeed));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, double>(dummyDrtRoute, pam => pam.WaitTime), PropertyReflectionHelper.GetPropertyType<DRTRoute, double>(dummyDrtRoute, pam => pam.WaitTime));
					// TimeOfOperationTo is added before TimeOfOperationFrom, so "To" is at ordinal
					// 10 and "From" at ordinal 11. Rows filled by position must follow this order,
					// not the From-then-To order the names suggest.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, int>(dummyDrtRoute, pam => pam.TimeOfOperationTo), PropertyReflectionHelper.GetPropertyType<DRTRoute, int>(dummyDrtRoute, pam => pam.TimeOfOperationTo));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, int>(dummyDrtRoute, pam => pam.TimeOfOperationFrom), PropertyReflectionHelper.GetPropertyType<DRTRoute, int>(dummyDrtRoute, pam => pam.TimeOfOperationFrom));
					// The seven weekday columns, Monday to Sunday, are selected as bool in this
					// layout and take ordinals 12 to 18. Most other layouts in this method select
					// their weekday columns as string, so these values cannot be used in place of
					// those.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, bool>(dummyDrtRoute, pam => pam.Monday), PropertyReflectionHelper.GetPropertyType<DRTRoute, bool>(dummyDrtRoute, pam => pam.Monday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, bool>(dummyDrtRoute, pam => pam.Tuesday), PropertyReflectionHelper.GetPropertyType<DRTRoute, bool>(dummyDrtRoute, pam => pam.Tuesday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, bool>(dummyDrtRoute, pam => pam.Wednesday), PropertyReflectionHelper.GetPropertyType<DRTRoute, bool>(dummyDrtRoute, pam => pam.Wednesday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, bool>(dummyDrtRoute, pam => pam.Thursday), PropertyReflectionHelper.GetPropertyType<DRTRoute, bool>(dummyDrtRoute, pam => pam.Thursday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, bool>(dummyDrtRoute, pam => pam.Friday), PropertyReflectionHelper.GetPropertyType<DRTRoute, bool>(dummyDrtRoute, pam => pam.Friday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, bool>(dummyDrtRoute, pam => pam.Saturday), PropertyReflectionHelper.GetPropertyType<DRTRoute, bool>(dummyDrtRoute, pam => pam.Saturday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, bool>(dummyDrtRoute, pam => pam.Sunday), PropertyReflectionHelper.GetPropertyType<DRTRoute, bool>(dummyDrtRoute, pam => pam.Sunday));
					// ProportionateSpeed is a double at ordinal 19, placed after the weekday flags
					// and before the two geometry columns.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, double>(dummyDrtRoute, pam => pam.ProportionateSpeed), PropertyReflectionHelper.GetPropertyType<DRTRoute, double>(dummyDrtRoute, pam => pam.ProportionateSpeed));
					// PickupAreaLocation and DropOffPointLocation take their names and the
					// SqlGeometry type from properties, not from a literal. These columns follow
					// any renaming of the DRTRoute properties, unlike the "Location" columns of
					// the other layouts.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, SqlGeometry>(dummyDrtRoute, pam => pam.PickupAreaLocation), PropertyReflectionHelper.GetPropertyType<DRTRoute, SqlGeometry>(dummyDrtRoute, pam => pam.PickupAreaLocation));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<DRTRoute, SqlGeometry>(dummyDrtRoute, pam => pam.DropOffPointLocation), PropertyReflectionHelper.GetPropertyType<DRTRoute, SqlGeometry>(dummyDrtRoute, pam => pam.DropOffPointLocation));

					break;
				// The Destination layout has 16 columns: two ids, Name, Description, three
				// strings, Suspend, three doubles, three dates, then Location and MatchId.
				case DBTables.Destination:
					Destination dummyDestination = new Destination();
					// DestinationHeaderId at 0 and DestinationId at 1 are both selected as int.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Destination, int>(dummyDestination, pam => pam.DestinationHeaderId), PropertyReflectionHelper.GetPropertyType<Destination, int>(dummyDestination, pam => pam.DestinationHeaderId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Destination, int>(dummyDestination, pam => pam.DestinationId), PropertyReflectionHelper.GetPropertyType<Destination, int>(dummyDestination, pam => pam.DestinationId));
					// Name and Description are string columns at ordinals 2 and 3.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Destination, string>(dummyDestination, pam => pam.Name), PropertyReflectionHelper.GetPropertyType<Destination, string>(dummyDestination, pam => pam.Name));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Destination, string>(dummyDestination, pam => pam.Description), PropertyReflectionHelper.GetPropertyType<Destination, string>(dummyDestination, pam => pam.Description));
					// Str1 to Str3 are string columns at ordinals 4 to 6. Their generic names give
					// no meaning to the values, and the schema gives them none either.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Destination, string>(dummyDestination, pam => pam.Str1), PropertyReflectionHelper.GetPropertyType<Destination, string>(dummyDestination, pam => pam.Str1));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Destination, string>(dummyDestination, pam => pam.Str2), PropertyReflectionHelper.GetPropertyType<Destination, string>(dummyDestination, pam => pam.Str2));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Destination, string>(dummyDestination, pam => pam.Str3), PropertyReflectionHelper.GetPropertyType<Destination, string>(dummyDestination, pam => pam.Str3));
					// Suspend is a bool at ordinal 7, between the string fields and the numeric
					// ones.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Destination, bool>(dummyDestination, pam => pam.Suspend), PropertyReflectionHelper.GetPropertyType<Destination, bool>(dummyDestination, pam => pam.Suspend));
					// Float1 to Float3 are selected as double?, at ordinals 8 to 10.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Destination, double?>(dummyDestination, pam => pam.Float1), PropertyReflectionHelper.GetPropertyType<Destination, double?>(dummyDestination, pam => pam.Float1));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Destination, double?>(dummyDestination, pam => pam.Float2), PropertyReflectionHelper.GetPropertyType<Destination, double?>(dummyDestination, pam => pam.Float2));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Destination, double?>(dummyDestination, pam => pam.Float3), PropertyReflectionHelper.GetPropertyType<Destination, double?>(dummyDestination, pam => pam.Float3));
					// Date1 to Date3 are selected as DateTime?, at ordinals 11 to 13.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Destination, DateTime?>(dummyDestination, pam => pam.Date1), PropertyReflectionHelper.GetPropertyType<Destination, DateTime?>(dummyDestination, pam => pam.Date1));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Destination, DateTime?>(dummyDestination, pam => pam.Date2), PropertyReflectionHelper.GetPropertyType<Destination, DateTime?>(dummyDestination, pam => pam.Date2));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Destination, DateTime?>(dummyDestination, pam => pam.Date3), PropertyReflectionHelper.GetPropertyType<Destination, DateTime?>(dummyDestination, pam => pam.Date3));
					// The literal Location column is at ordinal 14. MatchId at 15 is the last
					// column, which mirrors the Origin layout.
					dataTable.Columns.Add(@"Location", typeof(SqlGeometry));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Destination, string>(dummyDestination, pam => pam.MatchId), PropertyReflectionHelper.GetPropertyType<Destination, string>(dummyDestination, pam => pam.MatchId));
					break;
				// The Result layout has 14 columns. The case label refers to the entities Result
				// through the alias at the top of the file.
				case DBTables.Result:
					Result dummyResult = new Result();
					// ResultHeaderId and ResultId are non-nullable ints at ordinals 0 and 1.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Result, int>(dummyResult, pam => pam.ResultHeaderId), PropertyReflectionHelper.GetPropertyType<Result, int>(dummyResult, pam => pam.ResultHeaderId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Result, int>(dummyResult, pam => pam.ResultId), PropertyReflectionHelper.GetPropertyType<Result, int>(dummyResult, pam => pam.ResultId));
					// OriginHeaderId, OriginId, DestinationHeaderId and DestinationId are selected
					// as int?. A result row can therefore carry no origin or destination
					// reference. They take ordinals 2 to 5.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Result, int?>(dummyResult, pam => pam.OriginHeaderId), PropertyReflectionHelper.GetPropertyType<Result, int?>(dummyResult, pam => pam.OriginHeaderId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Result, int?>(dummyResult, pam => pam.OriginId), PropertyReflectionHelper.GetPropertyType<Result, int?>(dummyResult, pam => pam.OriginId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Result, int?>(dummyResult, pam => pam.DestinationHeaderId), PropertyReflectionHelper.GetPropertyType<Result, int?>(dummyResult, pam => pam.DestinationHeaderId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Result, int?>(dummyResult, pam => pam.DestinationId), PropertyReflectionHelper.GetPropertyType<Result, int?>(dummyResult, pam => pam.DestinationId));
					// TotalJourneyWaitingTime, TotalJourneyDistance and TotalJourneyTime are
					// selected as double?, at ordinals 6 to 8.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Result, double?>(dummyResult, pam => pam.TotalJourneyWaitingTime), PropertyReflectionHelper.GetPropertyType<Result, double?>(dummyResult, pam => pam.TotalJourneyWaitingTime));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Result, double?>(dummyResult, pam => pam.TotalJourneyDistance), PropertyReflectionHelper.GetPropertyType<Result, double?>(dummyResult, pam => pam.TotalJourneyDistance));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Result, double?>(dummyResult, pam => pam.TotalJourneyTime), PropertyReflectionHelper.GetPropertyType<Result, double?>(dummyResult, pam => pam.TotalJourneyTime));
					// IsDirectWalk is selected as bool?, which allows a third, absent state
					// besides true and false. It sits at ordinal 9.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Result, bool?>(dummyResult, pam => pam.IsDirectWalk), PropertyReflectionHelper.GetPropertyType<Result, bool?>(dummyResult, pam => pam.IsDirectWalk));
					// Location is added at ordinal 10, in the middle of the layout. The three
					// columns after it take ordinals 11 to 13.
					dataTable.Columns.Add(@"Location", typeof(SqlGeometry));
					// NumberOfInterchanges is an int? at 11. The next two lines add
					// TotalWaitingTime and TotalWalkingTime as double? at 12 and 13.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Result, int?>(dummyResult, pam => pam.NumberOfInterchanges), PropertyReflectionHelper.GetPropertyType<Result, int?>(dummyResult, pam => pam.NumberOfInterchanges));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Result, double?>(dummyResult, pam => pam.TotalWaitingTime), PropertyReflectionHelper.GetPropertyType<Result, double?>(dummyResult, pam => pam.TotalWaitingTime));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Result, double?>(dummyResult, pam => pam.TotalWalkingTime), PropertyReflectionHelper.GetPropertyType<Result, double?>(dummyResult, pam => pam.TotalWalkingTime));
					break;
				// The Service layout has 22 columns, added in the order of the Add calls from
				// PTNetworkId at 0 to WheelchairVehicleEquipmentId at 21. It has no geometry
				// column.
				case DBTables.Service:
					Service dummyService = new Service();
					// PTNetworkId and ServiceId are selected as int and open the layout.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, int>(dummyService, pam => pam.PTNetworkId), PropertyReflectionHelper.GetPropertyType<Service, int>(dummyService, pam => pam.PTNetworkId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, int>(dummyService, pam => pam.ServiceId), PropertyReflectionHelper.GetPropertyType<Service, int>(dummyService, pam => pam.ServiceId));
					// Number, OperatorId, OperatorLegalName, HeadSign, NameOnVehicle,
					// NumberOnVehicle, Notes and Route are all string columns, at ordinals 2 to 9.
					// Number and NumberOnVehicle are selected as string, not as numbers.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, string>(dummyService, pam => pam.Number), PropertyReflectionHelper.GetPropertyType<Service, string>(dummyService, pam => pam.Number));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, string>(dummyService, pam => pam.OperatorId), PropertyReflectionHelper.GetPropertyType<Service, string>(dummyService, pam => pam.OperatorId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, string>(dummyService, pam => pam.OperatorLegalName), PropertyReflectionHelper.GetPropertyType<Service, string>(dummyService, pam => pam.OperatorLegalName));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, string>(dummyService, pam => pam.HeadSign), PropertyReflectionHelper.GetPropertyType<Service, string>(dummyService, pam => pam.HeadSign));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, string>(dummyService, pam => pam.NameOnVehicle), PropertyReflectionHelper.GetPropertyType<Service, string>(dummyService, pam => pam.NameOnVehicle));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, string>(dummyService, pam => pam.NumberOnVehicle), PropertyReflectionHelper.GetPropertyType<Service, string>(dummyService, pam => pam.NumberOnVehicle));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, string>(dummyService, pam => pam.Notes), PropertyReflectionHelper.GetPropertyType<Service, string>(dummyService, pam => pam.Notes));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, string>(dummyService, pam => pam.Route), PropertyReflectionHelper.GetPropertyType<Service, string>(dummyService, pam => pam.Route));
					// VehicleType is an int at ordinal 10.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, int>(dummyService, pam => pam.VehicleType), PropertyReflectionHelper.GetPropertyType<Service, int>(dummyService, pam => pam.VehicleType));
					// ImportedDate is selected as non-nullable DateTime, while LastUpdatedDate on
					// the next line is DateTime?. Only the update date can be missing on the
					// selector side.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, DateTime>(dummyService, pam => pam.ImportedDate), PropertyReflectionHelper.GetPropertyType<Service, DateTime>(dummyService, pam => pam.ImportedDate));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, DateTime?>(dummyService, pam => pam.LastUpdatedDate), PropertyReflectionHelper.GetPropertyType<Service, DateTime?>(dummyService, pam => pam.LastUpdatedDate));
					// Suspend is a bool at 13. Description, VehicleTypeCode and
					// WheelchairAccessible are strings at 14 to 16. WheelchairAccessible holds
					// text, not a bool.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, bool>(dummyService, pam => pam.Suspend), PropertyReflectionHelper.GetPropertyType<Service, bool>(dummyService, pam => pam.Suspend));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, string>(dummyService, pam => pam.Description), PropertyReflectionHelper.GetPropertyType<Service, string>(dummyService, pam => pam.Description));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, string>(dummyService, pam => pam.VehicleTypeCode), PropertyReflectionHelper.GetPropertyType<Service, string>(dummyService, pam => pam.VehicleTypeCode));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, string>(dummyService, pam => pam.WheelchairAccessible), PropertyReflectionHelper.GetPropertyType<Service, string>(dummyService, pam => pam.WheelchairAccessible));
					// The last five columns, ordinals 17 to 21, are int? references to the related
					// assistance, facility-set and equipment records. A null value leaves that
					// reference empty.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, int?>(dummyService, pam => pam.ServiceAssistanceServiceId), PropertyReflectionHelper.GetPropertyType<Service, int?>(dummyService, pam => pam.ServiceAssistanceServiceId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, int?>(dummyService, pam => pam.ServiceServiceFacilitySetId), PropertyReflectionHelper.GetPropertyType<Service, int?>(dummyService, pam => pam.ServiceServiceFacilitySetId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, int?>(dummyService, pam => pam.AccessVehicleEquipmentId), PropertyReflectionHelper.GetPropertyType<Service, int?>(dummyService, pam => pam.AccessVehicleEquipmentId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, int?>(dummyService, pam => pam.VehiclePassengerInfoEquipmentId), PropertyReflectionHelper.GetPropertyType<Service, int?>(dummyService, pam => pam.VehiclePassengerInfoEquipmentId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Service, int?>(dummyService, pam => pam.WheelchairVehicleEquipmentId), PropertyReflectionHelper.GetPropertyType<Service, int?>(dummyService, pam => pam.WheelchairVehicleEquipmentId));

					break;
				// The ServiceAssistanceService layout has 21 columns. Its own id is an int at 0,
				// and eight descriptive string columns take ordinals 1 to 8.
				case DBTables.ServiceAssistanceService:
					ServiceAssistanceService dummyServiceAssistanceService = new ServiceAssistanceService();
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, int>(dummyServiceAssistanceService, pam => pam.ServiceAssistanceServiceId), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, int>(dummyServiceAssistanceService, pam => pam.ServiceAssistanceServiceId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.AssistanceServiceType), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.AssistanceServiceType));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.AssistanceAvailability), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.AssistanceAvailability));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.AccessibilityTrainedStaff), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.AccessibilityTrainedStaff));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Name), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Name));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Staffing), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Staffing));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.AccessibilityTools), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.AccessibilityTools));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Languages), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Languages));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.EmergencyServices), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.EmergencyServices));
					// ServiceId and PTNetworkId come after the descriptive strings, at ordinals 9
					// and 10, not at the start as in the Service layout.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, int>(dummyServiceAssistanceService, pam => pam.ServiceId), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, int>(dummyServiceAssistanceService, pam => pam.ServiceId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, int>(dummyServiceAssistanceService, pam => pam.PTNetworkId), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, int>(dummyServiceAssistanceService, pam => pam.PTNetworkId));
					// The weekday columns here, Monday to Sunday at ordinals 11 to 17, are
					// strings. This differs from the bool weekday columns of DRTRoute.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Monday), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Monday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Tuesday), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Tuesday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Wednesday), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Wednesday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Thursday), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Thursday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Friday), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Friday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Saturday), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Saturday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Sunday), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.Sunday));
					// StartTime, EndTime and DayOffset are all selected as string, at ordinals 18
					// to 20. No time or number type is applied to them by this schema.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.StartTime), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.StartTime));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.EndTime), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.EndTime));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.DayOffset), PropertyReflectionHelper.GetPropertyType<ServiceAssistanceService, string>(dummyServiceAssistanceService, pam => pam.DayOffset));

					break;
				// The TripHeaderAssistanceService layout follows the ServiceAssistanceService
				// layout column for column. The only change is that the own id and the parent
				// reference are trip-header based, so it also has 21 columns.
				case DBTables.TripHeaderAssistanceService:
					TripHeaderAssistanceService dummyTripHeaderAssistanceService = new TripHeaderAssistanceService();
					// TripHeaderAssistanceServiceId is the int at ordinal 0. The eight descriptive
					// strings that follow match the service variant in order.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, int>(dummyTripHeaderAssistanceService, pam => pam.TripHeaderAssistanceServiceId), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, int>(dummyTripHeaderAssistanceService, pam => pam.TripHeaderAssistanceServiceId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.AssistanceServiceType), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.AssistanceServiceType));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.AssistanceAvailability), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.AssistanceAvailability));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.AccessibilityTrainedStaff), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.AccessibilityTrainedStaff));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Name), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Name));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Staffing), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Staffing));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.AccessibilityTools), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.AccessibilityTools));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Languages), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Languages));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.EmergencyServices), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.EmergencyServices));
					// TripHeaderId at ordinal 9 takes the place of ServiceId in the service
					// variant. PTNetworkId follows at 10.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, int>(dummyTripHeaderAssistanceService, pam => pam.TripHeaderId), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, int>(dummyTripHeaderAssistanceService, pam => pam.TripHeaderId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, int>(dummyTripHeaderAssistanceService, pam => pam.PTNetworkId), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, int>(dummyTripHeaderAssistanceService, pam => pam.PTNetworkId));
					// The string weekday columns, ordinals 11 to 17, and then StartTime, EndTime
					// and DayOffset at 18 to 20 match the service variant exactly.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Monday), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Monday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Tuesday), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Tuesday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Wednesday), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Wednesday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Thursday), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Thursday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Friday), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Friday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Saturday), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Saturday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Sunday), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.Sunday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.StartTime), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.StartTime));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.EndTime), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.EndTime));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.DayOffset), PropertyReflectionHelper.GetPropertyType<TripHeaderAssistanceService, string>(dummyTripHeaderAssistanceService, pam => pam.DayOffset));

					break;
				// The AccessibilityBooking layout has 8 columns. Id is an int at 0, and
				// BookingMethod, BookingUrl, Note and TelNationalNumber are strings at 1 to 4.
				// ServiceId is an int at 5, WheelchairBookingRequired is a string at 6, and
				// PTNetworkId is an int at 7.
				case DBTables.AccessibilityBooking:
					AccessibilityBooking dummyAccessibilityBooking = new AccessibilityBooking();
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessibilityBooking, int>(dummyAccessibilityBooking, pam => pam.Id), PropertyReflectionHelper.GetPropertyType<AccessibilityBooking, int>(dummyAccessibilityBooking, pam => pam.Id));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessibilityBooking, string>(dummyAccessibilityBooking, pam => pam.BookingMethod), PropertyReflectionHelper.GetPropertyType<AccessibilityBooking, string>(dummyAccessibilityBooking, pam => pam.BookingMethod));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessibilityBooking, string>(dummyAccessibilityBooking, pam => pam.BookingUrl), PropertyReflectionHelper.GetPropertyType<AccessibilityBooking, string>(dummyAccessibilityBooking, pam => pam.BookingUrl));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessibilityBooking, string>(dummyAccessibilityBooking, pam => pam.Note), PropertyReflectionHelper.GetPropertyType<AccessibilityBooking, string>(dummyAccessibilityBooking, pam => pam.Note));
					// TelNationalNumber is selected as string, so the value keeps any leading
					// zeros or symbols instead of being turned into a number.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessibilityBooking, string>(dummyAccessibilityBooking, pam => pam.TelNationalNumber), PropertyReflectionHelper.GetPropertyType<AccessibilityBooking, string>(dummyAccessibilityBooking, pam => pam.TelNationalNumber));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessibilityBooking, int>(dummyAccessibilityBooking, pam => pam.ServiceId), PropertyReflectionHelper.GetPropertyType<AccessibilityBooking, int>(dummyAccessibilityBooking, pam => pam.ServiceId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessibilityBooking, string>(dummyAccessibilityBooking, pam => pam.WheelchairBookingRequired), PropertyReflectionHelper.GetPropertyType<AccessibilityBooking, string>(dummyAccessibilityBooking, pam => pam.WheelchairBookingRequired));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessibilityBooking, int>(dummyAccessibilityBooking, pam => pam.PTNetworkId), PropertyReflectionHelper.GetPropertyType<AccessibilityBooking, int>(dummyAccessibilityBooking, pam => pam.PTNetworkId));
					break;
				// The ServiceServiceFacilitySet layout has 11 columns. Its id is an int at 0,
				// eight string facility columns take ordinals 1 to 8, and ServiceId and
				// PTNetworkId are ints at 9 and 10.
				case DBTables.ServiceServiceFacilitySet:
					ServiceServiceFacilitySet dummyServiceServiceFacilitySet = new ServiceServiceFacilitySet();
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceServiceFacilitySet, int>(dummyServiceServiceFacilitySet, pam => pam.ServiceServiceFacilitySetId), PropertyReflectionHelper.GetPropertyType<ServiceServiceFacilitySet, int>(dummyServiceServiceFacilitySet, pam => pam.ServiceServiceFacilitySetId));
					// Each facility column, from CateringFacilityList to ReservationFacilityList,
					// is a single string. This schema sets no format for how several facilities
					// are packed into one value.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceServiceFacilitySet, string>(dummyServiceServiceFacilitySet, pam => pam.CateringFacilityList), PropertyReflectionHelper.GetPropertyType<ServiceServiceFacilitySet, string>(dummyServiceServiceFacilitySet, pam => pam.CateringFacilityList));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceServiceFacilitySet, string>(dummyServiceServiceFacilitySet, pam => pam.FareClasses), PropertyReflectionHelper.GetPropertyType<ServiceServiceFacilitySet, string>(dummyServiceServiceFacilitySet, pam => pam.FareClasses));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceServiceFacilitySet, string>(dummyServiceServiceFacilitySet, pam => pam.NuisanceFacilityList), PropertyReflectionHelper.GetPropertyType<ServiceServiceFacilitySet, string>(dummyServiceServiceFacilitySet, pam => pam.NuisanceFacilityList));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceServiceFacilitySet, string>(dummyServiceServiceFacilitySet, pam => pam.PassengerCommsFacilityList), PropertyReflectionHelper.GetPropertyType<ServiceServiceFacilitySet, string>(dummyServiceServiceFacilitySet, pam => pam.PassengerCommsFacilityList));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceServiceFacilitySet, string>(dummyServiceServiceFacilitySet, pam => pam.SanitaryFacilityList), PropertyReflectionHelper.GetPropertyType<ServiceServiceFacilitySet, string>(dummyServiceServiceFacilitySet, pam => pam.SanitaryFacilityList));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceServiceFacilitySet, string>(dummyServiceServiceFacilitySet, pam => pam.AccommodationFacilityList), PropertyReflectionHelper.GetPropertyType<ServiceServiceFacilitySet, string>(dummyServiceServiceFacilitySet, pam => pam.AccommodationFacilityList));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceServiceFacilitySet, string>(dummyServiceServiceFacilitySet, pam => pam.LuggageCarriageFacilityList), PropertyReflectionHelper.GetPropertyType<ServiceServiceFacilitySet, string>(dummyServiceServiceFacilitySet, pam => pam.LuggageCarriageFacilityList));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceServiceFacilitySet, string>(dummyServiceServiceFacilitySet, pam => pam.ReservationFacilityList), PropertyReflectionHelper.GetPropertyType<ServiceServiceFacilitySet, string>(dummyServiceServiceFacilitySet, pam => pam.ReservationFacilityList));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceServiceFacilitySet, int>(dummyServiceServiceFacilitySet, pam => pam.ServiceId), PropertyReflectionHelper.GetPropertyType<ServiceServiceFacilitySet, int>(dummyServiceServiceFacilitySet, pam => pam.ServiceId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<ServiceServiceFacilitySet, int>(dummyServiceServiceFacilitySet, pam => pam.PTNetworkId), PropertyReflectionHelper.GetPropertyType<ServiceServiceFacilitySet, int>(dummyServiceServiceFacilitySet, pam => pam.PTNetworkId));
					break;
				// The TripHeaderServiceFacilitySet layout follows the service facility set. It has
				// the same eight string facility columns in the same order, but uses its own id at
				// 0 and TripHeaderId at 9 in place of ServiceId.
				case DBTables.TripHeaderServiceFacilitySet:
					TripHeaderServiceFacilitySet dummyTripHeaderServiceFacilitySet = new TripHeaderServiceFacilitySet();
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderServiceFacilitySet, int>(dummyTripHeaderServiceFacilitySet, pam => pam.TripHeaderServiceFacilitySetId), PropertyReflectionHelper.GetPropertyType<TripHeaderServiceFacilitySet, int>(dummyTripHeaderServiceFacilitySet, pam => pam.TripHeaderServiceFacilitySetId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderServiceFacilitySet, string>(dummyTripHeaderServiceFacilitySet, pam => pam.CateringFacilityList), PropertyReflectionHelper.GetPropertyType<TripHeaderServiceFacilitySet, string>(dummyTripHeaderServiceFacilitySet, pam => pam.CateringFacilityList));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderServiceFacilitySet, string>(dummyTripHeaderServiceFacilitySet, pam => pam.FareClasses), PropertyReflectionHelper.GetPropertyType<TripHeaderServiceFacilitySet, string>(dummyTripHeaderServiceFacilitySet, pam => pam.FareClasses));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderServiceFacilitySet, string>(dummyTripHeaderServiceFacilitySet, pam => pam.NuisanceFacilityList), PropertyReflectionHelper.GetPropertyType<TripHeaderServiceFacilitySet, string>(dummyTripHeaderServiceFacilitySet, pam => pam.NuisanceFacilityList));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderServiceFacilitySet, string>(dummyTripHeaderServiceFacilitySet, pam => pam.PassengerCommsFacilityList), PropertyReflectionHelper.GetPropertyType<TripHeaderServiceFacilitySet, string>(dummyTripHeaderServiceFacilitySet, pam => pam.PassengerCommsFacilityList));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderServiceFacilitySet, string>(dummyTripHeaderServiceFacilitySet, pam => pam.SanitaryFacilityList), PropertyReflectionHelper.GetPropertyType<TripHeaderServiceFacilitySet, string>(dummyTripHeaderServiceFacilitySet, pam => pam.SanitaryFacilityList));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderServiceFacilitySet, string>(dummyTripHeaderServiceFacilitySet, pam => pam.AccommodationFacilityList), PropertyReflectionHelper.GetPropertyType<TripHeaderServiceFacilitySet, string>(dummyTripHeaderServiceFacilitySet, pam => pam.AccommodationFacilityList));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderServiceFacilitySet, string>(dummyTripHeaderServiceFacilitySet, pam => pam.LuggageCarriageFacilityList), PropertyReflectionHelper.GetPropertyType<TripHeaderServiceFacilitySet, string>(dummyTripHeaderServiceFacilitySet, pam => pam.LuggageCarriageFacilityList));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderServiceFacilitySet, string>(dummyTripHeaderServiceFacilitySet, pam => pam.ReservationFacilityList), PropertyReflectionHelper.GetPropertyType<TripHeaderServiceFacilitySet, string>(dummyTripHeaderServiceFacilitySet, pam => pam.ReservationFacilityList));
					// TripHeaderId and PTNetworkId close the layout as ints at ordinals 9 and 10.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderServiceFacilitySet, int>(dummyTripHeaderServiceFacilitySet, pam => pam.TripHeaderId), PropertyReflectionHelper.GetPropertyType<TripHeaderServiceFacilitySet, int>(dummyTripHeaderServiceFacilitySet, pam => pam.TripHeaderId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeaderServiceFacilitySet, int>(dummyTripHeaderServiceFacilitySet, pam => pam.PTNetworkId), PropertyReflectionHelper.GetPropertyType<TripHeaderServiceFacilitySet, int>(dummyTripHeaderServiceFacilitySet, pam => pam.PTNetworkId));
					break;
				// The AccessVehicleEquipment layout has 28 columns. Id is an int at 0 and
				// PTNetworkId is an int at the last ordinal, 27. Every column between them is a
				// string.
				case DBTables.AccessVehicleEquipment:
					AccessVehicleEquipment dummyAccessVehicleEquipment = new AccessVehicleEquipment();
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, int>(dummyAccessVehicleEquipment, pam => pam.Id), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, int>(dummyAccessVehicleEquipment, pam => pam.Id));
					// LowFloor, Hoist, Ramp and AutomaticDoors are strings rather than bools.
					// HoistOperatingRadius, RampBearingCapacity, NumberOfSteps, BoardingHeight,
					// GapToPlatform and the access-area width and height are strings rather than
					// numbers. Rows must supply text values for all of them.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.LowFloor), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.LowFloor));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Hoist), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Hoist));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.HoistOperatingRadius), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.HoistOperatingRadius));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Ramp), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Ramp));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.RampBearingCapacity), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.RampBearingCapacity));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.NumberOfSteps), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.NumberOfSteps));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.BoardingHeight), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.BoardingHeight));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.GapToPlatform), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.GapToPlatform));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.WidthOfAccessArea), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.WidthOfAccessArea));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.HeightOfAccessArea), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.HeightOfAccessArea));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.AutomaticDoors), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.AutomaticDoors));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.SuitableFor), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.SuitableFor));
					// AssistanceNeeded, AssistedBoardingLocation, GuideDogsAllowed and Name take
					// ordinals 13 to 16, just before the weekday block.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.AssistanceNeeded), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.AssistanceNeeded));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.AssistedBoardingLocation), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.AssistedBoardingLocation));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.GuideDogsAllowed), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.GuideDogsAllowed));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Name), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Name));
					// Monday to Sunday at 17 to 23, then StartTime, EndTime and DayOffset at 24 to
					// 26, repeat the string scheduling columns used by the assistance layouts.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Monday), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Monday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Tuesday), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Tuesday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Wednesday), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Wednesday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Thursday), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Thursday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Friday), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Friday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Saturday), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Saturday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Sunday), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.Sunday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.StartTime), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.StartTime));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.EndTime), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.EndTime));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.DayOffset), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, string>(dummyAccessVehicleEquipment, pam => pam.DayOffset));
					// PTNetworkId comes last here. In Service, Stop and the route and trip layouts
					// it comes first.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<AccessVehicleEquipment, int>(dummyAccessVehicleEquipment, pam => pam.PTNetworkId), PropertyReflectionHelper.GetPropertyType<AccessVehicleEquipment, int>(dummyAccessVehicleEquipment, pam => pam.PTNetworkId));
					break;
				// The VehiclePassengerInfoEquipment layout has 15 columns. Id is at 0,
				// PassengerInfo, AccessibilityInfo and Name are strings at 1 to 3, the string
				// weekday columns are at 4 to 10, and the string StartTime, EndTime and DayOffset
				// columns are at 11 to 13. PTNetworkId is the int at 14.
				case DBTables.VehiclePassengerInfoEquipment:
					VehiclePassengerInfoEquipment dummyVehiclePassengerInfoEquipment = new VehiclePassengerInfoEquipment();
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<VehiclePassengerInfoEquipment, int>(dummyVehiclePassengerInfoEquipment, pam => pam.Id), PropertyReflectionHelper.GetPropertyType<VehiclePassengerInfoEquipment, int>(dummyVehiclePassengerInfoEquipment, pam => pam.Id));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.PassengerInfo), PropertyReflectionHelper.GetPropertyType<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.PassengerInfo));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.AccessibilityInfo), PropertyReflectionHelper.GetPropertyType<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.AccessibilityInfo));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.Name), PropertyReflectionHelper.GetPropertyType<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.Name));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.Monday), PropertyReflectionHelper.GetPropertyType<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.Monday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.Tuesday), PropertyReflectionHelper.GetPropertyType<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.Tuesday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.Wednesday), PropertyReflectionHelper.GetPropertyType<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.Wednesday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.Thursday), PropertyReflectionHelper.GetPropertyType<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.Thursday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.Friday), PropertyReflectionHelper.GetPropertyType<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.Friday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.Saturday), PropertyReflectionHelper.GetPropertyType<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.Saturday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.Sunday), PropertyReflectionHelper.GetPropertyType<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.Sunday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.StartTime), PropertyReflectionHelper.GetPropertyType<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.StartTime));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.EndTime), PropertyReflectionHelper.GetPropertyType<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.EndTime));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.DayOffset), PropertyReflectionHelper.GetPropertyType<VehiclePassengerInfoEquipment, string>(dummyVehiclePassengerInfoEquipment, pam => pam.DayOffset));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<VehiclePassengerInfoEquipment, int>(dummyVehiclePassengerInfoEquipment, pam => pam.PTNetworkId), PropertyReflectionHelper.GetPropertyType<VehiclePassengerInfoEquipment, int>(dummyVehiclePassengerInfoEquipment, pam => pam.PTNetworkId));

					break;
				// The WheelchairVehicleEquipment layout has 20 columns. Id is at 0, eight
				// descriptive strings take 1 to 8, the weekday columns take 9 to 15, and
				// StartTime, EndTime and DayOffset take 16 to 18. PTNetworkId is the int at 19.
				case DBTables.WheelchairVehicleEquipment:
					WheelchairVehicleEquipment dummyWheelchairVehicleEquipment = new WheelchairVehicleEquipment();
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, int>(dummyWheelchairVehicleEquipment, pam => pam.Id), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, int>(dummyWheelchairVehicleEquipment, pam => pam.Id));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.SuitableFor), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.SuitableFor));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.BookingRequired), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.BookingRequired));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.Name), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.Name));
					// NumberOfWheelChairAreas is selected as string, not int. A count is therefore
					// stored as text in this column.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.NumberOfWheelChairAreas), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.NumberOfWheelChairAreas));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.WidthOfAccessArea), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.WidthOfAccessArea));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.HeightOfAccessArea), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.HeightOfAccessArea));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.WheelchairTurningCircle), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.WheelchairTurningCircle));
					// BookingNumber is a string at ordinal 8 and is the last descriptive column
					// before the weekday block.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.BookingNumber), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.BookingNumber));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.Monday), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.Monday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.Tuesday), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.Tuesday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.Wednesday), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.Wednesday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.Thursday), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.Thursday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.Friday), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.Friday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.Saturday), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.Saturday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.Sunday), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.Sunday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.StartTime), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.StartTime));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.EndTime), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.EndTime));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.DayOffset), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, string>(dummyWheelchairVehicleEquipment, pam => pam.DayOffset));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<WheelchairVehicleEquipment, int>(dummyWheelchairVehicleEquipment, pam => pam.PTNetworkId), PropertyReflectionHelper.GetPropertyType<WheelchairVehicleEquipment, int>(dummyWheelchairVehicleEquipment, pam => pam.PTNetworkId));

					break;
				// The StopAccessibility layout has 23 columns. Id is at 0 and eleven string
				// attributes take 1 to 11. The string weekday columns take 12 to 18, StartTime,
				// EndTime and DayOffset take 19 to 21, and PTNetworkId is the int at 22.
				case DBTables.StopAccessibility:
					StopAccessibility dummyStopAccessibility = new StopAccessibility();
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, int>(dummyStopAccessibility, pam => pam.Id), PropertyReflectionHelper.GetPropertyType<StopAccessibility, int>(dummyStopAccessibility, pam => pam.Id));
					// The access flags, from MobilityImpairedAccess to VisualSignsAvailable, are
					// strings rather than bools, as in the vehicle equipment layouts.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.MobilityImpairedAccess), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.MobilityImpairedAccess));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.ServicesAtStopAreNormallyAccessible), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.ServicesAtStopAreNormallyAccessible));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.Note), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.Note));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.WheelchairAccess), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.WheelchairAccess));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.StepFreeAccess), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.StepFreeAccess));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.EscalatorFreeAccess), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.EscalatorFreeAccess));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.LiftFreeAccess), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.LiftFreeAccess));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.AudibleSignalsAvailable), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.AudibleSignalsAvailable));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.VisualSignsAvailable), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.VisualSignsAvailable));
					// OperatorRef and InfoUrl are free-text string columns at ordinals 10 and 11.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.OperatorRef), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.OperatorRef));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.InfoUrl), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.InfoUrl));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.Monday), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.Monday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.Tuesday), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.Tuesday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.Wednesday), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.Wednesday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.Thursday), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.Thursday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.Friday), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.Friday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.Saturday), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.Saturday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.Sunday), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.Sunday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.StartTime), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.StartTime));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.EndTime), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.EndTime));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, string>(dummyStopAccessibility, pam => pam.DayOffset), PropertyReflectionHelper.GetPropertyType<StopAccessibility, string>(dummyStopAccessibility, pam => pam.DayOffset));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<StopAccessibility, int>(dummyStopAccessibility, pam => pam.PTNetworkId), PropertyReflectionHelper.GetPropertyType<StopAccessibility, int>(dummyStopAccessibility, pam => pam.PTNetworkId));

					break;
				// The Stop layout has 7 columns: PTNetworkId at 0, StopId at 1, Code, Name and
				// Town as strings at 2 to 4, Suspend as a bool at 5, and Location at 6.
				case DBTables.Stop:
					Stop dummyStop = new Stop();
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Stop, int>(dummyStop, pam => pam.PTNetworkId), PropertyReflectionHelper.GetPropertyType<Stop, int>(dummyStop, pam => pam.PTNetworkId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Stop, int>(dummyStop, pam => pam.StopId), PropertyReflectionHelper.GetPropertyType<Stop, int>(dummyStop, pam => pam.StopId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Stop, string>(dummyStop, pam => pam.Code), PropertyReflectionHelper.GetPropertyType<Stop, string>(dummyStop, pam => pam.Code));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Stop, string>(dummyStop, pam => pam.Name), PropertyReflectionHelper.GetPropertyType<Stop, string>(dummyStop, pam => pam.Name));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Stop, string>(dummyStop, pam => pam.Town), PropertyReflectionHelper.GetPropertyType<Stop, string>(dummyStop, pam => pam.Town));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<Stop, bool>(dummyStop, pam => pam.Suspend), PropertyReflectionHelper.GetPropertyType<Stop, bool>(dummyStop, pam => pam.Suspend));
					// Location is added by literal name as SqlGeometry and is the last column, as
					// in the Census layout.
					dataTable.Columns.Add(@"Location", typeof(SqlGeometry));
					break;
				// RouteDirection is the smallest layout, with 3 columns: PTNetworkId and
				// RouteDirectionId as ints, then Name as a string.
				case DBTables.RouteDirection:
					RouteDirection dummyRouteDirection = new RouteDirection();
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RouteDirection, int>(dummyRouteDirection, pam => pam.PTNetworkId), PropertyReflectionHelper.GetPropertyType<RouteDirection, int>(dummyRouteDirection, pam => pam.PTNetworkId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RouteDirection, int>(dummyRouteDirection, pam => pam.RouteDirectionId), PropertyReflectionHelper.GetPropertyType<RouteDirection, int>(dummyRouteDirection, pam => pam.RouteDirectionId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RouteDirection, string>(dummyRouteDirection, pam => pam.Name), PropertyReflectionHelper.GetPropertyType<RouteDirection, string>(dummyRouteDirection, pam => pam.Name));
					break;
				// The RouteHeader layout has 8 columns. PTNetworkId and RouteHeaderId are ints at
				// 0 and 1. ServiceId and RouteDirectionId are int? at 2 and 3, so a header may
				// lack either link. Code is a string at 4, NumberOfStops is an int? at 5,
				// Description is a string at 6 and Suspend is a bool at 7.
				case DBTables.RouteHeader:
					RouteHeader dummyRouteHeader = new RouteHeader();
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RouteHeader, int>(dummyRouteHeader, pam => pam.PTNetworkId), PropertyReflectionHelper.GetPropertyType<RouteHeader, int>(dummyRouteHeader, pam => pam.PTNetworkId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RouteHeader, int>(dummyRouteHeader, pam => pam.RouteHeaderId), PropertyReflectionHelper.GetPropertyType<RouteHeader, int>(dummyRouteHeader, pam => pam.RouteHeaderId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RouteHeader, int?>(dummyRouteHeader, pam => pam.ServiceId), PropertyReflectionHelper.GetPropertyType<RouteHeader, int?>(dummyRouteHeader, pam => pam.ServiceId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RouteHeader, int?>(dummyRouteHeader, pam => pam.RouteDirectionId), PropertyReflectionHelper.GetPropertyType<RouteHeader, int?>(dummyRouteHeader, pam => pam.RouteDirectionId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RouteHeader, string>(dummyRouteHeader, pam => pam.Code), PropertyReflectionHelper.GetPropertyType<RouteHeader, string>(dummyRouteHeader, pam => pam.Code));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RouteHeader, int?>(dummyRouteHeader, pam => pam.NumberOfStops), PropertyReflectionHelper.GetPropertyType<RouteHeader, int?>(dummyRouteHeader, pam => pam.NumberOfStops));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RouteHeader, string>(dummyRouteHeader, pam => pam.Description), PropertyReflectionHelper.GetPropertyType<RouteHeader, string>(dummyRouteHeader, pam => pam.Description));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RouteHeader, bool>(dummyRouteHeader, pam => pam.Suspend), PropertyReflectionHelper.GetPropertyType<RouteHeader, bool>(dummyRouteHeader, pam => pam.Suspend));
					break;
				// The RouteStop layout has 5 columns. PTNetworkId and RouteStopId are ints at 0
				// and 1, and the other three are int?.
				case DBTables.RouteStop:
					RouteStop dummyRouteStop = new RouteStop();
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RouteStop, int>(dummyRouteStop, pam => pam.PTNetworkId), PropertyReflectionHelper.GetPropertyType<RouteStop, int>(dummyRouteStop, pam => pam.PTNetworkId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RouteStop, int>(dummyRouteStop, pam => pam.RouteStopId), PropertyReflectionHelper.GetPropertyType<RouteStop, int>(dummyRouteStop, pam => pam.RouteStopId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RouteStop, int?>(dummyRouteStop, pam => pam.RouteHeaderId), PropertyReflectionHelper.GetPropertyType<RouteStop, int?>(dummyRouteStop, pam => pam.RouteHeaderId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RouteStop, int?>(dummyRouteStop, pam => pam.StopId), PropertyReflectionHelper.GetPropertyType<RouteStop, int?>(dummyRouteStop, pam => pam.StopId));
					// StopSequence is selected as int?, so this schema does not require a position
					// for a stop. The order within a route is carried by this value, not by where
					// the row sits in the table.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RouteStop, int?>(dummyRouteStop, pam => pam.StopSequence), PropertyReflectionHelper.GetPropertyType<RouteStop, int?>(dummyRouteStop, pam => pam.StopSequence));
					break;
				// The TripHeader layout has 18 columns. PTNetworkId and TripHeaderId are ints at 0
				// and 1, RouteHeaderId is an int? at 2, and Code is a string at 3.
				case DBTables.TripHeader:
					TripHeader dummyTripHeader = new TripHeader();
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeader, int>(dummyTripHeader, pam => pam.PTNetworkId), PropertyReflectionHelper.GetPropertyType<TripHeader, int>(dummyTripHeader, pam => pam.PTNetworkId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeader, int>(dummyTripHeader, pam => pam.TripHeaderId), PropertyReflectionHelper.GetPropertyType<TripHeader, int>(dummyTripHeader, pam => pam.TripHeaderId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeader, int?>(dummyTripHeader, pam => pam.RouteHeaderId), PropertyReflectionHelper.GetPropertyType<TripHeader, int?>(dummyTripHeader, pam => pam.RouteHeaderId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeader, string>(dummyTripHeader, pam => pam.Code), PropertyReflectionHelper.GetPropertyType<TripHeader, string>(dummyTripHeader, pam => pam.Code));
					// Monday to Sunday are strings at ordinals 4 to 10. BankHoliday follows at 11
					// as an eighth string column of the same kind.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeader, string>(dummyTripHeader, pam => pam.Monday), PropertyReflectionHelper.GetPropertyType<TripHeader, string>(dummyTripHeader, pam => pam.Monday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeader, string>(dummyTripHeader, pam => pam.Tuesday), PropertyReflectionHelper.GetPropertyType<TripHeader, string>(dummyTripHeader, pam => pam.Tuesday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeader, string>(dummyTripHeader, pam => pam.Wednesday), PropertyReflectionHelper.GetPropertyType<TripHeader, string>(dummyTripHeader, pam => pam.Wednesday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeader, string>(dummyTripHeader, pam => pam.Thursday), PropertyReflectionHelper.GetPropertyType<TripHeader, string>(dummyTripHeader, pam => pam.Thursday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeader, string>(dummyTripHeader, pam => pam.Friday), PropertyReflectionHelper.GetPropertyType<TripHeader, string>(dummyTripHeader, pam => pam.Friday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeader, string>(dummyTripHeader, pam => pam.Saturday), PropertyReflectionHelper.GetPropertyType<TripHeader, string>(dummyTripHeader, pam => pam.Saturday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeader, string>(dummyTripHeader, pam => pam.Sunday), PropertyReflectionHelper.GetPropertyType<TripHeader, string>(dummyTripHeader, pam => pam.Sunday));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeader, string>(dummyTripHeader, pam => pam.BankHoliday), PropertyReflectionHelper.GetPropertyType<TripHeader, string>(dummyTripHeader, pam => pam.BankHoliday));
					// StartDate and EndDate are DateTime? at 12 and 13, so a trip may have no date
					// bounds on the selector side.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeader, DateTime?>(dummyTripHeader, pam => pam.StartDate), PropertyReflectionHelper.GetPropertyType<TripHeader, DateTime?>(dummyTripHeader, pam => pam.StartDate));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeader, DateTime?>(dummyTripHeader, pam => pam.EndDate), PropertyReflectionHelper.GetPropertyType<TripHeader, DateTime?>(dummyTripHeader, pam => pam.EndDate));
					// VehicleType is an int at 14 and Suspend is a bool at 15.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeader, int>(dummyTripHeader, pam => pam.VehicleType), PropertyReflectionHelper.GetPropertyType<TripHeader, int>(dummyTripHeader, pam => pam.VehicleType));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeader, bool>(dummyTripHeader, pam => pam.Suspend), PropertyReflectionHelper.GetPropertyType<TripHeader, bool>(dummyTripHeader, pam => pam.Suspend));
					// The last two columns are int? links, at 16 and 17, to the trip-level
					// assistance service and facility set records built by the
					// TripHeaderAssistanceService and TripHeaderServiceFacilitySet cases.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeader, int?>(dummyTripHeader, pam => pam.TripHeaderAssistanceServiceId), PropertyReflectionHelper.GetPropertyType<TripHeader, int?>(dummyTripHeader, pam => pam.TripHeaderAssistanceServiceId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripHeader, int?>(dummyTripHeader, pam => pam.TripHeaderServiceFacilitySetId), PropertyReflectionHelper.GetPropertyType<TripHeader, int?>(dummyTripHeader, pam => pam.TripHeaderServiceFacilitySetId));
					break;
				// The TripTime layout has 8 columns. PTNetworkId and TripTimeId are ints at 0 and
				// 1, and StopId and TripHeaderId are int? at 2 and 3.
				case DBTables.TripTime:
					TripTime dummyTripTime = new TripTime();
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripTime, int>(dummyTripTime, pam => pam.PTNetworkId), PropertyReflectionHelper.GetPropertyType<TripTime, int>(dummyTripTime, pam => pam.PTNetworkId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripTime, int>(dummyTripTime, pam => pam.TripTimeId), PropertyReflectionHelper.GetPropertyType<TripTime, int>(dummyTripTime, pam => pam.TripTimeId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripTime, int?>(dummyTripTime, pam => pam.StopId), PropertyReflectionHelper.GetPropertyType<TripTime, int?>(dummyTripTime, pam => pam.StopId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripTime, int?>(dummyTripTime, pam => pam.TripHeaderId), PropertyReflectionHelper.GetPropertyType<TripTime, int?>(dummyTripTime, pam => pam.TripHeaderId));
					// DepartureTime and ArrivalTime use short? as the generic argument, at
					// ordinals 4 and 5. Values placed in these columns must fit a 16-bit signed
					// integer, from -32768 to 32767.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripTime, short?>(dummyTripTime, pam => pam.DepartureTime), PropertyReflectionHelper.GetPropertyType<TripTime, short?>(dummyTripTime, pam => pam.DepartureTime));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripTime, short?>(dummyTripTime, pam => pam.ArrivalTime), PropertyReflectionHelper.GetPropertyType<TripTime, short?>(dummyTripTime, pam => pam.ArrivalTime));
					// VehicleType is an int at 6 and StopAccessibilityId is an int? at 7, which
					// links a timing row to an optional stop accessibility record.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripTime, int>(dummyTripTime, pam => pam.VehicleType), PropertyReflectionHelper.GetPropertyType<TripTime, int>(dummyTripTime, pam => pam.VehicleType));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<TripTime, int?>(dummyTripTime, pam => pam.StopAccessibilityId), PropertyReflectionHelper.GetPropertyType<TripTime, int?>(dummyTripTime, pam => pam.StopAccessibilityId));
					break;
				// The RoadNetworkFeature layout has 30 columns. The braces give
				// dummyRoadNetworkFeature its own block scope instead of the scope shared by the
				// whole switch, so that name could be reused elsewhere without a clash.
				case DBTables.RoadNetworkFeature:
					{
						RoadNetworkFeature dummyRoadNetworkFeature = new RoadNetworkFeature();
						// RoadNetworkId and RoadFeatureId are ints at 0 and 1.
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, int>(dummyRoadNetworkFeature, pam => pam.RoadNetworkId), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, int>(dummyRoadNetworkFeature, pam => pam.RoadNetworkId));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, int>(dummyRoadNetworkFeature, pam => pam.RoadFeatureId), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, int>(dummyRoadNetworkFeature, pam => pam.RoadFeatureId));
						// RoadLinkId and USRN are selected as string, at ordinals 2 and 3, even
						// though they are identifiers.
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, string>(dummyRoadNetworkFeature, pam => pam.RoadLinkId), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, string>(dummyRoadNetworkFeature, pam => pam.RoadLinkId));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, string>(dummyRoadNetworkFeature, pam => pam.USRN), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, string>(dummyRoadNetworkFeature, pam => pam.USRN));
						// Code is an int? at 4, while Name and Number on the next lines are
						// strings at 5 and 6. Number holds text here, as in the Service layout.
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, int?>(dummyRoadNetworkFeature, pam => pam.Code), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, int?>(dummyRoadNetworkFeature, pam => pam.Code));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, string>(dummyRoadNetworkFeature, pam => pam.Name), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, string>(dummyRoadNetworkFeature, pam => pam.Name));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, string>(dummyRoadNetworkFeature, pam => pam.Number), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, string>(dummyRoadNetworkFeature, pam => pam.Number));
						// Nature, Direction, Type, AGradeSeparation and BGradeSeparation are int?
						// codes at ordinals 7 to 11. This schema does not say what the numbers
						// mean.
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, int?>(dummyRoadNetworkFeature, pam => pam.Nature), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, int?>(dummyRoadNetworkFeature, pam => pam.Nature));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, int?>(dummyRoadNetworkFeature, pam => pam.Direction), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, int?>(dummyRoadNetworkFeature, pam => pam.Direction));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, int?>(dummyRoadNetworkFeature, pam => pam.Type), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, int?>(dummyRoadNetworkFeature, pam => pam.Type));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, int?>(dummyRoadNetworkFeature, pam => pam.AGradeSeparation), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, int?>(dummyRoadNetworkFeature, pam => pam.AGradeSeparation));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, int?>(dummyRoadNetworkFeature, pam => pam.BGradeSeparation), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, int?>(dummyRoadNetworkFeature, pam => pam.BGradeSeparation));
						// Length is a double? at 12. The next six lines add CarSpeed, CycleSpeed
						// and WalkSpeed, each followed by its Reverse counterpart, at 13 to 18.
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.Length), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.Length));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.CarSpeed), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.CarSpeed));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.ReverseCarSpeed), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.ReverseCarSpeed));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.CycleSpeed), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.CycleSpeed));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.ReverseCycleSpeed), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.ReverseCycleSpeed));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.WalkSpeed), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.WalkSpeed));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.ReverseWalkSpeed), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.ReverseWalkSpeed));
						// Car2 to Car6 each come with a RevCar partner, in the order Car2,
						// RevCar2, Car3, RevCar3 and so on. All are double?, and they take
						// ordinals 19 to 28. For example, RevCar4 is column 24.
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.Car2), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.Car2));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.RevCar2), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.RevCar2));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.Car3), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.Car3));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.RevCar3), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.RevCar3));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.Car4), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.Car4));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.RevCar4), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.RevCar4));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.Car5), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.Car5));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.RevCar5), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.RevCar5));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.Car6), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.Car6));
						dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.RevCar6), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeature, double?>(dummyRoadNetworkFeature, pam => pam.RevCar6));
						// Location is the literal SqlGeometry column at ordinal 29, the last one.
						dataTable.Columns.Add(@"Location", typeof(SqlGeometry));
						// The break sits inside the braces, but it still leaves the switch, as a
						// break in a plain section does.
						break;
					}
				// The RoadNetworkFeatureRestriction layout has 7 columns. RoadNetworkId,
				// RoadFeatureId and RoadFeatureRestrictionId are ints at 0 to 2.
				case DBTables.RoadNetworkFeatureRestriction:
					RoadNetworkFeatureRestriction dummyRoadNetworkFeatureRestriction = new RoadNetworkFeatureRestriction();
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeatureRestriction, int>(dummyRoadNetworkFeatureRestriction, pam => pam.RoadNetworkId), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeatureRestriction, int>(dummyRoadNetworkFeatureRestriction, pam => pam.RoadNetworkId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeatureRestriction, int>(dummyRoadNetworkFeatureRestriction, pam => pam.RoadFeatureId), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeatureRestriction, int>(dummyRoadNetworkFeatureRestriction, pam => pam.RoadFeatureId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeatureRestriction, int>(dummyRoadNetworkFeatureRestriction, pam => pam.RoadFeatureRestrictionId), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeatureRestriction, int>(dummyRoadNetworkFeatureRestriction, pam => pam.RoadFeatureRestrictionId));
					// Instruction and EffectedHead are int? at 3 and 4. SecondLinkId is a string
					// at 5 and SecondLinkEffectedHead is an int? at 6. The second-link columns
					// follow the same id-then-head order as the first link.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeatureRestriction, int?>(dummyRoadNetworkFeatureRestriction, pam => pam.Instruction), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeatureRestriction, int?>(dummyRoadNetworkFeatureRestriction, pam => pam.Instruction));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeatureRestriction, int?>(dummyRoadNetworkFeatureRestriction, pam => pam.EffectedHead), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeatureRestriction, int?>(dummyRoadNetworkFeatureRestriction, pam => pam.EffectedHead));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeatureRestriction, string>(dummyRoadNetworkFeatureRestriction, pam => pam.SecondLinkId), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeatureRestriction, string>(dummyRoadNetworkFeatureRestriction, pam => pam.SecondLinkId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<RoadNetworkFeatureRestriction, int?>(dummyRoadNetworkFeatureRestriction, pam => pam.SecondLinkEffectedHead), PropertyReflectionHelper.GetPropertyType<RoadNetworkFeatureRestriction, int?>(dummyRoadNetworkFeatureRestriction, pam => pam.SecondLinkEffectedHead));
					break;
				// The JourneyBreakDowns layout has 5 columns: JourneyBreakDownId, ResultHeaderId
				// and ResultId as ints, then JourneyType and JourneyTime. The enum member is
				// plural while the entity type is singular, so the table is named
				// "[JourneyBreakDowns]".
				case DBTables.JourneyBreakDowns:
					// This case uses var and the lambda parameter x, while the others use explicit
					// types and pam. The schema built is the same either way.
					var dummyJourneyBreakDown = new JourneyBreakDown();
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<JourneyBreakDown, int>(dummyJourneyBreakDown, x => x.JourneyBreakDownId), PropertyReflectionHelper.GetPropertyType<JourneyBreakDown, int>(dummyJourneyBreakDown, x => x.JourneyBreakDownId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<JourneyBreakDown, int>(dummyJourneyBreakDown, x => x.ResultHeaderId), PropertyReflectionHelper.GetPropertyType<JourneyBreakDown, int>(dummyJourneyBreakDown, x => x.ResultHeaderId));
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<JourneyBreakDown, int>(dummyJourneyBreakDown, x => x.ResultId), PropertyReflectionHelper.GetPropertyType<JourneyBreakDown, int>(dummyJourneyBreakDown, x => x.ResultId));
					// The generic argument is the JourneyType type itself, so the selector returns
					// the property's own enum-like type rather than a number or a string.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<JourneyBreakDown, JourneyType>(dummyJourneyBreakDown, x => x.JourneyType), PropertyReflectionHelper.GetPropertyType<JourneyBreakDown, JourneyType>(dummyJourneyBreakDown, x => x.JourneyType));
					// JourneyTime is a non-nullable double and is the last column, at ordinal 4.
					dataTable.Columns.Add(PropertyReflectionHelper.GetPropertyName<JourneyBreakDown, double>(dummyJourneyBreakDown, x => x.JourneyTime), PropertyReflectionHelper.GetPropertyType<JourneyBreakDown, double>(dummyJourneyBreakDown, x => x.JourneyTime));
					break;
				// Any DBTables value without a case ends here, including numeric values with no
				// named member. The exception carries "tableName" as its parameter name. The
				// counter has already been reset and the table already named, but the table is
				// dropped and never returned.
				default:
					throw new ArgumentOutOfRangeException("tableName");
			}

			// The table returned has a full schema and no rows. Every later row must match this
			// column count, order and types.
			return dataTable;
		}


	}
}
