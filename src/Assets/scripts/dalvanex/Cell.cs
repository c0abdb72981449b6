using UnityEngine;
using dalvanex.geom;

namespace Assets.scripts.dalvanex
{
    /// <summary>
    /// One triangle of the navigation mesh. Side 0 runs A to B, side 1 B to C and side 2 C to A, and
    /// links[i] is the cell across side i (-1 on the border). Cells are wound clockwise seen from
    /// above, so their inside is on the LEFT_SIDE of each side (see Line2D). The rest is the A* state
    /// that NavMesh writes during a search.
    /// </summary>
    public class Cell
    {
        public int index;
        public int areaId;
        public int areaValue;

        public Vector3 pointA;
        public Vector3 pointB;
        public Vector3 pointC;
        public Vector3 center;
        public Vector3 noremal3D;

        public Line2D[] sides = new Line2D[3];
        public int[] links = new int[] { -1, -1, -1 };

        /// <summary>
        /// Cost of crossing this cell when it is entered through side i: the distance between the
        /// midpoints of side i and the next side. The map file overwrites it.
        /// </summary>
        public int[] wallDistance = new int[3];

        // Barycentric terms the map exporter stores with each cell. They are kept as read; the point
        // tests below work them out from the vertices, so they never depend on the file's convention.
        public float dot00;
        public float dot01;
        public float dot11;
        public float inverDeno;

        // A* state: f is the path cost from the search root, h the estimate to the goal. A cell whose
        // sessionId is not the current search's counts as unvisited.
        public int f;
        public int h;
        public bool isOpen;
        public Cell parent;
        public int sessionId;

        /// <summary>
        /// The side the path leaves this cell through. It starts at 0 so that reading the side of a
        /// cell no search has touched stays in range.
        /// </summary>
        public int arrivalWall;

        private int _p1Index = -1;
        private int _p2Index = -1;
        private int _p3Index = -1;

        public Cell(Vector3 a, Vector3 b, Vector3 c)
        {
            pointA = a;
            pointB = b;
            pointC = c;
            center = (a + b + c) / 3f;
            noremal3D = Vector3.Cross(b - a, c - a);
            noremal3D.Normalize();
            sides[0] = new Line2D(a, b);
            sides[1] = new Line2D(b, c);
            sides[2] = new Line2D(c, a);

            Vector3 mAB = (a + b) / 2f;
            Vector3 mBC = (b + c) / 2f;
            Vector3 mCA = (c + a) / 2f;
            wallDistance[0] = (int)Vector3.Distance(mAB, mBC);
            wallDistance[1] = (int)Vector3.Distance(mBC, mCA);
            wallDistance[2] = (int)Vector3.Distance(mCA, mAB);
        }

        public int p1_index
        {
            get { return _p1Index; }
            set { _p1Index = value; sides[0].paIndex = value; sides[2].pbIndex = value; }
        }

        public int p2_index
        {
            get { return _p2Index; }
            set { _p2Index = value; sides[0].pbIndex = value; sides[1].paIndex = value; }
        }

        public int p3_index
        {
            get { return _p3Index; }
            set { _p3Index = value; sides[1].pbIndex = value; sides[2].paIndex = value; }
        }

        public Line2D getSide(int i)
        {
            return sides[i];
        }

        /// <summary>
        /// The side shared with the cell of that index, or -1 when it is not a neighbour.
        /// </summary>
        public int getArrivalWall(int cellIndex)
        {
            for (int i = 0; i < 3; i++)
            {
                if (links[i] == cellIndex)
                {
                    return i;
                }
            }
            return -1;
        }

        public void setArrivalWall(int wall)
        {
            arrivalWall = wall;
        }

        public void setArrivalWallByCell(Cell cell)
        {
            int wall = getArrivalWall(cell.index);
            if (wall != -1)
            {
                arrivalWall = wall;
            }
        }

        public void computeHeuristic(Vector3 goal)
        {
            h = (int)Vector3.Distance(center, goal);
        }

        /// <summary>
        /// Casts a ray from pt along dir onto the cell's plane. True, with hit set, when the ray meets
        /// the plane ahead of pt inside the triangle.
        /// </summary>
        public bool checkRayCollision(Vector3 pt, Vector3 dir, ref Vector3 hit)
        {
            float denominator = Vector3.Dot(noremal3D, dir);
            if (Mathf.Abs(denominator) < 1e-6f)
            {
                return false;
            }
            float t = Vector3.Dot(noremal3D, pointA - pt) / denominator;
            if (t < 0f)
            {
                return false;
            }
            Vector3 p = pt + dir * t;
            if (!pointInPoly(p))
            {
                return false;
            }
            hit = p;
            return true;
        }

        /// <summary>
        /// Barycentric test on the ground plane (y ignored); points on the edges count as inside.
        /// </summary>
        public bool pointInPoly(Vector3 p)
        {
            float v0x = pointC.x - pointA.x, v0z = pointC.z - pointA.z;
            float v1x = pointB.x - pointA.x, v1z = pointB.z - pointA.z;
            float v2x = p.x - pointA.x, v2z = p.z - pointA.z;
            float d00 = v0x * v0x + v0z * v0z;
            float d01 = v0x * v1x + v0z * v1z;
            float d11 = v1x * v1x + v1z * v1z;
            float d02 = v0x * v2x + v0z * v2z;
            float d12 = v1x * v2x + v1z * v2z;
            float deno = d00 * d11 - d01 * d01;
            if (Mathf.Abs(deno) < 1e-9f)
            {
                return false;
            }
            float u = (d11 * d02 - d01 * d12) / deno;
            float v = (d00 * d12 - d01 * d02) / deno;
            const float eps = 1e-4f;
            return u >= -eps && v >= -eps && u + v <= 1f + eps;
        }

        /// <summary>
        /// Side test on the ground plane: inside or on an edge when the point is on the right of no
        /// side or on the left of no side, whichever way the cell is wound.
        /// </summary>
        public bool containPoint(Vector3 p)
        {
            bool right = false;
            bool left = false;
            for (int i = 0; i < 3; i++)
            {
                int c = sides[i].classifyPoint(p);
                right |= c == PointClassification.RIGHT_SIDE;
                left |= c == PointClassification.LEFT_SIDE;
            }
            return !(right && left);
        }
    }
}
