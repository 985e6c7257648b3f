/*
 * Tests the import-side helpers: copying a shapefile's DBF under a short name into a temp folder,
 * guessing coordinate columns from a preview table, the wizard argument objects for PT and road
 * network imports, the projection-needed check, the calculation option source, and numeric
 * conversion of demographic columns. Shapefiles are written into a per-instance temp folder, and
 * each DBF copy is recorded so Dispose removes the folder and the copies' directories. The option
 * source test resolves IPTNetworkService through StructureMap's ObjectFactory, whose configuration
 * Initialize replaces globally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Core.Common.Enumerations;
using Core.Contract.Helpers;
using Core.Contract.ImportingSources;
using Core.Contract.Interfaces.Spitfire;
using Core.Contract.Params;
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.Args;
using Core.Contract.Spitfire.DataTransferObjects;
using Privora.IO.Contract.CIF.Lite;
using StructureMap;
using ThinkGeo.Core;
using Xunit;

namespace Core.Contract.Tests
{
    public class ImportAndWizardTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own GUID-named folder
        /// and tests that write the same file names do not collide.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        private readonly List<string> copies = new List<string>();

        public void Dispose()
        {
            Directory.Delete(folder, true);
            // Copies are made under TempFolderHelper.Folder rather than under folder, so each
            // copy's own directory is deleted separately.
            copies.ForEach(c => Directory.Delete(Path.GetDirectoryName(c), true));
        }

        /// <summary>
        /// Only the .dbf is written, with the given text as its whole content. The returned path is
        /// the matching .shp, which is never created.
        /// </summary>
        private string WriteShapefile(string subfolder, string name, string dbfContent)
        {
            var directory = Directory.CreateDirectory(Path.Combine(folder, subfolder)).FullName;
            File.WriteAllText(Path.Combine(directory, name + ".dbf"), dbfContent);
            return Path.Combine(directory, name + ".shp");
        }

        private string CopyOf(string shapeFile)
        {
            var copy = TempDbfService.GetDbfFile(shapeFile);
            // Recorded so that Dispose deletes the copy's directory.
            copies.Add(copy);
            return copy;
        }

        [Fact]
        public void DbfIsCopiedUnderAShortNameIntoTheTempFolder()
        {
            var copy = CopyOf(WriteShapefile("a", "roadlinks", "A"));
            // roadlinks is cut to its first six characters, giving roadli.dbf, and the copy's
            // content matches the source.
            Assert.Equal("roadli.dbf", Path.GetFileName(copy));
            Assert.StartsWith(TempFolderHelper.Folder, copy);
            Assert.Equal("A", File.ReadAllText(copy));

            var shortName = WriteShapefile("a", "abc", "S");
            // abc is already short, so the original .dbf path comes back unchanged. A missing file
            // throws FileNotFoundException.
            Assert.Equal(Path.ChangeExtension(shortName, ".dbf"), TempDbfService.GetDbfFile(shortName));
            Assert.Throws<FileNotFoundException>(() => TempDbfService.GetDbfFile(Path.Combine(folder, "none.shp")));
        }

        [Fact]
        public void SameNamedDbfFromAnotherFolderGetsItsOwnCopy()
        {
            var first = CopyOf(WriteShapefile("a", "roadlinks", "A"));
            // Both sources shorten to roadli.dbf. The distinct contents A and B show that the
            // second copy does not overwrite the first.
            var second = CopyOf(WriteShapefile("b", "roadlinks", "B"));
            Assert.Equal("A", File.ReadAllText(first));
            Assert.Equal("B", File.ReadAllText(second));
        }

        /// <summary>
        /// Builds an empty preview table with the given column names and types, then runs
        /// MatchUpColumns so that XColumn and YColumn are set by its guess.
        /// </summary>
        private static ImportingPointBaseSource Preview(params (string Name, Type Type)[] columns)
        {
            var table = new DataTable();
            foreach (var column in columns)
                table.Columns.Add(column.Name, column.Type);
            var source = new ImportingPointBaseSource { PreviewRows = table };
            source.MatchUpColumns();
            return source;
        }

        [Fact]
        public void CoordinateColumnsAreGuessedFromNumericColumns()
        {
            // The string column Postbox is passed over, leaving X and Y as the numeric candidates.
            var source = Preview(("Postbox", typeof(string)), ("X", typeof(double)), ("Y", typeof(double)));
            Assert.Equal("X", source.XColumn);
            Assert.Equal("Y", source.YColumn);
        }

        [Fact]
        public void EastingAndNorthingWinOverOtherNamesHoldingXOrY()
        {
            // Year and Index are numeric, and their names contain y and x, yet Easting and
            // Northing are chosen.
            var source = Preview(("Year", typeof(int)), ("Index", typeof(int)), ("Easting", typeof(double)), ("Northing", typeof(double)));
            Assert.Equal("Easting", source.XColumn);
            Assert.Equal("Northing", source.YColumn);
        }

        [Fact]
        public void WizardArgumentsFollowImportModeDatesAndMaps()
        {
            var pt = new PTNetworkAddingArgs();
            // EndDate defaults to a week after today and follows StartDate, always ending seven
            // days after it.
            Assert.Equal(DateTime.Today.AddDays(7), pt.EndDate);
            pt.StartDate = new DateTime(2024, 3, 1);
            Assert.Equal(new DateTime(2024, 3, 8), pt.EndDate);

            pt.SelectedPTNetwork = new SpitfirePTNetwork { Description = "Buses" };
            pt.SelectedImportType = PTNetworkImportMode.ImportWithDedup;
            Assert.True(pt.DeduplicateServices);
            Assert.Equal("Buses", pt.Description);
            // ImportWithDedup turned on deduplication and took the description from the selected
            // network. ImportWholeFile turns deduplication off and clears both the network and the
            // description.
            pt.SelectedImportType = PTNetworkImportMode.ImportWholeFile;
            Assert.False(pt.DeduplicateServices);
            Assert.Null(pt.SelectedPTNetwork);
            Assert.Equal(string.Empty, pt.Description);

            RoadTypeContract motorway = new RoadTypeContract { Code = 1 }, minor = new RoadTypeContract { Code = 2 };
            var road = new RoadNetworkAddingArgs(new Dictionary<RoadNetworkAddingArgs.RoadNetworkColumns, string>(),
                new Dictionary<string, RoadTypeContract> { { "True", motorway }, { "False", minor } }, new Dictionary<string, RoadDirection>(), 27700, 4326);
            // The road type keys True and False can also be looked up by their first letters, T
            // and F.
            Assert.Same(motorway, road.RoadTypeMapper["T"]);
            Assert.Same(minor, road.RoadTypeMapper["F"]);
            // The last two constructor arguments are the internal and external projection codes,
            // so the external one here is 4326.
            Assert.Equal(4326, road.ExternalProjection);
            // Numeric keys get no letter aliases, so the map keeps exactly its two entries. The
            // column and direction maps may also be passed as null.
            var coded = new RoadNetworkAddingArgs(null, new Dictionary<string, RoadTypeContract> { { "1", motorway }, { "2", minor } }, null);
            Assert.Equal(2, coded.RoadTypeMapper.Count);
        }

        [Theory]
        [InlineData(27700, 27700, true)]
        [InlineData(27700, 0, true)]
        [InlineData(0, 4326, true)]
        [InlineData(27700, 4326, false)]
        public void ProjectionIsAppliedOnlyBetweenTwoDifferentSetCodes(int internalProjection, int externalProjection, bool dontNeed)
        {
            // No projection is needed when the codes are equal or either one is 0. Of these cases,
            // only 27700 to 4326 needs it.
            Assert.Equal(dontNeed, new ProjectionArgs(internalProjection, externalProjection).DontNeedProjectionApply());
        }

        /// <summary>
        /// Answers GetVehicleTypes in place of the PT network service over SQL Server.
        /// </summary>
        public class PTNetworkStandIn : DispatchProxy
        {
            public List<VehicleType> VehicleTypes;

            /// <summary>
            /// DispatchProxy sends every interface call here. Only GetVehicleTypes is answered,
            /// with the VehicleTypes list; any other member throws NotSupportedException naming
            /// that member.
            /// </summary>
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                if (targetMethod.Name == nameof(IPTNetworkService.GetVehicleTypes)) return VehicleTypes;
                throw new NotSupportedException(targetMethod.Name);
            }
        }

        [Fact]
        public void OptionSourceListsTheNetworksVehicleTypesAndSpotsBusOnly()
        {
            // Create returns the proxy typed as the interface, so the double cast through object
            // is needed to reach the proxy class and set its list.
            var service = DispatchProxy.Create<IPTNetworkService, PTNetworkStandIn>();
            ((PTNetworkStandIn)(object)service).VehicleTypes = new List<VehicleType> { VehicleType.Bus, VehicleType.Tram };
            // Initialize replaces the container's whole configuration, so the option source gets
            // this proxy when it resolves IPTNetworkService.
            ObjectFactory.Initialize(x => x.For<IPTNetworkService>().Use(service));

            var options = new BaseCalculationOptionSource { CalculationMode = CalculationMode.OriginToDestination };
            // After Initiate, the network's two vehicle types are listed with both selected.
            options.Initiate(7);
            Assert.Equal("Bus, Tram", options.SelectedPTVehicleTypes);
            Assert.False(options.IsBusOnlySelectedVehicleType);

            // Deselecting Tram, the last entry, leaves only Bus, so the joined text shrinks and
            // the bus-only flag turns true.
            options.PTVehicleTypes.Last().IsSelected = false;
            Assert.Equal("Bus", options.SelectedPTVehicleTypes);
            Assert.True(options.IsBusOnlySelectedVehicleType);
        }

        [Fact]
        public void DemographicColumnsOtherThanTheJoinColumnBecomeNumbers()
        {
            var rows = new DataTable();
            rows.Columns.Add("Zone");
            rows.Columns.Add("People", typeof(object));
            rows.Columns.Add("Cars");
            rows.Rows.Add("E01", "12.5", "n/a");

            // Constructing the params rewrites the table's rows in place. Zone, the join column,
            // is left as it is, People becomes the double 12.5, and unparseable text such as n/a
            // becomes zero.
            new ImportDemographicParams(rows, new List<DemographicField>(), null, new FeatureSourceColumn("ZONE_ID"),
                new FeatureSourceColumn("Zone"), null, true, 27700, 27700);

            // A text column keeps the number as text.
            Assert.Equal(new object[] { "E01", 12.5, "0" }, rows.Rows[0].ItemArray);
        }
    }
}
