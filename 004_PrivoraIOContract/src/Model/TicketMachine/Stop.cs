/*
 * Holds a plain stop record: a name, an integer stage id and a NaptanCode string.
 */
namespace Privora.IO.Contract.Model.TicketMachine
{
    public class Stop
    {
        public string Name { get; set; }
        public int StageId { get; set; }
        public string NaptanCode { get; set; }

    }
}
