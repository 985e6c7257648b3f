/*
 * Reads a triangular fare table from each given sheet into a map of sheet name, then from-stage,
 * then to-stage to fare. The table is fixed to start at row 1, column 1. Each row names its
 * from-stage in column 0, and each column takes its to-stage from the number in parentheses in
 * that column's diagonal cell. Bad or missing cells are added to Exceptions and skipped, and each
 * sheet that yields any stage is passed to UpdateFares before it is stored.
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
    public class TicketerFareReader : BaseReader
    {
        public TicketerFareReader(string filename, string inboundSheet, string outboundSheet, IEnumerable<string> notFareSheets, HashSet<string> naptanStops) : base(filename, inboundSheet, outboundSheet, notFareSheets, naptanStops)
        {
        }

        protected override Dictionary<string, Dictionary<int, Dictionary<int, int>>> ReadFares(IEnumerable<string> sheets, HashSet<int> validStageIds)
            {
                Dictionary<string, Dictionary<int, Dictionary<int, int>>> retVal = new Dictionary<string, Dictionary<int, Dictionary<int, int>>>();
            foreach (string sheetName in sheets)
                {
                    Dictionary<int, Dictionary<int, int>> fares = new Dictionary<int, Dictionary<int, int>>();
                    DataTable dt = GetRows(sheetName, -1);

                    // A sheet with at most one row holds no fares and is recorded as empty.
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

                    // A first cell containing Service marks the end of this sheet's fare table.
                    if (from.Contains("Service"))
                        break;

                    //find stage id
                    int stage;
                    int.TryParse(from, out stage);
                    // A failed parse leaves stage at 0, so text and a literal 0 are both rejected
                    // here.
                    if (stage == 0 || !validStageIds.Contains(stage))
                    {
                        Exceptions.Add(new InvalidStageIdException(Filename, sheetName, i, 0, from));
                        continue;
                    }

                    
                    // A duplicate from-stage in the first column is recorded and its row skipped.
                    if (fares.ContainsKey(stage))
                    {
                        Exceptions.Add(new InvalidCellException(FileName, sheetName, "Stage Id - duplicate", i, 0, from));
                        continue;
                    }
                    fares.Add(stage, new Dictionary<int, int>());
                    Regex rgx = new Regex("(?<=\\()\\d+(?=\\))");
                    // Row i covers columns from j through its own diagonal. With a start of (1,1)
                    // and i = 3, jj runs from 1 to 3, taking to-stages from rows 1, 2 and 3 of
                    // columns 1, 2 and 3, and fares from row 3.
                    for (int jj = j; jj < j + (i - startingPoint.Key) + 1; jj++)
                    {
                        // The row index reduces to startingPoint.Key + (jj - j), which is the
                        // diagonal cell of column jj; for example, Depot (12) yields 12.
                        bool match = rgx.IsMatch(dt.Rows[i - (i - startingPoint.Key) + (jj - j)][jj].ToString());
                        from = rgx.Match(dt.Rows[i - (i - startingPoint.Key) + (jj - j)][jj].ToString()).Value;

                        int toStage;
                        int.TryParse(from, out toStage);
              
                        if (toStage == 0 || !validStageIds.Contains(toStage))
                        {
                            Exceptions.Add(new InvalidStageIdException(Filename, sheetName, i - (i - startingPoint.Key) + (jj - j), jj, from));
                            continue;
                        }

                        // The diagonal cell pairs the stage with itself and is stored as a fare of
                        // 0.
                        if (jj == j + (i - startingPoint.Key))
                        {
                            fares[stage].Add(toStage, 0);
                            continue;
                        }

                        from = dt.Rows[i][jj].ToString();

                        // A non-numeric fare is rejected unless its row and its column name the
                        // same stage.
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

                // Any from-stage key counts, even one whose to-stage map stayed empty. The stored
                // key drops $ and ' from the sheet name, so 'Inbound$' becomes Inbound, and two
                // sheets that reduce to one name make Add throw.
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
            // The table position is fixed, not searched for.
            return new KeyValuePair<int, int>(1,1);
        }
    }
}
