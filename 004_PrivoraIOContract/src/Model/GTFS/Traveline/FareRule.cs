/*
 * Extends the GTFS fare rule with a required integer REVERSIBLE and a required OPERATOR_ID string.
 */
using GTFS.Attributes;

namespace Privora.IO.Contract.Model.GTFS.Traveline
{
    public class FareRule : global::GTFS.Entities.FareRule
    {
        [RequiredAttribute()]
        public int REVERSIBLE { get; set; }
        [RequiredAttribute()]
        public string OPERATOR_ID { get; set; }
    }
}
