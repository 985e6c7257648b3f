/*
 * Builds RoadNetworkFeatureContract lists from three sources: TAB or SHP files read through
 * ThinkGeo layers, feature objects mapped with AutoMapper, and link objects such as PathLink and
 * RoadLink. For files, LoadRoadNetworkFile calls LoadTabOrShp, then ReadFeatures, then the first
 * CastFeatures overload. That overload keeps only features whose code is in the road type mapping,
 * and GetSpeed and GetValidSpeed fill each speed from a mapped column or from the road type
 * default. The other two overloads number features from a caller-supplied start id and report
 * progress through AppMessager under one transaction id. They copy every speed from the road type
 * found by the feature's code. Small helpers also list a file's columns and its extent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Linq;
using Privora.IO.Contract;
using Privora.IO.Contract.GMLRoad;
using Privora.IO.Contract.ITN;
using Core.Common;
using Core.Contract.Extensions;
using Core.Contract.Properties;
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.Args;
using PointMap.Geometry;
using Spitfire.Contract;
using ThinkGeo.Core;

namespace Core.Contract.Helpers
{
    /// <summary>
    /// Stateless helpers: the class is static and holds no fields, so calls depend on each other
    /// only through the ref id counter passed between link conversions.
    /// </summary>
    public  static class SpatialFileReaderHelper
    {
        /// <summary>
        /// Converts file features to contracts in input order and skips any feature whose code has
        /// no entry in args.RoadTypeMapper. Ids start at 1 and rise only for kept features, so five
        /// features with one unmapped code get ids 1 to 4.
        /// </summary>
        public static IEnumerable<RoadNetworkFeatureContract> CastFeatures(List<Feature> features, RoadNetworkAddingArgs args)
        {
            int roadfeatureId = 1;
            // The Code column must be mapped, or this indexer throws before any feature is read;
            // each feature must also hold that column, or the read below throws.
            string typeValue = args.ColumnMapper[RoadNetworkAddingArgs.RoadNetworkColumns.Code];
            List<RoadNetworkFeatureContract> RoadNetworksFeatureContract = new List<RoadNetworkFeatureContract>();
            // Codes are normalised to integer text only until the first code that fails to parse;
            // from then on every later code is used as raw text.
            bool isInteger = true;

         
            foreach (Feature item in features)
            {
                string code = item.ColumnValues[typeValue];
                if (isInteger)
                {
                    try
                    {
                        // With these styles Int32.Parse accepts a decimal point only when the
                        // fraction is zero, and it accepts an exponent, so "12.0" and "1.2E1" both
                        // become "12" to match integer mapping keys; "12.5", "-3" or " 12" throw
                        // and end the normalisation.
                        code = Int32.Parse(code, NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent).ToString();
                    }
                    catch
                    {
                        isInteger = false;
                    }
                }
                // Features whose code is not a mapping key are dropped without any message.
                if (args.RoadTypeMapper.ContainsKey(code))
                {
                    RoadTypeContract roadType = args.RoadTypeMapper[code];
                    string roadLensId = GetStringValue(item.ColumnValues, args.ColumnMapper, RoadNetworkAddingArgs.RoadNetworkColumns.RoadLinkId);
                    // Invalid geometry is repaired first, so the stored WKT and the measured
                    // length come from the same valid shape.
                    Feature itemLine = item.IsGeometryValid() ? item : item.MakeValid();
                    // RoadLinkId falls back to the running feature id as text when the mapped
                    // column is absent or empty, and the id counter advances here, once per kept
                    // feature. Length is measured as a multiline in meters, with the coordinates
                    // taken as meters.
                    RoadNetworkFeatureContract roadNetworkFeatureContract = new RoadNetworkFeatureContract()
                    {
                        RoadLinkId = string.IsNullOrEmpty(roadLensId) ? roadfeatureId.ToString() : roadLensId,
                        RoadFeatureId = roadfeatureId++,
                        Code = roadType.Code,
                        Location = itemLine.GetWellKnownText().ToSqlGeometry(),
                        Length = new MultilineShape(itemLine.GetWellKnownBinary()).GetLength(GeographyUnit.Meter, DistanceUnit.Meter)
                    };
                    // Name and Number are empty strings when their columns are unmapped or missing
                    // from the feature.
                    roadNetworkFeatureContract.Name = GetStringValue(item.ColumnValues, args.ColumnMapper, RoadNetworkAddingArgs.RoadNetworkColumns.Name);
                    roadNetworkFeatureContract.Number = GetStringValue(item.ColumnValues, args.ColumnMapper, RoadNetworkAddingArgs.RoadNetworkColumns.Number);
                    // Direction is read only when a direction mapping was supplied; otherwise
                    // every link is stored as 0. A value the mapping names takes its direction.
                    roadNetworkFeatureContract.Direction = args.DirectionMapper.Any() ? GetDirectionValue(item.ColumnValues, args.ColumnMapper, args.DirectionMapper, RoadNetworkAddingArgs.RoadNetworkColumns.Direction) : 0;
                    // Each speed goes through GetSpeed, so a reverse speed can read its forward
                    // column when the matching both-directions flag is set, and any unmapped speed
                    // takes the road type default.
                    roadNetworkFeatureContract.CarSpeed = GetSpeed(RoadNetworkAddingArgs.RoadNetworkColumns.CarSpeed, args, item.ColumnValues, roadType);
                    roadNetworkFeatureContract.ReverseCarSpeed = GetSpeed(RoadNetworkAddingArgs.RoadNetworkColumns.ReverseCarSpeed, args, item.ColumnValues, roadType);
                    roadNetworkFeatureContract.Car2 = GetSpeed(RoadNetworkAddingArgs.RoadNetworkColumns.Car2, args, item.ColumnValues, roadType);
                    roadNetworkFeatureContract.RevCar2 = GetSpeed(RoadNetworkAddingArgs.RoadNetworkColumns.RevCar2, args, item.ColumnValues, roadType);
                    roadNetworkFeatureContract.Car3 = GetSpeed(RoadNetworkAddingArgs.RoadNetworkColumns.Car3, args, item.ColumnValues, roadType);
                    roadNetworkFeatureContract.RevCar3 = GetSpeed(RoadNetworkAddingArgs.RoadNetworkColumns.RevCar3, args, item.ColumnValues, roadType);
                    roadNetworkFeatureContract.Car4 = GetSpeed(RoadNetworkAddingArgs.RoadNetworkColumns.Car4, args, item.ColumnValues, roadType);
                    roadNetworkFeatureContract.RevCar4 = GetSpeed(RoadNetworkAddingArgs.RoadNetworkColumns.RevCar4, args, item.ColumnValues, roadType);
                    roadNetworkFeatureContract.Car5 = GetSpeed(RoadNetworkAddingArgs.RoadNetworkColumns.Car5, args, item.ColumnValues, roadType);
                    roadNetworkFeatureContract.RevCar5 = GetSpeed(RoadNetworkAddingArgs.RoadNetworkColumns.RevCar5, args, item.ColumnValues, roadType);
                    roadNetworkFeatureContract.Car6 = GetSpeed(RoadNetworkAddingArgs.RoadNetworkColumns.Car6, args, item.ColumnValues, roadType);
                    roadNetworkFeatureContract.RevCar6 = GetSpeed(RoadNetworkAddingArgs.RoadNetworkColumns.RevCar6, args, item.ColumnValues, roadType);
                    roadNetworkFeatureContract.CycleSpeed = GetSpeed(RoadNetworkAddingArgs.RoadNetworkColumns.CycleSpeed, args, item.ColumnValues, roadType);
                    roadNetworkFeatureContract.ReverseCycleSpeed = GetSpeed(RoadNetworkAddingArgs.RoadNetworkColumns.ReverseCycleSpeed, args, item.ColumnValues, roadType);
                    roadNetworkFeatureContract.WalkSpeed = GetSpeed(RoadNetworkAddingArgs.RoadNetworkColumns.WalkSpeed, args, item.ColumnValues, roadType);
                    roadNetworkFeatureContract.ReverseWalkSpeed = GetSpeed(RoadNetworkAddingArgs.RoadNetworkColumns.ReverseWalkSpeed, args, item.ColumnValues, roadType);

                    RoadNetworksFeatureContract.Add(roadNetworkFeatureContract);
                }
            }

            return RoadNetworksFeatureContract;
        }

        /// <summary>
        /// Maps feature objects to contracts with the AutoMapper configuration and numbers them
        /// from fId. Because fId is passed by value, the caller's counter does not advance; the
        /// link overload takes it by ref instead.
        /// </summary>
        public static IEnumerable<RoadNetworkFeatureContract> CastFeatures(List<PrivoraFeature> features,
            Dictionary<string, RoadTypeContract> roadTypeMapper, int fId = 1)
        {
            Guid transactionId = Guid.NewGuid();
            // Starts a progress sequence: a preparing message, one percentage message per feature,
            // then an empty message under the same transaction id to close it.
            AppMessager.SendMessage(transactionId, string.Format(Settings.Default.InternalConversion, Settings.Default.preparing, Settings.Default.RoadNetworkFeature));

            int processedCount = 0;
            var featuresCount = features.Count;

            var roadNetworkFeatureContracts = AutoMapper.Mapper.Map<List<PrivoraFeature>, RoadNetworkFeatureContract[]>(features);

            foreach (var roadNetworkFeatureContract in roadNetworkFeatureContracts)
            {
                // Feature ids run on from fId in input order, so fId 100 with three features gives
                // 100, 101 and 102.
                roadNetworkFeatureContract.RoadFeatureId = fId++;

                // Restriction ids restart at 1 within each feature, and each restriction carries
                // its parent's new feature id, so the pair of ids identifies it.
                int resId = 1;
                if (roadNetworkFeatureContract.RoadNetworkFeatureRestrictions != null)
                {
                    foreach (var roadNetworkFeatureRestrictionContract in roadNetworkFeatureContract
                        .RoadNetworkFeatureRestrictions)
                    {
                        roadNetworkFeatureRestrictionContract.RoadNetworkFeatureRestrictionId = resId++;
                        roadNetworkFeatureRestrictionContract.RoadFeatureId =
                            roadNetworkFeatureContract.RoadFeatureId;
                    }
                }

                processedCount++;
                // Integer percentage of features done, so four features give the messages 25, 50,
                // 75 and 100. The loop body runs only when there is at least one feature, so the
                // count is never zero here.
                var porgressValue = processedCount * 100 / featuresCount;

                AppMessager.SendMessage(transactionId, string.Format(Settings.Default.InternalConversion, porgressValue, Settings.Default.RoadNetworkFeature));
            }

            AppMessager.SendMessage(transactionId, string.Empty);

            // ToList copies the array into a new list holding the same contract objects, so the
            // changes below still reach the returned array.
            roadNetworkFeatureContracts.ToList().ForEach(f =>
            {
                // The code's text must be a key of roadTypeMapper; otherwise the lookup throws
                // KeyNotFoundException and the whole conversion stops.
                var roadType = roadTypeMapper[f.Code.ToString()];
                f.CarSpeed = roadType.CarSpeed;
                f.ReverseCarSpeed = roadType.ReverseCarSpeed;
                // Car2 to Car6 and their reverse fields all copy the road type's CarSpeed and
                // ReverseCarSpeed.
                f.Car2 = roadType.CarSpeed;
                f.RevCar2 = roadType.ReverseCarSpeed;
                f.Car3 = roadType.CarSpeed;
                f.RevCar3 = roadType.ReverseCarSpeed;
                f.Car4 = roadType.CarSpeed;
                f.RevCar4 = roadType.ReverseCarSpeed;
                f.Car5 = roadType.CarSpeed;
                f.RevCar5 = roadType.ReverseCarSpeed;
                f.Car6 = roadType.CarSpeed;
                f.RevCar6 = roadType.ReverseCarSpeed;
                f.CycleSpeed = roadType.CycleSpeed;
                f.ReverseCycleSpeed = roadType.ReverseCycleSpeed;
                f.WalkSpeed = roadType.WalkSpeed;
                f.ReverseWalkSpeed = roadType.ReverseWalkSpeed;
                f.Location = f.Location;
                // Length is recomputed from the stored geometry with SqlGeometry STLength, which
                // gives planar length in the coordinate units; Location must be non-null here.
                f.Length = f.Location.STLength().Value;
            });

            return roadNetworkFeatureContracts;
        }

        /// <summary>
        /// Converts links to contracts, and one road link can become several contracts. fId is
        /// shared by ref and left one past the last id used, so successive calls keep ids unique
        /// across batches.
        /// </summary>
        public static List<RoadNetworkFeatureContract> CastFeatures(
            IReadOnlyList<Link> links,
            Dictionary<string, RoadTypeContract> roadTypeMapper, ref int fId)
        {

            Guid transactionId = Guid.NewGuid();
            AppMessager.SendMessage(transactionId, string.Format(Settings.Default.InternalConversion, Settings.Default.preparing, Settings.Default.RoadNetworkFeature));

            int processedCount = 0;
            var featuresCount = links.Count;

            // Capacity is set to half again the link count because links with sublinks add more
            // than one contract.
            var roadNetworkFeatureContracts = new List<RoadNetworkFeatureContract>((int)(links.Count * 1.5));

            foreach (var link in links)
            {
                // The helper assigns ids from fId and advances it by the number of contracts it
                // returns.
                var roadNetworkFeatures = LinkToRoadNetworkFeatureContracts(link, ref fId);
                roadNetworkFeatureContracts.AddRange(roadNetworkFeatures);

                processedCount++;

                // Progress is sent only when the integer percentage is a multiple of 10. With 1000
                // links, links 1 to 9 all give 0 and links 100 to 109 all give 10, so a step can
                // repeat. With 3 links only 100 is sent, because 33 and 66 are skipped.
                var porgressValue = processedCount * 100 / featuresCount;

                if (porgressValue % 10 == 0)
                {
                    AppMessager.SendMessage(transactionId, string.Format(Settings.Default.InternalConversion, porgressValue, Settings.Default.RoadNetworkFeature));
                }
            }

            // Speeds are set only after all links are converted, using the road type keyed by the
            // contract's code text; a code missing from roadTypeMapper throws
            // KeyNotFoundException.
            roadNetworkFeatureContracts.ForEach(f =>
            {
                var roadType = roadTypeMapper[f.Code.ToString()];
                f.CarSpeed = roadType.CarSpeed;
                f.ReverseCarSpeed = roadType.ReverseCarSpeed;
                f.Car2 = roadType.CarSpeed;
                f.RevCar2 = roadType.ReverseCarSpeed;
                f.Car3 = roadType.CarSpeed;
                f.RevCar3 = roadType.ReverseCarSpeed;
                f.Car4 = roadType.CarSpeed;
                f.RevCar4 = roadType.ReverseCarSpeed;
                f.Car5 = roadType.CarSpeed;
                f.RevCar5 = roadType.ReverseCarSpeed;
                f.Car6 = roadType.CarSpeed;
                f.RevCar6 = roadType.ReverseCarSpeed;
                f.CycleSpeed = roadType.CycleSpeed;
                f.ReverseCycleSpeed = roadType.ReverseCycleSpeed;
                f.WalkSpeed = roadType.WalkSpeed;
                f.ReverseWalkSpeed = roadType.ReverseWalkSpeed;
                // Contracts without geometry get length 0 instead of failing, for example a road
                // link with no vertices and no sublinks.
                f.Length = f.Location?.STLength().Value ?? 0;
            });

            // The empty message ends the progress sequence and is sent only after speeds and
            // lengths are set.
            AppMessager.SendMessage(transactionId, string.Empty);

            return roadNetworkFeatureContracts;
        }

        /// <summary>
        /// Builds the contracts for one link. A path link, or a road link without sublinks, yields
        /// one contract with the current id. A road link with sublinks yields one contract per
        /// sublink with consecutive ids, and the base contract is discarded. In every case id is
        /// left one past the last id used.
        /// </summary>
        private static List<RoadNetworkFeatureContract> LinkToRoadNetworkFeatureContracts(Link item, ref int id)
        {
            var roadNetworkFeatureContracts = new List<RoadNetworkFeatureContract>(10);

            var roadNetworkFeatureContract = new RoadNetworkFeatureContract
            {
                RoadFeatureId = id,
                RoadLinkId = item.RoadLinkId,
                Code = item.Code,
                Type = (int)item.Type,
                USRN = item.USRN
            };

            switch (item)
            {
                case PathLink ecpath:
                    // A virtual link geometry, when present, replaces the line built from the
                    // vertices.
                    roadNetworkFeatureContract.Location = ecpath.VirtualLink != null
                        ? ecpath.VirtualLink.ToSqlGeometry()
                        : ("LINESTRING(" + ITNHelper.ConvertMultipleXY(ecpath.Vertices) + ")").ToSqlGeometry();
                    break;
                case RoadLink roadLink:
                    roadNetworkFeatureContract.Nature = (int)roadLink.LinkDescription;
                    roadNetworkFeatureContract.Name = roadLink.Name;

                    // Directed nodes with grade separation -1 are skipped. A positive node sets
                    // the A end and a negative node sets the B end, and a later node of the same
                    // orientation overwrites an earlier one.
                    foreach (var directedNode in item.DirectedNodes.Where(dNode => dNode.GradeSeparation != -1))
                    {
                        switch (directedNode.Orientation)
                        {
                            case Orientation.POSITIVE_DIRECTION:
                                roadNetworkFeatureContract.AGradeSeparation = directedNode.GradeSeparation;
                                break;
                            case Orientation.NEGATIVE_DIRECTION:
                                roadNetworkFeatureContract.BGradeSeparation = directedNode.GradeSeparation;
                                break;
                        }
                    }

                    if (item.DirectedLinks.Any())
                    {
                        // Direction comes from the first directed link only: -1 when that link is
                        // negative, otherwise 1. With no directed links the contract keeps its
                        // default.
                        roadNetworkFeatureContract.Direction =
                            item.DirectedLinks[0].Orientation == Orientation.NEGATIVE_DIRECTION ? -1 : 1;
                    }

                    if (item.Restrictions != null && item.Restrictions.Count > 0)
                    {
                        // The first one-way restriction overrides that direction and is then
                        // removed from the link's own Restrictions list. This changes the input
                        // object and keeps the restriction out of the restriction rows mapped
                        // below.
                        var restriction =
                            item.Restrictions.FirstOrDefault(r => r.Instruction == Instruction.ONE_WAY_FOR_TRAFFIC);

                        if (restriction != null)
                        {
                            roadNetworkFeatureContract.Direction =
                                restriction.EffectedHead == Orientation.NEGATIVE_DIRECTION ? -1 : 1;
                            item.Restrictions.Remove(restriction);
                        }
                    }

                    // Vertices with no sublinks give a single line geometry. If SubLinks has
                    // items, the sublink branch runs even when Vertices is set.
                    if (roadLink.Vertices != null && roadLink.SubLinks.Count == 0)
                    {
                        roadNetworkFeatureContract.Location =
                            ("LINESTRING(" + ITNHelper.ConvertMultipleXY(roadLink.Vertices) + ")").ToSqlGeometry();

                        if (item.Restrictions != null && item.Restrictions.Count > 0)
                        {
                            roadNetworkFeatureContract.RoadNetworkFeatureRestrictions =
                                AutoMapper.Mapper.Map<List<RoadNetworkFeatureRestrictionContract>>(item.Restrictions);

                            // Restriction rows are numbered 1 to n within this feature and tied to
                            // its feature id.
                            for (int i = 0;
                                i < roadNetworkFeatureContract.RoadNetworkFeatureRestrictions.Count;
                                i++)
                            {
                                var restriction = roadNetworkFeatureContract.RoadNetworkFeatureRestrictions[i];
                                restriction.RoadNetworkFeatureRestrictionId = i + 1;
                                restriction.RoadFeatureId = roadNetworkFeatureContract.RoadFeatureId;
                            }
                        }
                    }
                    else if (roadLink.SubLinks.Count > 0)
                    {
                        // Each sublink becomes its own contract with the parent's attributes, and
                        // RoadLinkId gets a suffix after the first. Link L with three sublinks and
                        // id 10 gives L as 10, L_1 as 11 and L_2 as 12, leaving id at 13.
                        for (var index = 0; index < roadLink.SubLinks.Count; index++)
                        {
                            var subLink = roadLink.SubLinks[index];
                            var subLinkFeart = new RoadNetworkFeatureContract()
                            {
                                Code = roadNetworkFeatureContract.Code,
                                Type = roadNetworkFeatureContract.Type,
                                USRN = roadNetworkFeatureContract.USRN,
                                RoadLinkId = roadNetworkFeatureContract.RoadLinkId + (index == 0 ? "" : $"_{index}"),
                                Location = ("LINESTRING(" + ITNHelper.ConvertMultipleXY(subLink) + ")").ToSqlGeometry(),
                                RoadFeatureId = id, Nature = roadNetworkFeatureContract.Nature,
                                Name = roadNetworkFeatureContract.Name,
                                Direction = roadNetworkFeatureContract.Direction
                            };

                            // The first sublink takes the restrictions whose head is positive, and
                            // the last takes those whose head is negative. With a single sublink
                            // only the first-sublink branch runs.
                            if (index == 0)
                            {
                                subLinkFeart.AGradeSeparation = roadNetworkFeatureContract.AGradeSeparation;
                                subLinkFeart.BGradeSeparation = roadNetworkFeatureContract.AGradeSeparation;

                                ApplyRestriction(subLinkFeart,
                                    item.Restrictions?.Where(r => r.EffectedHead == Orientation.POSITIVE_DIRECTION)
                                        .ToList());
                            }
                            else if (index == roadLink.SubLinks.Count - 1)
                            {
                                subLinkFeart.AGradeSeparation = roadNetworkFeatureContract.AGradeSeparation;
                                subLinkFeart.BGradeSeparation = roadNetworkFeatureContract.BGradeSeparation;

                                ApplyRestriction(subLinkFeart,
                                    item.Restrictions?.Where(r => r.EffectedHead == Orientation.NEGATIVE_DIRECTION)
                                        .ToList());
                            }
                            else
                            {
                                // Middle sublinks copy both grade separations from the sublink
                                // added just before them and get no restrictions.
                                subLinkFeart.AGradeSeparation = roadNetworkFeatureContracts.Last().AGradeSeparation;
                                subLinkFeart.BGradeSeparation = roadNetworkFeatureContracts.Last().BGradeSeparation;
                            }

                            id++;
                            roadNetworkFeatureContracts.Add(subLinkFeart);
                        }

                        // Returns early so the base contract is not added and id is not advanced
                        // again.
                        return roadNetworkFeatureContracts;
                    }

                    // Path links, road links without sublinks and any other link type reach this
                    // point and add the single base contract.
                    break;
            }

            id++;
            roadNetworkFeatureContracts.Add(roadNetworkFeatureContract);
            return roadNetworkFeatureContracts;
        }
        

        /// <summary>
        /// Maps the given link restrictions onto the contract, numbering them 1 to n and tying each
        /// one to the contract's RoadFeatureId, which must already be set. A null or empty list
        /// leaves the contract untouched.
        /// </summary>
        private static void ApplyRestriction(RoadNetworkFeatureContract featureContract, List<LinkRestriction> restrictions)
        {
            if (restrictions == null || restrictions.Count == 0)
                return;

            featureContract.RoadNetworkFeatureRestrictions =
                AutoMapper.Mapper.Map<List<RoadNetworkFeatureRestrictionContract>>(restrictions);
            for (var i = 0; i < featureContract.RoadNetworkFeatureRestrictions.Count; i++)
            {
                var restriction = featureContract.RoadNetworkFeatureRestrictions[i];
                restriction.RoadNetworkFeatureRestrictionId = i + 1;
                restriction.RoadFeatureId = featureContract.RoadFeatureId;
            }
        }

        /// <summary>
        /// Opens the file's layer only long enough to read its column schema. Each call reopens the
        /// file, so GetNumericColumns and GetStringColumns each read the file again.
        /// </summary>
        public static IEnumerable<FeatureSourceColumn> GetColumns(string filename)
        {
            FeatureLayer layer = LoadTabOrShp(filename);
            layer.Open();
            Collection<FeatureSourceColumn> returnValue = layer.QueryTools.GetColumns();
            layer.Close();
            return returnValue;
        }

        public static string GetExtent(string filename)
        {
            // Bounding box of the layer's features, returned as WKT.
            FeatureLayer layer = LoadTabOrShp(filename);
            layer.Open();
            string returnValue = layer.GetBoundingBox().GetWellKnownText();
            layer.Close();
            return returnValue;
        }

        public static IEnumerable<FeatureSourceColumn> GetNumericColumns(string path)
        {
            return GetColumns(path).Where(c => c.TypeName.IsNumericType());
        }

        public static IEnumerable<FeatureSourceColumn> GetStringColumns(string path)
        {
            return GetColumns(path).Where(c => c.TypeName.IsStringType());
        }

        /// <summary>
        /// Entry point for file imports: loads the layer from args.Path and converts it with the
        /// first CastFeatures overload through ReadFeatures.
        /// </summary>
        public static IEnumerable<RoadNetworkFeatureContract> LoadRoadNetworkFile(RoadNetworkAddingArgs args)
        {
            FeatureLayer layer = LoadTabOrShp(args.Path);

            return ReadFeatures(layer, args);
        }

        /// <summary>
        /// Chooses the loader by extension, ignoring case, so "roads.shp" and "ROADS.SHP" both
        /// load. Any other extension, or a null name, returns null, and callers such as GetColumns
        /// then throw when they open the layer.
        /// </summary>
        public static FeatureLayer LoadTabOrShp(string filename)
        {
            FeatureLayer returnValue = null;
            switch (Path.GetExtension(filename)?.ToUpper())
            {
                case ".TAB":
                    returnValue = TabFileHelper.Load(filename, FileAccess.Read);
                    break;
                case ".SHP":
                    returnValue = ShapeFileHelper.Load(filename, FileAccess.Read);
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Returns 0 when the column is unmapped, absent from the feature, or not a whole number,
        /// because TryParse leaves 0 on failure. For example, "7" gives 7 and "7.5" gives 0.
        /// </summary>
        private static int GetIntegerValue(IDictionary<string, string> columnValues, IDictionary<RoadNetworkAddingArgs.RoadNetworkColumns, string> columnMapper, RoadNetworkAddingArgs.RoadNetworkColumns networkColumns)
        {
            int returnValue = 0;

            if (columnMapper.ContainsKey(networkColumns) && columnValues.ContainsKey(columnMapper[networkColumns]))
            {
                int.TryParse(columnValues[columnMapper[networkColumns]], out returnValue);
            }

            return returnValue;
        }

        /// <summary>
        /// For a reverse speed column whose both-directions flag is set, swaps in the forward
        /// column so both directions read the same source. For example, ReverseCarSpeed with
        /// CarSpeedBothDirectionChecked reads the CarSpeed column. Forward columns and unflagged
        /// reverse columns pass through unchanged.
        /// </summary>
        private static double GetSpeed(RoadNetworkAddingArgs.RoadNetworkColumns columnValue, RoadNetworkAddingArgs args, IDictionary<string, string> columnValues, RoadTypeSpeed roadType)
        {
            switch (columnValue)
            {
                case RoadNetworkAddingArgs.RoadNetworkColumns.ReverseCarSpeed:
                    {
                        if (args.CarSpeedBothDirectionChecked)
                        {
                            columnValue = RoadNetworkAddingArgs.RoadNetworkColumns.CarSpeed;
                        }
                        break;
                    }

                case RoadNetworkAddingArgs.RoadNetworkColumns.RevCar2:
                    {
                        if (args.Car2BothDirectionChecked)
                        {
                            columnValue = RoadNetworkAddingArgs.RoadNetworkColumns.Car2;
                        }
                        break;
                    }
                case RoadNetworkAddingArgs.RoadNetworkColumns.RevCar3:
                    {
                        if (args.Car3BothDirectionChecked)
                        {
                            columnValue = RoadNetworkAddingArgs.RoadNetworkColumns.Car3;
                        }
                        break;
                    }
                case RoadNetworkAddingArgs.RoadNetworkColumns.RevCar4:
                    {
                        if (args.Car4BothDirectionChecked)
                        {
                            columnValue = RoadNetworkAddingArgs.RoadNetworkColumns.Car4;
                        }
                        break;
                    }
                case RoadNetworkAddingArgs.RoadNetworkColumns.RevCar5:
                    {
                        if (args.Car5BothDirectionChecked)
                        {
                            columnValue = RoadNetworkAddingArgs.RoadNetworkColumns.Car5;
                        }
                        break;
                    }
                case RoadNetworkAddingArgs.RoadNetworkColumns.RevCar6:
                    {
                        if (args.Car6BothDirectionChecked)
                        {
                            columnValue = RoadNetworkAddingArgs.RoadNetworkColumns.Car6;
                        }
                        break;
                    }
                case RoadNetworkAddingArgs.RoadNetworkColumns.ReverseWalkSpeed:
                    {
                        if (args.WalkSpeedBothDirectionChecked)
                        {
                            columnValue = RoadNetworkAddingArgs.RoadNetworkColumns.WalkSpeed;
                        }
                        break;
                    }
                case RoadNetworkAddingArgs.RoadNetworkColumns.ReverseCycleSpeed:
                    {
                        if (args.CycleSpeedBothDirectionChecked)
                        {
                            columnValue = RoadNetworkAddingArgs.RoadNetworkColumns.CycleSpeed;
                        }
                        break;
                    }
            }

            return GetValidSpeed(columnValue, args, columnValues, roadType);
        }

        private static double GetValidSpeed(RoadNetworkAddingArgs.RoadNetworkColumns columnValue, RoadNetworkAddingArgs args, IDictionary<string, string> columnValues, RoadTypeSpeed roadType)
        {
            // Mapped columns are read in the project's speed unit (mph or kph) and returned in
            // kph. The mapped column must exist in every feature's values, or the indexer throws.
            if (args.ColumnMapper.ContainsKey(columnValue))
            {
                // An empty cell is read as "0", so it is converted as 0 rather than falling back
                // to the road type default.
                return SpeedUnitHelper.ConvertMphToKphSafe(Convert.ToDouble(GetNormilizeDoubleColumnValue(columnValue, args, columnValues), CultureInfo.InvariantCulture)).Value;
            }

            // Unmapped columns fall back to the road type: walk columns take WalkSpeed, cycle
            // columns take CycleSpeed, and every car column, reverse ones included, takes
            // CarSpeed.
            switch (columnValue)
            {
                case RoadNetworkAddingArgs.RoadNetworkColumns.WalkSpeed:
                case RoadNetworkAddingArgs.RoadNetworkColumns.ReverseWalkSpeed:
                    return roadType.WalkSpeed;

            }

            switch (columnValue)
            {
                case RoadNetworkAddingArgs.RoadNetworkColumns.CycleSpeed:
                case RoadNetworkAddingArgs.RoadNetworkColumns.ReverseCycleSpeed:
                    return roadType.CycleSpeed;


            }

            return roadType.CarSpeed;
        }

        /// <summary>
        /// Reads the mapped cell by index, so a feature lacking that column throws. Empty or null
        /// text becomes "0" so that the number conversion does not fail on it.
        /// </summary>
        private static string GetNormilizeDoubleColumnValue(RoadNetworkAddingArgs.RoadNetworkColumns columnValue, RoadNetworkAddingArgs args, IDictionary<string, string> columnValues)
        {
            string value = columnValues[args.ColumnMapper[columnValue]];

            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }

            return "0";
        }

        /// <summary>
        /// Returns the mapped cell's text, or an empty string when the column is unmapped or absent
        /// from the feature.
        /// </summary>
        private static string GetStringValue(IDictionary<string, string> columnValues, IDictionary<RoadNetworkAddingArgs.RoadNetworkColumns, string> columnMapper, RoadNetworkAddingArgs.RoadNetworkColumns networkColumns)
        {
            if (columnMapper.ContainsKey(networkColumns))
            {
                if (columnValues.ContainsKey(columnMapper[networkColumns]))
                {
                    return columnValues[columnMapper[networkColumns]];
                }
            }

            return string.Empty;
        }

        private static int GetDirectionValue(IDictionary<string, string> columnValues, IDictionary<RoadNetworkAddingArgs.RoadNetworkColumns, string> columnMapper, IDictionary<string, RoadDirection> directionMapper, RoadNetworkAddingArgs.RoadNetworkColumns networkColumns)
        {
            // Returns 0 when the direction column is unmapped or absent from the feature. A cell
            // value found in directionMapper gives the integer value of that RoadDirection.
            if (columnMapper.ContainsKey(networkColumns))
            {
                if (columnValues.ContainsKey(columnMapper[networkColumns]))
                {
                    if (directionMapper.TryGetValue(columnValues[columnMapper[networkColumns]], out var direction))
                    {
                        return (int)direction;
                    }

                    try
                    {
                        // A value the mapping does not name is parsed as Int16. Non-numeric text,
                        // or a number outside Int16 range, gives direction 0.
                        return Convert.ToInt16(columnValues[columnMapper[networkColumns]]);
                    }
                    catch (Exception)
                    {
                        return 0;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Reads every feature with all its columns into memory while the layer is open. Close runs
        /// in finally, so the file is released even when Open or the query throws, and the
        /// conversion runs only after the file is closed.
        /// </summary>
        private static IEnumerable<RoadNetworkFeatureContract> ReadFeatures(FeatureLayer layer, RoadNetworkAddingArgs args)
        {
            List<Feature> features;

            try
            {
                layer.Open();
                features = layer.QueryTools.GetAllFeatures(ReturningColumnsType.AllColumns).ToList();
            }
            finally
            {
                layer.Close();
            }

            return CastFeatures(features, args);
        }
    }
}
