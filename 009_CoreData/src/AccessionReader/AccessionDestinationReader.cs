/*
 * Reads destination sets and their points from a password-opened access file into
 * ODHeader<DestinationContract> objects. The constructor lists the columns each of the two tables
 * must have, and CheckStructure tests the file against that list. ReadHeaders returns only the id
 * and name of every set. ReadTables pulls the rows for chosen set ids, and Convert turns those two
 * tables into headers, attaching each point to the header whose id matches its DestinationSetID.
 * ReadTables and Convert share a dictionary keyed by AccessionTableNames, and Convert reads
 * exactly the two keys that ReadTables fills.
 */
using Core.Contract.Interfaces.AccessionReader;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Privora.IO.Contract;
using Core.Common.Enumerations;
using Core.Contract.Spitfire;

namespace Core.Data.AccessionReader
{
    public class AccessionDestinationReader:AccessionReader<ODHeader<DestinationContract>>, IAccessionDestinationReader
    {
        public AccessionDestinationReader(string path, string password)
            :base(path, password)
        {
            // Required column names per table. CheckStructure demands every listed name and
            // ignores extra columns. Convert reads these same names by indexer, so a name removed
            // from this list but still read in Convert would throw there instead of failing the
            // structure check.
            this.ShouldHaveColumns = new Dictionary<AccessionTableNames, IList<string>>()
            {
                {AccessionTableNames.tbl_Destinations, new List<string>
                    {"YCoord", "XCoord", "Float01", "Float02", "Float03", "DestinationSetID", "DestinationID", "Date01",
                    "Date02", "Date03", "DestinationDescription", "Str01", "Str02", "Str03", "DestinationName"}},
                {AccessionTableNames.tbl_DestinationSets, new List<string>
                    {"DestinationSetID", "DestinationSetDescription", "DestinationSetName"}}
            };
        }

        public override IList<ODHeader<DestinationContract>> ReadHeaders()
        {
            this.CheckHeaderExists();

            // Builds one header per row of the sets table, with no description and no points. The
            // direct cast to int throws if the id holds a null or non-int value, whereas Convert
            // skips such rows instead.
            return AccessFileImporter.GetRows(AccessionTableNames.tbl_DestinationSets.ToString()).Rows.Cast<DataRow>()
                .Select(dataRow => new ODHeader<DestinationContract>()
                {
                    Name = dataRow["DestinationSetName"].ToString(),
                    HeaderId = (int)dataRow["DestinationSetId"],
                }).ToList();
        }

        protected  override IDictionary<AccessionTableNames, DataTable> ReadTables(IList<int> ids)
        {
            // Both tables are filtered to the requested set ids, e.g. ids {3,7} gives
            // "DestinationSetID in (3,7)". CopyToDataTable throws when no row matches, so every id
            // must exist in the sets table; sets without points give an empty points table.
            var destinations = AccessFileImporter.GetRows(AccessionTableNames.tbl_Destinations.ToString());
            // Kept in a variable so its length can be tested before copying. Clone gives an empty
            // table with the same columns, so Convert still finds the tbl_Destinations key and
            // simply adds no points.
            var destinationRows = destinations.Select($"DestinationSetID in ({string.Join(",", ids)})");
            return new Dictionary<AccessionTableNames, DataTable>
            {
                {AccessionTableNames.tbl_DestinationSets, AccessFileImporter.GetRows(AccessionTableNames.tbl_DestinationSets.ToString()).Select($"DestinationSetID in ({string.Join(",", ids)})").CopyToDataTable()},
                {AccessionTableNames.tbl_Destinations, destinationRows.Length > 0 ? destinationRows.CopyToDataTable() : destinations.Clone()}
             };
        }

        protected override IList<ODHeader<DestinationContract>> Convert(IDictionary<AccessionTableNames, DataTable> tables)
        {
            var headersTable = tables[AccessionTableNames.tbl_DestinationSets];
            var result = new List<ODHeader<DestinationContract>>();

            for (var i = 0; i < headersTable.Rows.Count; i++)
            {
                // Set rows whose id does not parse as an int are skipped, so any points pointing
                // at them later find no header and are dropped too.
                if (!int.TryParse(headersTable.Rows[i]["DestinationSetID"].ToString(), out var sid)) continue;
                var destinationHeader = new ODHeader<DestinationContract>
                {
                    Description = headersTable.Rows[i]["DestinationSetDescription"].ToString(),
                    Name = headersTable.Rows[i]["DestinationSetName"].ToString(),
                    HeaderId = sid
                };
                result.Add(destinationHeader);
            }

            var pointsTable = tables[AccessionTableNames.tbl_Destinations];

            for (var i = 0; i < pointsTable.Rows.Count; i++)
            {
                // A point needs both coordinates and both ids. If any of the four fails to parse,
                // the row is skipped silently; for example, an empty XCoord makes TryParse return
                // false and no point is built.
                if (!double.TryParse(pointsTable.Rows[i]["YCoord"].ToString(), out var yCoord)
                    || !double.TryParse(pointsTable.Rows[i]["XCoord"].ToString(), out var xCoord)
                    || !int.TryParse(pointsTable.Rows[i]["DestinationSetID"].ToString(), out var ttHeaderId)
                    || !int.TryParse(pointsTable.Rows[i]["DestinationID"].ToString(), out var ttPointId))
                    continue;
                // Empty dates become DateTime.MinValue and empty floats become 0. A non-empty
                // value that does not parse makes DateTime.Parse or double.Parse throw, which ends
                // the whole conversion rather than skipping the row.
                var destinationContract = new DestinationContract()
                {
                    YCoord = yCoord,
                    XCoord = xCoord,
                    Date1 = string.IsNullOrEmpty(pointsTable.Rows[i]["Date01"].ToString()) ? DateTime.MinValue : DateTime.Parse(pointsTable.Rows[i]["Date01"].ToString()),
                    Date2 = string.IsNullOrEmpty(pointsTable.Rows[i]["Date02"].ToString()) ? DateTime.MinValue : DateTime.Parse(pointsTable.Rows[i]["Date02"].ToString()),
                    Date3 = string.IsNullOrEmpty(pointsTable.Rows[i]["Date03"].ToString()) ? DateTime.MinValue : DateTime.Parse(pointsTable.Rows[i]["Date03"].ToString()),
                    Description = pointsTable.Rows[i]["DestinationDescription"].ToString(),
                    DestinationHeaderId = ttHeaderId,
                    Float1 = string.IsNullOrEmpty(pointsTable.Rows[i]["Float01"].ToString()) ? 0 : double.Parse(pointsTable.Rows[i]["Float01"].ToString()),
                    Float2 = string.IsNullOrEmpty(pointsTable.Rows[i]["Float02"].ToString()) ? 0 : double.Parse(pointsTable.Rows[i]["Float02"].ToString()),
                    Float3 = string.IsNullOrEmpty(pointsTable.Rows[i]["Float03"].ToString()) ? 0 : double.Parse(pointsTable.Rows[i]["Float03"].ToString()),
                    Str1 = pointsTable.Rows[i]["Str01"].ToString(),
                    Str2 = pointsTable.Rows[i]["Str02"].ToString(),
                    Str3 = pointsTable.Rows[i]["Str03"].ToString(),
                    Name = pointsTable.Rows[i]["DestinationName"].ToString(),
                    DestinationId = ttPointId,
                };

                // Linear search over all headers for each point. When two headers share an id,
                // only the first one receives the point. A point whose set is not in result is
                // discarded.
                var header = result.Where(h => h.HeaderId == destinationContract.DestinationHeaderId).ToArray();
                if (header.Any())
                {
                    header.First().Points.Add(destinationContract);
                }
            }
            return result;
        }

        protected override bool CheckStructure()
        {
            // Both tables must exist before their columns are read, so a missing table returns
            // false rather than throwing.
            if (!AccessFileImporter.GetDataHoldersNames().Contains(AccessionTableNames.tbl_Destinations.ToString())
                || !AccessFileImporter.GetDataHoldersNames().Contains(AccessionTableNames.tbl_DestinationSets.ToString()))
                return false;

            var pointsColumns = AccessFileImporter.GetColumnsNames(AccessionTableNames.tbl_Destinations.ToString());
            var headersColumns = AccessFileImporter.GetColumnsNames(AccessionTableNames.tbl_DestinationSets.ToString());

            // Each required name must appear in the file's column list; column order and extra
            // columns do not matter.
            var pointsOk = ShouldHaveColumns[AccessionTableNames.tbl_Destinations].All(pointsColumns.Contains);
            var headersOk = ShouldHaveColumns[AccessionTableNames.tbl_DestinationSets].All(headersColumns.Contains);

            return pointsOk & headersOk;
        }
    }
}
