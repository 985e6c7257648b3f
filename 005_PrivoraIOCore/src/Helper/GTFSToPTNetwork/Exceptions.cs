/*
 * Plain records that pair a log category with a message for GTFS import problems, with subclasses
 * adding the id of the stop or route involved; none of them derives from System.Exception, so they
 * are passed around as data and are not thrown.
 */
using Privora.IO.Contract.CIF.Lite;

namespace Privora.IO.Core.Helper.GTFSToPTNetwork
{
    public class ImportException
    {
        public LogType LogType { get; set; }
        public string Message { get; set; }

        public ImportException(LogType logtype, string msg)
        {
            LogType = logtype;
            Message = msg;
        }        
    }

    public class StopImportException : ImportException
    {
        public StopImportException(LogType logtype,string stopId, string msg)
            : base (logtype, msg)
        {
            StopId = stopId;
        }

        public string StopId { get; set; }
    }
    public class RouteImportException : ImportException
    {
        public RouteImportException(LogType logtype, string routeId, string msg)
            : base(logtype, msg)
        {
            RouteId = routeId;
        }

        public string RouteId { get; set; }
    }
}
