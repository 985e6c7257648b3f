/*
 * Defines a fare product entity on the GTFS base class, with a required integer id and a required
 * description.
 */
using GTFS.Attributes;

namespace Privora.IO.Contract.Model.GTFS.Traveline
{
    public class FareProduct : global::GTFS.Entities.GTFSEntity
    {
        [RequiredAttribute()]
        public int FARE_PRODUCT_ID { get; set; }
        [RequiredAttribute()]
        public string FARE_DESCRIPTION { get; set; }
    }
}
