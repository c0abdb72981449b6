using UnityEngine;
using Assets.scripts.dalvanex;

namespace dalvanex.geom
{
    /// <summary>
    /// A segment on the ground plane: x and z are tested, y only rides along on the end points.
    /// Seen from above (x to the right, z up), RIGHT_SIDE is the side that
    /// MathUtil.getLineNormal(pointA, pointB) points to: TempWallData pushes movers out along that
    /// normal, and the navigation cells keep their inside on the LEFT_SIDE of every side, so a
    /// crossed boundary side has the outside of the mesh on its right.
    /// </summary>
    public class Line2D
    {
        public Vector3 pointA;
        public Vector3 pointB;

        // Mesh vertex indices of the end points; -1 when the point is not a mesh vertex.
        public int paIndex = -1;
        public int pbIndex = -1;

        public Line2D(Vector3 a, Vector3 b)
        {
            pointA = a;
            pointB = b;
        }

        public void setPointB(Vector3 b)
        {
            pointB = b;
        }

        /// <summary>
        /// RIGHT_SIDE, LEFT_SIDE or ON_LINE by the signed distance of p from the line. A line of zero
        /// length calls every point ON_LINE.
        /// </summary>
        public int classifyPoint(Vector3 p, float epsilon = PointClassification.EPSILON)
        {
            float dx = pointB.x - pointA.x;
            float dz = pointB.z - pointA.z;
            float len = Mathf.Sqrt(dx * dx + dz * dz);
            if (len <= 0f)
            {
                return PointClassification.ON_LINE;
            }
            float dist = (dx * (p.z - pointA.z) - dz * (p.x - pointA.x)) / len;
            if (dist > epsilon)
            {
                return PointClassification.RIGHT_SIDE;
            }
            if (dist < -epsilon)
            {
                return PointClassification.LEFT_SIDE;
            }
            return PointClassification.ON_LINE;
        }

        /// <summary>
        /// Crosses this line (A to B) with line (C to D). point gets the crossing on this line, its y
        /// taken along A to B. SEGMENTS_INTERSECT means the crossing lies on both segments, ends
        /// included; A_BISECTS_B that it lies on the other segment only, B_BISECTS_A on this one only.
        /// point is left unchanged for COLLINEAR and PARALELL.
        /// </summary>
        public int intersection(Line2D line, ref Vector3 point)
        {
            float rx = pointB.x - pointA.x;
            float rz = pointB.z - pointA.z;
            float sx = line.pointB.x - line.pointA.x;
            float sz = line.pointB.z - line.pointA.z;
            float acx = pointA.x - line.pointA.x;
            float acz = pointA.z - line.pointA.z;

            float denominator = rx * sz - rz * sx;
            float numeratorAB = acz * sx - acx * sz;
            if (Mathf.Abs(denominator) < 1e-9f)
            {
                return Mathf.Abs(numeratorAB) < 1e-9f ? PointClassification.COLLINEAR : PointClassification.PARALELL;
            }
            float factorAB = numeratorAB / denominator;
            float factorCD = (acz * rx - acx * rz) / denominator;

            point.x = pointA.x + factorAB * rx;
            point.y = pointA.y + factorAB * (pointB.y - pointA.y);
            point.z = pointA.z + factorAB * rz;

            bool onAB = factorAB >= 0f && factorAB <= 1f;
            bool onCD = factorCD >= 0f && factorCD <= 1f;
            if (onAB && onCD)
            {
                return PointClassification.SEGMENTS_INTERSECT;
            }
            if (onCD)
            {
                return PointClassification.A_BISECTS_B;
            }
            if (onAB)
            {
                return PointClassification.B_BISECTS_A;
            }
            return PointClassification.LINES_INTERSECT;
        }

        /// <summary>
        /// Same segment, in either direction: the side two neighbouring cells share is stored once in
        /// each, running opposite ways.
        /// </summary>
        public bool equals(Line2D line)
        {
            if (line == null)
            {
                return false;
            }
            return (samePoint(pointA, line.pointA) && samePoint(pointB, line.pointB))
                || (samePoint(pointA, line.pointB) && samePoint(pointB, line.pointA));
        }

        public bool isSameLine(Line2D line)
        {
            return equals(line);
        }

        private static bool samePoint(Vector3 a, Vector3 b)
        {
            return MathUtil.equalsVector2(a.x, a.z, b.x, b.z, 1e-3f);
        }
    }
}
