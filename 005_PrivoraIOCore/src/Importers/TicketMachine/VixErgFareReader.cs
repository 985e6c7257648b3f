/*
 * Reads the same triangular fare layout as the Ticketer reader into sheet name, from-stage,
 * to-stage and fare, but finds the table by searching for a cell that reads Stage. Rows are read
 * to the end of the sheet, and to-stages are the first run of digits in each column's diagonal
 * cell. A repeated from-stage is reported as an invalid stage id. Problems go to Exceptions, and
 * the cell or row is skipped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Privora.IO.Contract.Exceptions.TicketMachine;
using PointMap;

namespace Privora.IO.Core.Importers.TicketMachine
{
    public class VixErgFareReader : BaseReader
    {
        public VixErgFareReader(string filename, string inboundSheet, string outboundSheet, IEnumerable<string> notFareSheets, HashSet<string> naptanStops) : base(filename, inboundSheet, outboundSheet, notFareSheets, naptanStops)
        {
        }

      protected override Dictionary<string, Dictionary<int, Dictionary<int, int>>> ReadFares(IEnumerable<string> sheets, HashSet<int> validStageIds)
        {
            Dictionary<string, Dictionary<int, Dictionary<int, int>>> retVal = new Dictionary<string, Dictionary<int, Dictionary<int, int>>>();
            foreach (string sheetName in sheets)
                {
                    Dictionary<int, Dictionary<int, int>> fares = new Dictionary<int, Dictionary<int, int>>();
                    DataTable dt = GetRows(sheetName, -1);

                    // At most one row means there is no fare table, so the sheet is recorded as
                    // empty.
                    if (dt == null || dt.Rows.Count <= 1)
                    {
                        Exceptions.Add(new EmptySheetException(FileName, sheetName));
                        continue;
                    }

                    KeyValuePair<int, int> startingPoint = FindFareStartingPoint(dt);
                    int i = startingPoint.Key;
                    int j = startingPoint.Value;
                    for (; i < dt.Rows.Count; i++)
                {
                    string from = dt.Rows[i][0].ToString();

                    //find stage id
                    int stage;
                    int.TryParse(from, out stage);
                    // A zero or unparsable value, an id outside validStageIds, and a repeat of an
                    // earlier row all produce the same invalid stage id entry.
                    if (stage == 0 || !validStageIds.Contains(stage) || fares.ContainsKey(stage))
                    {
                        Exceptions.Add(new InvalidStageIdException(Filename, sheetName, i, 0, from));
                        continue;
                    }

                    fares.Add(stage, new Dictionary<int, int>());
                    // With a start of (3,2) and i = 5, jj runs from 2 to 4, reading to-stages from
                    // rows 3, 4 and 5 of columns 2, 3 and 4, and fares from columns 2 and 3 of row
                    // 5.
                    for (int jj = j; jj < j + (i - startingPoint.Key)+1; jj++)
                        {
                            var rgx = new Regex(@"\d+");
                            
                            // Any digits count here, so Stop 7 gives 7, while a cell with no
                            // digits gives an empty string and then a to-stage of 0.
                            from = rgx.Match(dt.Rows[i - (i-startingPoint.Key) + (jj-j)][jj].ToString()).Value;

                            int toStage;
                            int.TryParse(from, out toStage);
              
                        
                        if (toStage == 0 || !validStageIds.Contains(toStage))
                        {
                            Exceptions.Add(new InvalidStageIdException(Filename, sheetName, i - (i - startingPoint.Key) + (jj - j), jj, from));
                            continue;
                        }

                        // Reaching the diagonal for row i stores the stage against itself with a
                        // fare of 0.
                        if (jj == j+(i- startingPoint.Key))
                        {
                            fares[stage].Add(toStage, 0);
                            continue;
                        }

                        from = dt.Rows[i][jj].ToString();

                        if (!from.IsNumeric() && stage != toStage)
                        {
                            Exceptions.Add(new InvalidCellException(FileName, sheetName, "Fare Price - not a number", i, jj, from));
                            continue;
                        }

                        if (string.IsNullOrEmpty(from))
                            {
                                Exceptions.Add(new InvalidCellException(FileName, sheetName, "Fare Price - Empty Cell", i, jj, from));
                                continue;
                            }

                        // A numeric cell that is not a whole number is recorded and skipped
                        // before the range checks below run.
                        int fare = 0;
                        if (from.IsNumeric() && !int.TryParse(from, out fare))
                        {
                            Exceptions.Add(new InvalidCellException(FileName, sheetName, "Fare Price - not a whole number", i, jj, from));
                            continue;
                        }

                        if (fare > 1000)
                        {
                            Exceptions.Add(new InvalidCellException(FileName, sheetName, "Fare Price > 1000", i, jj, from));
                            continue;
                        }

                        if (fare < 0)
                        {
                            Exceptions.Add(new InvalidCellException(FileName, sheetName, "Fare Price < 0", i, jj, from));
                            continue;
                        }
                        fares[stage].Add(toStage, fare);
                    }
                }

                // The stored key drops $ and ' from the sheet name; for example, 'Outbound$'
                // becomes Outbound.
                if (fares.Any())
                    {
                        UpdateFares(fares);
                        retVal.Add(sheetName.Replace("$", string.Empty).Replace("'", string.Empty), fares);
                    }
                }
            return retVal;
        }

        protected override KeyValuePair<int, int> FindFareStartingPoint(DataTable dt)
        {
            // Scans row by row for the first cell that reads exactly Stage, and returns the row
            // below it and the column two to its right; for example, Stage at row 2, column 0
            // gives (3, 2).
            int x = 0;
            int y = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    if (dt.Rows[i][j].ToString() != "Stage") continue;
                    x = i+1;
                    y = j + 2;
                    break;
                }
                // A match always gives x of at least 1 and y of at least 2, so (0,0) is returned
                // only when no Stage cell exists. Reading then starts at row 0, column 0.
                if (x != 0 && y != 0)
                    break;
            }
            return new KeyValuePair<int, int>(x, y);
        }
    }
}
