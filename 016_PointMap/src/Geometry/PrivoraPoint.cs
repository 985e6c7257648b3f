/*
 * Models a planar point with an optional Z value and an integer Id, and supplies the geometry
 * built on it: Euclidean distance, walking time, the bearing to another point and which of eight
 * 45-degree sectors it falls in, the angle between 3D position vectors, rounding up to a grid, and
 * text or numeric keys. Distance, WalkTime, the angle methods and the arc methods work on X and Y
 * alone; of the computations, only Angle3D and LocationWKT read Z. ArcNumber and IsInArc both
 * classify the result of Angle with identical bounds, so the two must be kept in step.
 */
using PointMap.Interfaces;
using System;
using System.Collections.Generic;

namespace PointMap.Geometry
{
    [Serializable]
    public class PrivoraPoint : IShadowCopy<PrivoraPoint>
    {
        public int Id { get; set; }
        public double XCoord { get; set; }
        public double YCoord { get; set; }
        public double Z { get; set; }
        /// <summary>
        /// Selects the WKT form. The two-argument constructors set it false and the three-argument
        /// one sets it true; a value set later through the setter is kept as given.
        /// </summary>
        public bool Is3D { get; set; }

        /// <summary>
        /// The coordinates are formatted with the invariant culture, so the WKT text always uses a
        /// decimal point.
        /// </summary>
        public string LocationWKT => !Is3D? FormattableString.Invariant($"Point({XCoord} {YCoord})") : FormattableString.Invariant($"Point({XCoord} {YCoord} {Z})");

        /// <summary>
        /// Id and Z keep their default value of zero.
        /// </summary>
        public PrivoraPoint()
        {
            XCoord = YCoord = 0;
            Is3D = false;
        }

        public PrivoraPoint(double xCoord, double yCoord)
        {
            XCoord = xCoord;
            YCoord = yCoord;
            Is3D = false;
        }

        /// <summary>
        /// The chained two-argument constructor sets Is3D to false, so Is3D has to be set to true
        /// after it runs, as it is here.
        /// </summary>
        public PrivoraPoint(double xCoord, double yCoord, double z) : this(xCoord, yCoord)
        {
            Z = z;
            Is3D = true;
        }

        /// <summary>
        /// All five properties are value types, so the new point shares no state with the source.
        /// </summary>
        public PrivoraPoint(PrivoraPoint privoraPoint)
        {
            Id = privoraPoint.Id;
            XCoord = privoraPoint.XCoord;
            YCoord = privoraPoint.YCoord;
            Z = privoraPoint.Z;
            Is3D = privoraPoint.Is3D;
        }

        #region Common Methodes
        public override string ToString()
        {
            // Truncates each coordinate toward zero and pads it to six digits, so (123.9, 45.2)
            // gives "000123000045". A negative value keeps its sign, so -45 formats as "-000045".
            return ((int)XCoord).ToString("D6") + ((int)YCoord).ToString("D6");
        }

        public bool HasSameCoordinationWith(PrivoraPoint vertice, double distance = 0)
        {
            // True when both coordinates match by IsApproximatelyEquals, or when the planar
            // distance is within distance. With the default of 0, the distance test passes only
            // when the points coincide exactly. Z is not compared.
            return (XCoord.IsApproximatelyEquals(vertice.XCoord) && YCoord.IsApproximatelyEquals(vertice.YCoord)) ||
                    vertice.Distance(XCoord, YCoord) <= distance;
        }

        public double WalkTime(PrivoraPoint v, double walkVarianceWhenNotOnNetwork, double walkSpeed)
        {
            return WalkTime(v.XCoord, v.YCoord, walkVarianceWhenNotOnNetwork, walkSpeed);
        }

        private double WalkTime(double x, double y, double walkVarianceWhenNotOnNetwork, double walkSpeed)
        {
            // Straight-line distance is scaled by walkVarianceWhenNotOnNetwork and then divided by
            // the speed: 100 units × 1.2 / 1.5 = 80.
            return (Distance(x, y) * walkVarianceWhenNotOnNetwork) / walkSpeed;
        }

        public bool IsInArc(PrivoraPoint secondVertex, int arc)
        {
            // The bearing lies in (-180, 180]. Sectors are 45 degrees wide and run
            // counter-clockwise from +X: arc 1 is [0,45), arc 4 is [135,180), arc 5 is 180 or
            // below -135, and arc 8 is [-45,0). An arc value outside 1..8 gives false.
            var angle = Angle(secondVertex);
            var result = false;
            switch (arc)
            {
                case 1:
                    result = (angle >= 0 && angle < 45);
                    break;
                case 2:
                    result = (angle >= 45 && angle < 90);
                    break;
                case 3:
                    result = (angle >= 90 && angle < 135);
                    break;
                case 4:
                    result = (angle >= 135 && angle < 180);
                    break;
                case 5:
                    result = (angle.IsApproximatelyEquals(180) || angle < -135);
                    break;
                case 6:
                    result = (angle >= -135 && angle < -90);
                    break;
                case 7:
                    result = (angle >= -90 && angle < -45);
                    break;
                case 8:
                    result = (angle >= -45 && angle < 0);
                    break;
            }
            return result;
        }

        public int ArcNumber(PrivoraPoint secondVertex)
        {
            var angle = Angle(secondVertex);
            // Starts at 1, so an angle that no branch matches, such as NaN, returns 1. For
            // example, a target offset by (-1,-2) has an angle of about -116.6, which is arc 6.
            var result = 1;
            if (angle >= 0 && angle < 45)
            {
                result = 1;
            }
            else if (angle >= 45 && angle < 90)
            {
                result = 2;
            }
            else if (angle >= 90 && angle < 135)
            {
                result = 3;
            }
            else if (angle >= 135 && angle < 180)
            {
                result = 4;
            }
            else if (angle.IsApproximatelyEquals(180) || angle < -135)
            {
                result = 5;
            }
            else if (angle >= -135 && angle < -90)
            {
                result = 6;
            }
            else if (angle >= -90 && angle < -45)
            {
                result = 7;
            }
            else if (angle >= -45 && angle < 0)
            {
                result = 8;
            }
            return result;
        }

        public double Angle(PrivoraPoint secondVertex, bool inDegree = true)
        {
            // Each difference is target minus this point, so the angle points from this point
            // toward secondVertex; Atan2 covers all four quadrants and the case dx = 0.
            var y = secondVertex.YCoord - YCoord;
            var x = secondVertex.XCoord - XCoord;
            var angle = Math.Atan2(y, x);
            return inDegree ? angle * 180 / Math.PI : angle;
        }

        public double Angle3D(PrivoraPoint secondVertex, bool inDegree = true)
        {
            // Treats both points as vectors from the origin, normalises them and takes the angle
            // between them, so (1,0,0) and (0,1,0) give 90. This is not the bearing from one point
            // to the other.
            var r1 = Math.Sqrt(XCoord*XCoord + YCoord*YCoord + Z*Z);
            var unitP1 = new PrivoraPoint(XCoord / r1, YCoord / r1, Z / r1);
            var r2 = Math.Sqrt(secondVertex.XCoord * secondVertex.XCoord + secondVertex.YCoord * secondVertex.YCoord + secondVertex.Z * secondVertex.Z);
            var unitP2 = new PrivoraPoint(secondVertex.XCoord / r2, secondVertex.YCoord / r2, secondVertex.Z / r2);

            // Rounding can push the dot product slightly past ±1, so it is clamped before Acos.
            var output = Math.Acos(Math.Clamp(unitP1.XCoord * unitP2.XCoord + unitP1.YCoord * unitP2.YCoord + unitP1.Z * unitP2.Z, -1, 1));
            return inDegree ? output * 180 / Math.PI : output;
        }

        public double Distance(double x2, double y2)
        {
            // Planar Euclidean distance. Z is ignored, and the order of the operands inside each
            // square has no effect.
            return Math.Sqrt(Math.Pow(XCoord - x2, 2) + Math.Pow(y2 - YCoord, 2));
        }

        public double Distance(PrivoraPoint vertice)
        {
            return Distance(vertice.XCoord, vertice.YCoord);
        }

        public decimal ToDecimal()
        {
            // Produces the ToString layout as a number: (123.9, 45.2) gives 123000045.
            return ((decimal)((int)XCoord) * (decimal)(Math.Pow(10, 6))) + ((int)YCoord);
        }

        public KeyValuePair<double, double> ToKVP()
        {
            return new KeyValuePair<double, double>(XCoord, YCoord).Truncate();
        }

        public PrivoraPoint ClusterWithAccuracyOf(int accuracy)
        {
            // Rounds each coordinate up to the next multiple of accuracy. With 10, the value 12
            // gives 20, 20 stays 20 and -12 gives -10. The result is a 2D point with Id 0.
            return new PrivoraPoint((((int)(XCoord / accuracy))*accuracy) + (((XCoord % accuracy) > 0) ? accuracy : 0),
                                    (((int)(YCoord / accuracy)) * accuracy) + (((YCoord % accuracy) > 0) ? accuracy : 0));
        }

        public PrivoraPoint ShadowCopy()
        {
            return new PrivoraPoint(this);
        }
        #endregion
    }
}
