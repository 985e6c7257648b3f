/*
 * Writes two fixed-width ATCO-CIF files and checks that CifHelper.GetCifStops returns each stop
 * code called at by their live journeys exactly once across both files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Privora.IO.Core.Helper.CIF;
using Xunit;

namespace Privora.IO.Core.Tests
{
    public class CifStopsTests
    {
        private const string Header = "ATCO-CIF0500test                            ";

        [Fact]
        public void GetCifStopsListsTheStopsOfAllFilesOnce()
        {
            // A GUID-named folder keeps each run's files apart from any other run.
            var folder = Path.Combine(Path.GetTempPath(), "cif-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var first = Path.Combine(folder, "a.cif");
            var second = Path.Combine(folder, "b.cif");
            // Each QS journey header is followed by its QO origin, QI intermediate and QT
            // terminating calls, whose stop code follows the two-letter record type.
            File.WriteAllLines(first, new[]
            {
                Header,
                "QSNABCD1     20250106202512311111100  X5        Coach           O",
                "QO1800A1      0800   T1F0",
                "QI1800A2      08050807B   T0F0",
                "QT1800A3      0817   T1F0"
            });
            File.WriteAllLines(second, new[]
            {
                Header,
                "QSNABCD2     20250106202512311111100  X6        Coach           I",
                "QO1800A3      0900   T1F0",
                "QT1800A4      0910   T1F0",
                // A deleted journey's calls are not read.
                "QSDABCD3     20250106202512311111100  X6        Coach           I",
                "QO1800ZZ      1000   T1F0",
                "QT1800A4      1010   T1F0"
            });

            try
            {
                var stops = CifHelper.GetCifStops(new List<string> { first, second });

                // 1800A3 and 1800A4 occur in both files but are listed once, and 1800ZZ from the
                // deleted journey is absent.
                Assert.Equal(new[] { "1800A1", "1800A2", "1800A3", "1800A4" }, stops.OrderBy(x => x));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
