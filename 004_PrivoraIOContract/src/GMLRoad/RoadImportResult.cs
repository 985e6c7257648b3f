using System;
using System.Collections.Generic;
using PointMap.Geometry;

namespace Privora.IO.Contract.GMLRoad
{
    public class RoadImportResult<T>
    {
        public Dictionary<string, T> Links { get; set; } = new Dictionary<string, T>();
        public List<RoadImporterException> Exceptions { get; set; } = new List<RoadImporterException>();
    }

    /// <summary>
    /// A problem met while importing one feature or file; the import records it and goes on.
    /// </summary>
    public class RoadImporterException : Exception
    {
        public string Id { get; }
        public string FileName { get; }

        public RoadImporterException(string id, string fileName, string message) : base(message)
        {
            Id = id;
            FileName = fileName;
        }
    }

    /// <summary>
    /// Supplied by the caller to join a path end to a road link.
    /// </summary>
    public interface IVirtualLinkProvider
    {
        /// <summary>
        /// Returns the link from point to roadLink under the given id, or null when none is made.
        /// </summary>
        PathLink AddVirtualLinks(RoadLink roadLink, PrivoraPoint point, string id);
    }
}
