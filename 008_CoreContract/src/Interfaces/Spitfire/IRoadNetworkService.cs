/*
 * Road network contract over IBaseDatabaseService<RoadNetwork>. It covers feature editing
 * addressed by network id and feature id, feature reads by extent, property models, search and
 * speed updates. It also handles header updates, dropping the spatial index, and an import that
 * returns a DataTable.
 */
using Core.Contract.ImportingSources;
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.ObservableObjects;
using Core.Data.Contract.Entities;
using PointMap.Helpers;
using Spitfire.Contract;
using System.Collections.Generic;
using System.Data;
using ThinkGeo.Core;

namespace Core.Contract.Interfaces.Spitfire
{
    public interface IRoadNetworkService : IBaseDatabaseService<RoadNetwork>
    {
        /// <summary>
        /// Takes the same properties model type as AddOrUpdateRoadNetworkFeature, so uniqueness can
        /// be checked on the model that is later saved.
        /// </summary>
        bool IsRoadLinkUnique(RoadNetworkFeaturePropertiesModel roadNetworkFeaturePropertiesModel);

        void AddOrUpdateRoadNetworkFeature(RoadNetworkFeaturePropertiesModel roadNetworkFeaturePropertiesModel);

        /// <summary>
        /// Hides the inherited GetAll, which has the same parameters, so an implementing class must
        /// supply at least one of the two explicitly.
        /// </summary>
        IEnumerable<RoadNetworkContract> GetAll();

        RoadNetworkFeatureContract GetFeatureById(int roadNetworkId, int roadFeatureId);

        IList<RoadTypeContract> GetAllRoadTypes();

        /// <summary>
        /// Returns features keyed by string; extent is a string that defaults to "all", and the
        /// calculation and accessibility types are passed in.
        /// </summary>
        Dictionary<string, PrivoraFeature> GetFeaturesByExtent(int roadNetworkId, bool withTurnRestrictions, CalculationType calculationType, AccessibilityType accessibilityType, string extent = "all");

        RoadEditWizardSourceModel GetRoadEditModel(int roadNetworkId, List<int> featuresId);

        /// <summary>
        /// Three overloads build the same properties model from a FeatureCollection, a feature
        /// contract or a feature id.
        /// </summary>
        RoadNetworkFeaturePropertiesModel GetRoadNetworkFeaturePropertiesModel(int roadNetworkId, FeatureCollection featureCollection);

        RoadNetworkFeaturePropertiesModel GetRoadNetworkFeaturePropertiesModel(int roadNetworkId, RoadNetworkFeatureContract networkFeatureContract);

        RoadNetworkFeaturePropertiesModel GetRoadNetworkFeaturePropertiesModel(int roadNetworkId, int roadFeatureId);

        void DeleteRoadNetworkFeatures(int roadNetworkId, List<int> roadFeatureIds);

        int InsertContract(RoadNetworkContract roadNetworkContract, int internalProjection, int externalProjection);

        List<SelectionItem<RoadNetworkFeatureContract>> SearchByNameAndRoadLinkId(int roadNetworkId, string roadName, string roadLinkId, string uSRN);

        void Update(SpitfirerHeaderInformation spitfirerHeaderInformation);

        void UpdateExtent(RoadNetworkContract roadNetworkContract);

        void DropSpatialIndex();

        /// <summary>
        /// Only this overload takes the RoadNetworkContract as well as the edit wizard model.
        /// </summary>
        void UpdateRoadNetworkSpeeds(RoadNetworkContract roadNetworkContract, RoadEditWizardSourceModel roadEditWizardSourceModel);

        void UpdateRoadNetworkSpeeds(RoadEditWizardSourceModel roadEditWizardSourceModel);

        /// <summary>
        /// Takes an importing source plus a header id and a file path, both as strings, and returns
        /// a DataTable rather than a contract.
        /// </summary>
        DataTable TrafficMaster(TrafficMasterImportingSource trafficMasterImportingSource, string activeHeaderId, string trafficMasterFilePath);
    }
}
