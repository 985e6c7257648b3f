/*
 * Result of a demographic import: the census header id and a string-keyed map of per-feature
 * errors.
 */
using System.Collections.Generic;

namespace Core.Contract.Params
{
    /// <summary>
    /// Import demand results after ShapeFileDemandImporter.Import or DemographicDataImporter.Import
    /// </summary>
    public class ImportDemographicResult
    {
        public int CensusHeaderId { get; set; }
        public Dictionary<string, string> ImportFeatureExceptions { get; set; }

        public ImportDemographicResult()
        {
            // Created empty, so callers can add entries without a null check.
            ImportFeatureExceptions = new Dictionary<string, string>();
        }
    }
}
