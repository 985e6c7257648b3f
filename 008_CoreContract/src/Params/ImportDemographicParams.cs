/*
 * Arguments for a demographic import: the source rows, the field list, the target feature layer,
 * the two key columns, a census header and the projection ids. The constructor normalises the
 * source table so that every column except the demographic key column holds numbers.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.Args;
using Core.Contract.Spitfire.DataTransferObjects;
using ThinkGeo.Core;

namespace Core.Contract.Params
{
    public class ImportDemographicParams : BaseArgs
    {
        #region Properties

        public DataTable SourceFileRows;
        public List<DemographicField> DemographicFields;
        public FeatureLayer FeatureLayer;
        public FeatureSourceColumn SelectedShapeFileColumn;
        public FeatureSourceColumn SelectedDemographicFileColumn;
        public CensusHeaderContract CensusHeaderContract;
        public bool MakeActive;
        #endregion

        #region Constructors
        public ImportDemographicParams(DataTable sourceFileRows, IEnumerable<DemographicField> demographicFields,
            FeatureLayer spatialLayer, FeatureSourceColumn selectedShapeFileColumn,
            FeatureSourceColumn selectedDemographicFileColumn, CensusHeaderContract censusHeaderContract, bool makeActive, int internalProjection, int externalProjection)
        {
            SourceFileRows = sourceFileRows;
            // ToList takes a snapshot of the fields, so later changes to the passed sequence do
            // not reach this object.
            DemographicFields = demographicFields.ToList();
            FeatureLayer = spatialLayer;
            SelectedShapeFileColumn = selectedShapeFileColumn;
            SelectedDemographicFileColumn = selectedDemographicFileColumn;
            CensusHeaderContract = censusHeaderContract;
            MakeActive = makeActive;
            InternalProjection = internalProjection;
            ExternalProjection = externalProjection;
            // This call must stay last, because CheckValues reads SelectedDemographicFileColumn to
            // know which column to skip.
            CheckValues(sourceFileRows);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Rewrites the caller's table in place, and matches the key column by name only. Each
        /// cell's text is parsed with the current culture. Text that fails to parse becomes 0, so
        /// "12.5" stays 12.5 while "" or "n/a" becomes 0.
        /// </summary>
        private void CheckValues(DataTable sourceFileRows)
        {
            for (int i = 0; i < SourceFileRows.Columns.Count; i++)
            {
                if (sourceFileRows.Columns[i].ColumnName != SelectedDemographicFileColumn.ColumnName)
                {
                    for (int j = 0; j < SourceFileRows.Rows.Count; j++)
                    {
                        double d;
                        double.TryParse(sourceFileRows.Rows[j][i].ToString(), out d);
                        sourceFileRows.Rows[j][i] = d;
                    }
                }
            }
        }
        #endregion

    }
}
