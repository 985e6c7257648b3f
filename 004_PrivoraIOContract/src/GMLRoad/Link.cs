using System.Collections.Generic;
using PointMap.Geometry;

namespace Privora.IO.Contract.GMLRoad
{
    /// <summary>
    /// A road or path link as read from a GML network file, ready to be exported.
    /// </summary>
    public abstract class Link
    {
        public string RoadLinkId { get; set; }
        public int Code { get; set; }
        public RoadTypes Type { get; set; }
        public string USRN { get; set; }
        public List<PrivoraPoint> Vertices { get; set; }
        public List<DirectedNode> DirectedNodes { get; set; }
        public List<DirectedLink> DirectedLinks { get; set; }
        public List<LinkRestriction> Restrictions { get; set; } = new List<LinkRestriction>();
    }

    public class PathLink : Link
    {
        /// <summary>
        /// Id of the road link the path's first end connects to.
        /// </summary>
        public string ReferenceToITNFirstEnd { get; set; }
        public string ReferenceToITNOtherEnd { get; set; }
        public PrivoraPoint LinkCoordinateFirstEnd { get; set; }
        public PrivoraPoint LinkCoordinateOtherEnd { get; set; }
        /// <summary>
        /// WKT of a link made to join a path to a road; when set it replaces the vertices on export.
        /// </summary>
        public string VirtualLink { get; set; }
    }

    public class DirectedNode
    {
        public string LinkId { get; set; }
        public Orientation Orientation { get; set; }
        /// <summary>
        /// Level of the link at this node; -1 when the source gives none.
        /// </summary>
        public int GradeSeparation { get; set; }
    }

    public class DirectedLink
    {
        public string LinkId { get; set; }
        public Orientation Orientation { get; set; }
    }

    public class LinkRestriction
    {
        public Instruction Instruction { get; set; }
        /// <summary>
        /// End of this link at which the restriction applies.
        /// </summary>
        public Orientation EffectedHead { get; set; }
        public string SecondLinkId { get; set; }
        /// <summary>
        /// End of the second link that meets this one.
        /// </summary>
        public Orientation? SecondLinkEffectedHead { get; set; }
    }
}
