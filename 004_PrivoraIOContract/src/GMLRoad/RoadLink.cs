using System.Collections.Generic;
using System.Linq;
using PointMap.Geometry;
using Privora.IO.Contract.ITN;
using Privora.IO.Contract.OSHighways.GML.TurnRestriction;

namespace Privora.IO.Contract.GMLRoad
{
    public class RoadLink : Link
    {
        /// <summary>
        /// A node closer than this to an end of a sub-link does not split it.
        /// </summary>
        private const double SplitTolerance = 0.01;

        public string Name { get; set; }
        public decimal Length { get; set; }
        public RoadNature LinkDescription { get; set; }
        /// <summary>
        /// Pieces of the link cut at connecting nodes; empty while the link is whole.
        /// </summary>
        public List<List<PrivoraPoint>> SubLinks { get; set; } = new List<List<PrivoraPoint>>();

        /// <summary>
        /// Cuts the piece of the link nearest to node where node projects onto it. The two new
        /// pieces are appended, so SortSubLinks must run after the last split.
        /// </summary>
        public void SplitIntoSubLinks(PrivoraPoint node)
        {
            if (Vertices == null || Vertices.Count < 2)
                return;

            var pieces = SubLinks.Count == 0 ? new List<List<PrivoraPoint>> { Vertices } : SubLinks;
            List<PrivoraPoint> piece = null;
            PrivoraPoint cut = null;
            var segment = 0;
            var nearest = double.MaxValue;

            foreach (var candidate in pieces)
            {
                for (var i = 0; i < candidate.Count - 1; i++)
                {
                    var projected = Project(node, candidate[i], candidate[i + 1], out _);
                    var distance = projected.Distance(node);
                    if (distance < nearest)
                    {
                        nearest = distance;
                        piece = candidate;
                        cut = projected;
                        segment = i;
                    }
                }
            }

            if (cut.HasSameCoordinationWith(piece[0], SplitTolerance) || cut.HasSameCoordinationWith(piece[piece.Count - 1], SplitTolerance))
                return;

            var first = piece.Take(segment + 1).ToList();
            if (first[first.Count - 1].HasSameCoordinationWith(cut, SplitTolerance))
                first.RemoveAt(first.Count - 1);
            first.Add(cut);

            var second = piece.Skip(segment + 1).ToList();
            if (second[0].HasSameCoordinationWith(cut, SplitTolerance))
                second.RemoveAt(0);
            second.Insert(0, cut);

            SubLinks = pieces.Where(p => p != piece).ToList();
            SubLinks.Add(first);
            SubLinks.Add(second);
        }

        /// <summary>
        /// Orders the sub-links from the start of the link (node A) to its end (node B).
        /// </summary>
        public void SortSubLinks()
        {
            if (SubLinks.Count < 2)
                return;

            SubLinks = SubLinks.OrderBy(s => Chainage(s[0])).ToList();
        }

        /// <summary>
        /// Adds the turn restriction whose first link is this one. Travelling the link in its
        /// direction reaches the turn at B, against it at A; the second (last referenced) link is
        /// entered at A when travelled in its direction. Unknown restriction kinds are not added.
        /// </summary>
        public void ApplyRestriction(TurnRestriction turnRestriction)
        {
            Instruction instruction;
            if (turnRestriction?.NetworkRefs == null || turnRestriction.NetworkRefs.Length == 0 ||
                !Instructions.TryGetValue((turnRestriction.restriction ?? string.Empty).RemoveSpaceAndExtraCharacters().ToLower(), out instruction))
                return;

            var first = turnRestriction.NetworkRefs[0].LinkReference;
            var restriction = new LinkRestriction
            {
                Instruction = instruction,
                EffectedHead = IsOpposite(first) ? Orientation.A : Orientation.B
            };

            if (turnRestriction.NetworkRefs.Length > 1)
            {
                var second = turnRestriction.NetworkRefs[turnRestriction.NetworkRefs.Length - 1].LinkReference;
                restriction.SecondLinkId = second?.element?.href?.Replace("#", "");
                restriction.SecondLinkEffectedHead = IsOpposite(second) ? Orientation.B : Orientation.A;
            }

            Restrictions.Add(restriction);
        }

        private static readonly Dictionary<string, Instruction> Instructions = new Dictionary<string, Instruction>
        {
            { "oneway", Instruction.ONE_WAY_FOR_TRAFFIC },
            { "noturn", Instruction.NO_TURN },
            { "mandatoryturn", Instruction.MANDATORY_TURN },
            { "noentry", Instruction.NO_ENTRY }
        };

        private static bool IsOpposite(TurnRestrictionLinkReference linkReference)
        {
            var title = linkReference?.applicableDirection?.title;
            return title != null && title.RemoveSpaceAndExtraCharacters().ToLower() == Direction.inoppositedirection.ToString();
        }

        /// <summary>
        /// Distance along the whole link to the point of it nearest to p.
        /// </summary>
        private double Chainage(PrivoraPoint p)
        {
            double travelled = 0, best = 0, nearest = double.MaxValue;
            for (var i = 0; i < Vertices.Count - 1; i++)
            {
                var projected = Project(p, Vertices[i], Vertices[i + 1], out var along);
                var distance = projected.Distance(p);
                if (distance < nearest)
                {
                    nearest = distance;
                    best = travelled + along;
                }

                travelled += Vertices[i].Distance(Vertices[i + 1]);
            }

            return best;
        }

        /// <summary>
        /// Nearest point to p on segment a-b (Z interpolated for 3D segments), and its distance from a.
        /// </summary>
        private static PrivoraPoint Project(PrivoraPoint p, PrivoraPoint a, PrivoraPoint b, out double along)
        {
            var dx = b.XCoord - a.XCoord;
            var dy = b.YCoord - a.YCoord;
            var squared = dx * dx + dy * dy;
            var t = squared == 0 ? 0 : ((p.XCoord - a.XCoord) * dx + (p.YCoord - a.YCoord) * dy) / squared;
            t = t < 0 ? 0 : t > 1 ? 1 : t;
            along = t * System.Math.Sqrt(squared);

            return a.Is3D
                ? new PrivoraPoint(a.XCoord + t * dx, a.YCoord + t * dy, a.Z + t * (b.Z - a.Z))
                : new PrivoraPoint(a.XCoord + t * dx, a.YCoord + t * dy);
        }
    }
}
