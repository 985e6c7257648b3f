using System.Collections.Generic;
using Privora.IO.Contract.GMLRoad;

namespace Privora.IO.Contract.Model.GMLRoad.OSHighways
{
    /// <summary>
    /// Supplied by the caller to receive each batch of links the OS Highways readers produce.
    /// </summary>
    public interface IExportLink
    {
        void Write(List<Link> links);
    }
}
