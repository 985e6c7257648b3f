/*
 * Builds one workbook per fare-chart layout, with shared Inbound and Outbound stop sheets, reads
 * each through its fare reader and checks that both give the same stages and fare tables that hold
 * both ways. Each test instance gets its own temporary folder, which Dispose deletes afterwards.
 * Bad cells, unknown stage ids and a blank sheet must each come back in the reader's Exceptions
 * list instead of stopping the read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Privora.IO.Contract.Exceptions.TicketMachine;
using Privora.IO.Core.Importers.TicketMachine;
using Xunit;

namespace Privora.IO.Core.Tests
{
    public class FareReaderTests : IDisposable
    {
        /// <summary>
        /// Stop codes handed to both readers; the Inbound sheet's N1 to N3 are all in it.
        /// </summary>
        private static readonly HashSet<string> Naptan = new HashSet<string> { "N1", "N2", "N3" };
        /// <summary>
        /// xUnit makes a new instance per test, so each test writes into a fresh folder.
        /// </summary>
        private readonly string _folder = TestFiles.NewFolder();

        private static readonly (string, object[][]) Inbound = ("Inbound", new[]
        {
            new object[] { "Stage", "Stop", "NaPTAN" }, new object[] { 1, "Town", "N1" }, new object[] { 2, "Mill", "N2" }, new object[] { 3, "Park", "N3" }
        });

        /// <summary>
        /// Has no heading row, unlike Inbound, and lists the stages in reverse order.
        /// </summary>
        private static readonly (string, object[][]) Outbound = ("Outbound", new[]
        {
            new object[] { 3, "Park", "N3" }, new object[] { 2, "Mill", "N2" }, new object[] { 1, "Town", "N1" }
        });

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void TicketerAndVixErgChartsGiveFaresBothWaysAndReportBadSheets()
        {
            // After the workbook come the inbound and outbound sheet names, the sheets to skip and
            // the known stop codes; Notes is skipped, so its text makes no report. Each chart row
            // puts the stage first, its fares next and the stop label last.
            var ticketer = new TicketerFareReader(TestFiles.Workbook(Path.Combine(_folder, "ticketer.xlsx"), Inbound, Outbound,
                ("Adult fares", new[] { new object[] { "Adult" }, new object[] { 1, "Town (1)" }, new object[] { 2, 150, "Mill (2)" }, new object[] { 3, 200, 120, "Park (3)" }, new object[] { "Service 12" } }),
                ("Child", new[] { new object[] { "Child" }, new object[] { 1, "Town (1)" }, new object[] { 2, "free", "Mill (2)" }, new object[] { 7, 100, 60, "Park (3)" } }),
                ("Blank", new[] { new object[] { "nothing yet" } }),
                ("Notes", new[] { new object[] { "not a chart" }, new object[] { "at all" } }),
                ("Senior", new[] { new object[] { "Senior" }, new object[] { 1, "Town (1)" }, new object[] { 2, 1.5, "Mill (2)" } })),
                "Inbound", "Outbound", new[] { "Notes" }, Naptan);
            // These charts start after heading rows and carry the stop name after the stage; no
            // sheet is skipped.
            var vixErg = new VixErgFareReader(TestFiles.Workbook(Path.Combine(_folder, "vixerg.xlsx"), Inbound, Outbound,
                ("Adult fares", new[] { new object[] { "Fare table" }, new object[] { "Stage", "Stop" }, new object[] { 1, "Town", "1 Town" }, new object[] { 2, "Mill", 150, "2 Mill" }, new object[] { 3, "Park", 200, 120, "3 Park" } }),
                ("Child", new[] { new object[] { "Stage", "Stop" }, new object[] { 1, "Town", "1 Town" }, new object[] { 2, "Mill", 1500, "2 Mill" } }),
                ("Senior", new[] { new object[] { "Stage", "Stop" }, new object[] { 1, "Town", "1 Town" }, new object[] { 2, "Mill", 1.5, "2 Mill" } })),
                "Inbound", "Outbound", new string[0], Naptan);

            foreach (var service in new[] { ticketer.Read(), vixErg.Read() })
            {
                Assert.Equal(new[] { 1, 2, 3 }, service.InboundStops.Select(s => s.StageId));
                var adult = service.Fares["Adult fares"];
                // The Adult row 3, 200, 120 gives 3 to 1 = 200 and 3 to 2 = 120, read both ways,
                // and each stage to itself is 0.
                Assert.Equal(new Dictionary<int, int> { { 1, 0 }, { 2, 150 }, { 3, 200 } }, adult[1]);
                Assert.Equal(new Dictionary<int, int> { { 1, 150 }, { 2, 0 }, { 3, 120 } }, adult[2]);
                Assert.Equal(new Dictionary<int, int> { { 1, 200 }, { 2, 120 }, { 3, 0 } }, adult[3]);
                // The rejected cell leaves stage 2 of Child with only its own zero fare, and the
                // stage 7 row adds nothing.
                Assert.Equal(new[] { 0 }, service.Fares["Child"][2].Values);
            }

            // Assert.Collection fixes both count and order: the empty-sheet report comes first
            // although Blank follows Child in the workbook. Row and column are zero-based
            // positions in the sheet's rows, so (2, 1) is the cell after the stage id in the third
            // row. Stage 7 is not one of the stops, and the trailing Service 12 row in Adult adds
            // no report.
            Assert.Collection(ticketer.Exceptions,
                e => Assert.IsType<EmptySheetException>(e),
                e => Assert.Equal((2, 1, "free"), (((InvalidCellException)e).Row, ((InvalidCellException)e).Column, ((InvalidCellException)e).Value)),
                e => Assert.Equal("7", Assert.IsType<InvalidStageIdException>(e).Value),
                e => Assert.Equal((2, 1, "1.5"), (((InvalidCellException)e).Row, ((InvalidCellException)e).Column, ((InvalidCellException)e).Value)));
            // A fare that is not a whole number is reported, not thrown.
            Assert.Collection(vixErg.Exceptions,
                e => Assert.Contains("> 1000", Assert.IsType<InvalidCellException>(e).Message),
                e => Assert.Equal("1.5", Assert.IsType<InvalidCellException>(e).Value));
        }
    }
}
