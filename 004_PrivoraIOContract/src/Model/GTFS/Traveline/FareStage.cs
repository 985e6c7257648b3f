/*
 * Defines a GTFS entity that pairs a required integer fare_stage_id with a required stop_point
 * string.
 */
using GTFS.Attributes;

namespace Privora.IO.Contract.Model.GTFS.Traveline
{
    public class FareStage : global::GTFS.Entities.GTFSEntity
    {
        [RequiredAttribute()]
        public int fare_stage_id { get; set; }
        [RequiredAttribute()]
        public string stop_point { get; set; }
    }
}
