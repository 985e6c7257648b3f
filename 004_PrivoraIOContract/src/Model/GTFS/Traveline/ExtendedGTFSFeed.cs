using GTFS;
using GTFS.Entities.Collections;
using System.Collections.Generic;

namespace Privora.IO.Contract.Model.GTFS.Traveline
{
    /// <summary>
    /// Class representing a collection of GTFS entities.
    /// </summary>
    public class ExtendedGTFSFeed : GTFSFeed
    {
        /// <summary>
        /// Creates a new GTFS feed instance.
        /// </summary>
        public ExtendedGTFSFeed()
        {
            // Not unique: several fare attribute rows may share one FareId, and lookups by id can
            // return many.
            this.FareAttributes = new EntityListCollection<FareAttribute>(new List<FareAttribute>(),
                                                                (e, id) => e.FareId == id);

            // Unique: each FareId identifies at most one fare rule.
            this.FareRules = new UniqueEntityListCollection<FareRule>(new List<FareRule>(),
                                                                      (e, id) => e.FareId == id);


            // The id is parsed with int.Parse, so a non-numeric id throws a FormatException
            // instead of finding nothing.
            this.FareProducts = new UniqueEntityListCollection<FareProduct>(new List<FareProduct>(),
                                                                           (e, id) => int.Parse(id) == e.FARE_PRODUCT_ID);
            // Not unique: one fare stage id may map to many stops, one row each.
            this.FareStages = new EntityListCollection<FareStage>(new List<FareStage>(),
                                                                           (e, id) => int.Parse(id) == e.fare_stage_id);
        }

        /// <summary>
        /// Gets the set of fare_attributes.txt entities.
        /// </summary>
        public IEntityCollection<Traveline.FareAttribute> FareAttributes { get; private set; }

        /// <summary>
        /// Gets the set of fares_rules.txt entities.
        /// </summary>
        public IUniqueEntityCollection<Traveline.FareRule> FareRules { get; private set; }

        /// <summary>
        /// Gets the set of fare_product.txt entities.
        /// </summary>
        public IUniqueEntityCollection<Traveline.FareProduct> FareProducts { get; private set; }

        /// <summary>
        /// Gets the set of fare stages
        /// </summary>
        public IEntityCollection<Traveline.FareStage> FareStages { get; private set; }
    }
}
