/*
 * Reads road types and road networks from the project database through Entity Framework and turns
 * them into contract types with AutoMapper's static Mapper, which must be configured before the
 * mapping members run. Each read builds its own context from MigrationsContextFactory, so calls
 * share no state. Entities come back tracked only by a context the caller cannot reach. Apart from
 * ExecuteSql, the members that are not plain reads throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AutoMapper;
using Core.Contract;
using Core.Contract.ImportingSources;
using Core.Contract.Interfaces.Spitfire;
using Core.Contract.Spitfire;
using Core.Contract.Spitfire.ObservableObjects;
using Core.Data.Contract.Entities;
using Core.Data.EntityFramework.Contexts;
using PointMap.Helpers;
using Spitfire.Contract;
using ThinkGeo.Core;

namespace Core.Service.Spitfire
{
    /// <summary>
    /// Road networks of the active project's database. The road importer calls GetAllRoadTypes;
    /// the members no line calls are plain queries where one does their work, otherwise not
    /// supported.
    /// </summary>
    public class RoadNetworkService : IRoadNetworkService
    {
        /// <summary>
        /// This is a property, not a field, so each read of Context creates a new SpitfireContext,
        /// and two uses in one method would talk to two separate contexts.
        /// </summary>
        private static SpitfireContext Context => new MigrationsContextFactory().Create();

        /// <summary>
        /// Every road type with its speeds.
        /// </summary>
        public IList<RoadTypeContract> GetAllRoadTypes()
        {
            using (var context = Context)
            {
                // ToList loads the rows before Select, so the AutoMapper call runs in memory
                // instead of being handed to the query provider to translate.
                return context.RoadTypes.ToList().Select(Mapper.Map<RoadTypeContract>).ToList();
            }
        }

        /// <summary>
        /// Explicit implementation: a caller holding IBaseDatabaseService&lt;RoadNetwork&gt; gets
        /// entities here, while a call on the class itself reaches the public GetAll, which returns
        /// RoadNetworkContract objects.
        /// </summary>
        IList<RoadNetwork> IBaseDatabaseService<RoadNetwork>.GetAll()
        {
            return Context.RoadNetworks.ToList();
        }

        public RoadNetwork GetById(int id)
        {
            // Find looks the row up by primary key and gives null when no row has that id. The
            // context is new and holds nothing cached, so the lookup always goes to the database.
            return Context.RoadNetworks.Find(id);
        }

        public RoadNetwork Insert(RoadNetwork entity)
        {
            throw new NotSupportedException();
        }

        public void Delete(RoadNetwork entity)
        {
            throw new NotSupportedException();
        }

        public void Delete(int id)
        {
            throw new NotSupportedException();
        }

        public void BulkInsert(IList<RoadNetwork> tList)
        {
            throw new NotSupportedException();
        }

        public void ExecuteSql(string sql)
        {
            // The text is sent to the database as given, on a context of its own, and the
            // affected-row count that ExecuteSqlCommand returns is dropped.
            Context.Database.ExecuteSqlCommand(sql);
        }

        public void ShrinkDB()
        {
            throw new NotSupportedException();
        }

        public void RebuildSpatialIndex(string parentTableName)
        {
            throw new NotSupportedException();
        }

        public void ValidateFeature(string tableName, int parentId, int count, int step)
        {
            throw new NotSupportedException();
        }

        public bool IsRoadLinkUnique(RoadNetworkFeaturePropertiesModel roadNetworkFeaturePropertiesModel)
        {
            throw new NotSupportedException();
        }

        public void AddOrUpdateRoadNetworkFeature(RoadNetworkFeaturePropertiesModel roadNetworkFeaturePropertiesModel)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<RoadNetworkContract> GetAll()
        {
            // Same load-then-map order as GetAllRoadTypes. An empty table gives an empty list, not
            // null.
            return Context.RoadNetworks.ToList().Select(Mapper.Map<RoadNetworkContract>).ToList();
        }

        public RoadNetworkFeatureContract GetFeatureById(int roadNetworkId, int roadFeatureId)
        {
            // Find takes key values in the order the entity's composite key is configured, and
            // this call passes the network id first. A missing pair gives null from Find, and that
            // null goes on to Mapper.Map.
            return Mapper.Map<RoadNetworkFeatureContract>(Context.RoadNetworkFeatures.Find(roadNetworkId, roadFeatureId));
        }

        /// <summary>
        /// The extent default of "all" and the other arguments are never read, because the method
        /// throws before using them.
        /// </summary>
        public Dictionary<string, PrivoraFeature> GetFeaturesByExtent(int roadNetworkId, bool withTurnRestrictions, CalculationType calculationType, AccessibilityType accessibilityType, string extent = "all")
        {
            throw new NotSupportedException();
        }

        public RoadEditWizardSourceModel GetRoadEditModel(int roadNetworkId, List<int> featuresId)
        {
            throw new NotSupportedException();
        }

        public RoadNetworkFeaturePropertiesModel GetRoadNetworkFeaturePropertiesModel(int roadNetworkId, FeatureCollection featureCollection)
        {
            throw new NotSupportedException();
        }

        public RoadNetworkFeaturePropertiesModel GetRoadNetworkFeaturePropertiesModel(int roadNetworkId, RoadNetworkFeatureContract networkFeatureContract)
        {
            throw new NotSupportedException();
        }

        public RoadNetworkFeaturePropertiesModel GetRoadNetworkFeaturePropertiesModel(int roadNetworkId, int roadFeatureId)
        {
            throw new NotSupportedException();
        }

        public void DeleteRoadNetworkFeatures(int roadNetworkId, List<int> roadFeatureIds)
        {
            throw new NotSupportedException();
        }

        public int InsertContract(RoadNetworkContract roadNetworkContract, int internalProjection, int externalProjection)
        {
            throw new NotSupportedException();
        }

        public List<SelectionItem<RoadNetworkFeatureContract>> SearchByNameAndRoadLinkId(int roadNetworkId, string roadName, string roadLinkId, string uSRN)
        {
            throw new NotSupportedException();
        }

        public void Update(SpitfirerHeaderInformation spitfirerHeaderInformation)
        {
            throw new NotSupportedException();
        }

        public void UpdateExtent(RoadNetworkContract roadNetworkContract)
        {
            throw new NotSupportedException();
        }

        public void DropSpatialIndex()
        {
            throw new NotSupportedException();
        }

        public void UpdateRoadNetworkSpeeds(RoadNetworkContract roadNetworkContract, RoadEditWizardSourceModel roadEditWizardSourceModel)
        {
            throw new NotSupportedException();
        }

        public void UpdateRoadNetworkSpeeds(RoadEditWizardSourceModel roadEditWizardSourceModel)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Like the other import and edit members, this throws before touching the file path or
        /// header id.
        /// </summary>
        public DataTable TrafficMaster(TrafficMasterImportingSource trafficMasterImportingSource, string activeHeaderId, string trafficMasterFilePath)
        {
            throw new NotSupportedException();
        }
    }
}
