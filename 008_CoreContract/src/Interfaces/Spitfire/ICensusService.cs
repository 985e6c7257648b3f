/*
 * Census contract layered on IBaseDatabaseService<CensusHeader>, covering import, header updates,
 * field listing, origin mapping, reports, contours, CSV output as StringBuilder and a map data
 * source. MapCensusAreaToOrigin returns the same dictionary type that GenerateReport takes, so its
 * result can be passed straight in.
 */
using Core.Contract.Params;
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.Args;
using Core.Contract.Spitfire.Demographic;
using Core.Contract.Spitfire.ObservableObjects;
using Core.Data.Contract.Entities;
using System.Collections.Generic;
using System.Text;
using ThinkGeo.Core;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface ICensusService : IBaseDatabaseService<CensusHeader>
    {
        /// <summary>
        /// Has the same name and parameters as the inherited GetAll, so it hides that member, and
        /// an implementing class must supply at least one of the two explicitly.
        /// </summary>
        IList<CensusHeaderContract> GetAll();

        ImportDemographicResult Import(ImportDemographicParams importDemographicParams);

        void Update(SpitfirerHeaderInformation spitfirerHeaderInformation);

        IEnumerable<CensusFieldInfo> GetAllCensusFieldNames(int selectedCensusHeaderId);

        void GenerateReport(Dictionary<int?, CensusOriginContract> originWithCensusInfo, DemographicReportArgs demographicReportArgs);

        Dictionary<int?, CensusOriginContract> MapCensusAreaToOrigin(IList<CensusFieldInfo> selectedFields, int originHeaderId, int ignoreValue);

        Dictionary<int, List<PointShape>> CreateContour(CensusCreateContourArgs censusCreateContourArgs);

        StringBuilder CencusToOriginAsCSV(CencusToOriginAsCSVArgs cencusToOriginAsCSVArgs);

        StringBuilder ContourPointsByDestinationAsCSV(ContourPointsByDestinationAsCSVArgs contourPointsByDestinationAsCSVArgs);

        IDataSource GetDataSource(CensusHeaderContract censusHeaderContract, string layerId, int projectProjection);
    }
}
