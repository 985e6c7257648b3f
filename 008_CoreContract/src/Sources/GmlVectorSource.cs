/*
 * Builds an in-memory vector source from a DataTable of road features, and in the constructor
 * creates one value filter for each road category that actually occurs in the table's
 * DescriptiveTerm column. Each filter gets a fixed line style chosen by its category. The filters
 * are appended to Sectors in the order of the term list, so categories with no rows get no sector.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Core.Contract.Params;
using Core.Contract.Sector;
using Core.Contract.Styles;
using ThinkGeo.Core;
using Column = Core.Contract.Sector.Column;
using LineStyle = Core.Contract.Styles.LineStyle;

namespace Core.Contract.Sources
{
    [Serializable]
    public class GmlVectorSource : InMemoryVectorSource
    {
        /// <summary>
        /// Returns a new style object on each call, so a caller can change it without affecting
        /// other callers.
        /// </summary>
        public static LineStyle GetDefaultRoadStyle()
        {
            return new LineStyle { LineColor = "#FF851472", LineWidth = 1.5f, IsRounded = true };
        }

        /// <summary>
        /// Only the constructor reads this list, and its order sets the order in which sectors are
        /// added.
        /// </summary>
        [NonSerialized]
        private readonly List<string> _descriptiveTerms = new List<string>
        {
            "Motorway",
            "Trunk Road",
            "Primary Route",
            "Local Street",
            "Minor Road",
            "Private Road - Restricted Access",
            "Private Road - Publicly Accessible",
            "A Road",
            "B Road",
            "Pedestrianised Street",
            "Alley"
        };

        public GmlVectorSource(DataTable data, string shapeColumnName, ProjectionArgs projectionArgs)
            : base(data, shapeColumnName, projectionArgs)
        {
            foreach (var val in _descriptiveTerms)
            {
                // DataTable.Select matches the term exactly; a table without a DescriptiveTerm
                // column makes this throw rather than skip the term.
                if (Data.Select(" DescriptiveTerm = '" + val + "'").Any())
                {
                    // This runs again for every matching term with the same arguments, so it is
                    // assigned whenever at least one term matches and is left untouched otherwise.
                    Column = Column.Create(new FeatureSourceColumn("DescriptiveTerm", typeof(string).ToString(), 50));

                    var valName = new ValueFilter(this, val);

                    // Terms that share a case share a style; every listed term has a case, so the
                    // default branch is not reached for them.
                    switch (val)
                    {
                        case "Motorway":
                            valName.Style = new LineStyle { LineColor = "#FF0909F2", LineWidth = 3, IsRounded = true };
                            break;
                        case "Trunk Road":
                        case "Primary Route":
                        case "A Road":
                            valName.Style = new LineStyle { LineColor = "#FFF20B09", LineWidth = 2, IsRounded = true };
                            break;
                        case "B Road":
                            valName.Style = new LineStyle { LineColor = "#FF2FA709", LineWidth = 2, IsRounded = true };
                            break;
                        case "Local Street":
                        case "Minor Road":
                        case "Private Road - Publicly Accessible":
                            valName.Style = new LineStyle { LineColor = "#FFCBCBCB", LineWidth = 1.5f, IsRounded = true };
                            break;
                        case "Private Road - Restricted Access":
                        case "Pedestrianised Street":
                        case "Alley":
                            valName.Style = new LineStyle { LineColor = "#FF0A0101", LineWidth = 1, IsRounded = true };
                            break;
                        default:
                            break;
                    }

                    Sectors.Add(valName);
                }
            }
        }
    }
}
