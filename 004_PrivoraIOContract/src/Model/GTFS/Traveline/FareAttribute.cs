/*
 * Extends the GTFS library's fare attribute with a required integer FARE_PRODUCT_ID field.
 */
namespace Privora.IO.Contract.Model.GTFS.Traveline
{
    public class FareAttribute : global::GTFS.Entities.FareAttribute
    {
        [global::GTFS.Attributes.RequiredAttribute()]
        public int FARE_PRODUCT_ID { get; set; }
    }
}
