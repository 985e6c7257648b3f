using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Privora.IO.Contract.Exceptions.TicketMachine;
using Privora.IO.Contract.Model.TicketMachine;
using Privora.IO.Core.Importers.Tabular;

namespace Privora.IO.Core.Importers.TicketMachine
{
    /// <summary>
    /// Reads a ticket-machine workbook into a Service: the inbound and outbound sheets list the
    /// stops (stage id, stop name, NaPTAN code, one stop a row), every other sheet not named in
    /// notFareSheets is a fare chart. Problems found go to Exceptions and reading goes on.
    /// </summary>
    public abstract class BaseReader : ExcelImporter
    {
        private readonly string _inboundSheet;
        private readonly string _outboundSheet;
        private readonly HashSet<string> _notFareSheets;
        private readonly HashSet<string> _naptanStops;

        protected BaseReader(string filename, string inboundSheet, string outboundSheet, IEnumerable<string> notFareSheets, HashSet<string> naptanStops)
            : base(filename)
        {
            _inboundSheet = SheetName(inboundSheet);
            _outboundSheet = SheetName(outboundSheet);
            _notFareSheets = new HashSet<string>((notFareSheets ?? Enumerable.Empty<string>()).Select(SheetName), StringComparer.OrdinalIgnoreCase);
            _naptanStops = naptanStops;
            Exceptions = new List<Exception>();
        }

        /// <summary>
        /// The problems found in the workbook
        /// </summary>
        public List<Exception> Exceptions { get; }

        /// <summary>
        /// The workbook file name without its folder
        /// </summary>
        public string FileName => Path.GetFileName(Filename);

        /// <summary>
        /// Reads the stops and the fare charts of the workbook. Stage ids of the stops are the
        /// only valid stage ids in the fare charts.
        /// </summary>
        /// <returns>the service named after the file</returns>
        public Service Read()
        {
            Exceptions.Clear();
            var service = new Service(Path.GetFileNameWithoutExtension(Filename));
            var sheets = GetDataHoldersNames();
            foreach (var sheet in sheets)
            {
                if (SheetName(sheet).Equals(_inboundSheet, StringComparison.OrdinalIgnoreCase))
                    service.InboundStops = ReadStops(sheet);
                else if (SheetName(sheet).Equals(_outboundSheet, StringComparison.OrdinalIgnoreCase))
                    service.OutboundStops = ReadStops(sheet);
            }

            var validStageIds = new HashSet<int>(service.InboundStops.Concat(service.OutboundStops).Select(s => s.StageId));
            var fareSheets = sheets.Where(s => !new[] { _inboundSheet, _outboundSheet }.Contains(SheetName(s), StringComparer.OrdinalIgnoreCase)
                                               && !_notFareSheets.Contains(SheetName(s)));
            foreach (var fares in ReadFares(fareSheets.ToList(), validStageIds))
                service.Fares[fares.Key] = fares.Value;
            return service;
        }

        /// <summary>
        /// Reads the fare charts of the given sheets, keyed by sheet name
        /// </summary>
        protected abstract Dictionary<string, Dictionary<int, Dictionary<int, int>>> ReadFares(IEnumerable<string> sheets, HashSet<int> validStageIds);

        /// <summary>
        /// Finds the row and column of the first fare stage in a fare chart
        /// </summary>
        protected abstract KeyValuePair<int, int> FindFareStartingPoint(DataTable dt);

        /// <summary>
        /// A chart holds each fare once, below its diagonal; the fare back the other way is the same.
        /// </summary>
        /// <param name="fares">from stage, to stage and fare</param>
        protected void UpdateFares(Dictionary<int, Dictionary<int, int>> fares)
        {
            foreach (var from in fares.ToList())
            {
                foreach (var to in from.Value.Where(t => t.Key != from.Key && fares.ContainsKey(t.Key)).ToList())
                {
                    if (!fares[to.Key].ContainsKey(from.Key))
                        fares[to.Key].Add(from.Key, to.Value);
                }
            }
        }

        private List<Stop> ReadStops(string sheet)
        {
            var stops = new List<Stop>();
            var dt = GetRows(sheet, -1);
            if (dt == null || dt.Rows.Count == 0 || dt.Columns.Count < 3)
            {
                Exceptions.Add(new EmptySheetException(FileName, sheet));
                return stops;
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                var stage = dt.Rows[i][0].ToString();
                var naptan = dt.Rows[i][2].ToString();
                // a first cell that is no number is a heading
                if (!int.TryParse(stage, out int stageId))
                    continue;
                if (_naptanStops != null && !_naptanStops.Contains(naptan))
                {
                    Exceptions.Add(new InvalidCellException(FileName, sheet, "NaPTAN code - not found", i, 2, naptan));
                    continue;
                }
                stops.Add(new Stop { StageId = stageId, Name = dt.Rows[i][1].ToString(), NaptanCode = naptan });
            }
            return stops;
        }

        private static string SheetName(string sheet)
        {
            return (sheet ?? string.Empty).Replace("$", string.Empty).Replace("'", string.Empty);
        }
    }
}
