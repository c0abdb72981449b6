/*
 * Finds walking paths over a mesh of triangle cells that are linked through shared sides, and
 * casts 2D rays across that mesh. setData must run first: it hands over the cell list and the
 * per-vertex flag list, and it sizes the search heap. findPath snaps both ends onto the mesh, and
 * buildPath then runs a best-first search from the end cell back to the start cell, storing
 * parents on the cells. getPath reads that parent chain through getCellPath and turns it into
 * points by repeated funnel steps in getFurthestWayPoint, where flagged corners can be shortcut
 * with rayCrossCell. Search state lives on the Cell objects and in the shared open and closed
 * lists, marked by a static session counter, so two searches must not run at once.
 */
using System;
using System.Collections.Generic;
using dalvanex.geom;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Assets.scripts.dalvanex
{
    public class NavMesh
    {
        /// <summary>
        /// Chooses how getPath emits points: 1 intersects each chain cell's arrival wall with a
        /// plane built from the current waypoint segment, and any other value, 2 here, emits the
        /// funnel waypoints directly.
        /// </summary>
        private int findType = 2;

        /// <summary>
        /// Incremented once per findPath. A cell whose sessionId differs from it counts as
        /// unvisited in buildPath, so the search fields on cells never need clearing between
        /// searches. Being static, it is shared by every NavMesh instance.
        /// </summary>
        private static int pathSessionId;
        /// <summary>
        /// All cells; the values in Cell.links and the indices returned by the BSP tree are
        /// positions in this list.
        /// </summary>
        private List<Cell> _cellVector;
        /// <summary>
        /// Indexed by a waypoint's posIndex, a wall vertex index; an entry of 1 marks a corner that
        /// getPath tries to cut with a straight ray, and an empty list turns that pass off.
        /// </summary>
        private List<int> _allInAreaList;

        /// <summary>
        /// Priority queue of discovered cells ordered by compare; it is only created in setData, so
        /// buildPath cannot run before setData.
        /// </summary>
        private Heap openList;
        /// <summary>
        /// Cells in the order they were popped; after a successful search its last entry is the
        /// start cell, which getCellPath walks back from.
        /// </summary>
        private List<Cell> closeList;

        /// <summary>
        /// Spatial index over the cells: findPoints gives candidate cell indices for a position, or
        /// null, and the BSP form of findClosestCell depends on it being set.
        /// </summary>
        public Bsp2dTreeNode rootNode;

        public NavMesh()
        {
            closeList = new List<Cell>();
        }

        public void setData(List<Cell> cells, List<int> aList)
        {
            _cellVector = cells;
            _allInAreaList = aList;
            // The heap is rebuilt on every call because its capacity is tied to this cell count.
            openList = new Heap(_cellVector.Count, compare);
        }

        public Cell getCell(int index)
        {
            return _cellVector[index];
        }

        public CrossPlaneData findClosestCell(Vector3 pt, int areaId = -1)
        {
            return findClosestCell(pt, Direction2D.Y_AXIS, areaId);
        }

        /// <summary>
        /// Brute-force form of the ray lookup that tests every cell instead of the BSP candidates.
        /// Of all hits it keeps the one with the largest y, e.g. hits at y 2 and y 5 return the y 5
        /// point; -100000000 only seeds that comparison.
        /// </summary>
        public CrossPlaneData findClosestCellmmm(Vector3 pt, Vector3 dir, int areaId = -1) {
            Vector3 p = new Vector3();
            float minY = -100000000f;
            CrossPlaneData rs = null;
            for (int i = 0; i < _cellVector.Count; i++) {
                var cell = _cellVector[i];
                // areaId -1 accepts cells of any area.
                if (areaId==-1 || cell.areaId == areaId) {
                    if (cell.checkRayCollision(pt, dir, ref p) && minY < p.y) {
                        minY = p.y;
                        rs = new CrossPlaneData(cell, p);
                    }
                }
            }
            return rs;
        }

        /// <summary>
        /// Same highest-hit rule as the brute-force form, but only over the cells the BSP tree
        /// lists for pt; returns null when the tree has no entry or no candidate is hit.
        /// </summary>
        public CrossPlaneData findClosestCell(Vector3 pt,Vector3 dir,int areaId = -1) {
            List<int> arr = rootNode.findPoints(pt);
            if (arr == null) {
                return null;
            }
            Vector3 p = new Vector3();
            float minY = -100000000f;
            CrossPlaneData rs = null;
            for (int i = 0; i < arr.Count; i++) {
                var cell = _cellVector[arr[i]];
                if(areaId==-1|| cell.areaId == areaId) {
                    if (cell.checkRayCollision(pt, dir, ref p) && minY < p.y) {
                        minY = p.y;
                        rs = new CrossPlaneData(cell, p);
                    }
                }
            }
            return rs;
        }

        /// <summary>
        /// Returns a point list from start to end, or null when either position cannot be placed on
        /// a cell or no route links them. Both ends come from Scene3DControl.getRoundCellByPos, so
        /// the first and last points are the snapped positions rather than the raw arguments.
        /// </summary>
        public List<Vector3> findPath(Vector3 startPointPx, Vector3 endPointPx)
        {
            pathSessionId++;
            CrossPlaneData startCpd = Scene3DControl.getInstance().getRoundCellByPos(startPointPx);
            CrossPlaneData endCpd = Scene3DControl.getInstance().getRoundCellByPos(endPointPx);

            List<Vector3> pathPositionArr ;
            if (startCpd == null || endCpd == null) {
                Debug.Log("没有路径。st:" + startPointPx + "  cpd:" + startCpd + "    et:" + endPointPx + "   ecpd:" + endCpd);
                return null;
            }

            // When both ends share one cell the path is just the two snapped points, with no
            // search.
            if (startCpd.cell.index == endCpd.cell.index) {
                pathPositionArr = new List<Vector3>();
                pathPositionArr.Add(startCpd.pos);
                pathPositionArr.Add(endCpd.pos);
            }
            else {
                // buildPath returns null when the end cell cannot reach the start cell.
                pathPositionArr = buildPath(startCpd.cell, startCpd.pos, endCpd.cell, endCpd.pos);
            }

            return pathPositionArr;
        }

        /// <summary>
        /// The search runs backwards, from endCell toward startCell, so each cell's parent is one
        /// step closer to the end and the chain read from the start cell is already in walking
        /// order. f is the summed wallDistance cost from the end cell, h comes from
        /// computeHeuristic toward startPos, and compare ranks cells by f + h.
        /// </summary>
        public List<Vector3> buildPath(Cell startCell, Vector3 startPos, Cell endCell, Vector3 endPos)
        {
            // Both lists are reused across calls and must be emptied before a new search.
            openList.clear();
            closeList.Clear();

            openList.put(endCell);
            // The end cell is the root: zero cost and no parent, which is where getCellPath stops.
            endCell.f = 0;
            endCell.h = 0;
            endCell.isOpen = false;
            endCell.parent = null;
            // Stamping the root with the current session keeps its neighbours from treating it as
            // unvisited.
            endCell.sessionId = pathSessionId;
            bool isFind = false;

            Cell cell = null;
            Cell subCell = null;

            while(openList.size > 0)
            {
                cell = openList.pop();
                closeList.Add(cell);

                // The goal test happens on pop, not on discovery, so the start cell is accepted
                // only once it is the best remaining entry.
                if (cell == startCell)
                {
                    isFind = true;
                    break;
                }

                int i;
                for (i = 0; i < 3; i++)
                {
                    var linkId = cell.links[i];
                    if (linkId < 0) //边界没有链接
                    {
                        continue;
                    }

                    if ((subCell = _cellVector[linkId]) == null)
                        continue;

                    // First visit in this search: stamp the cell, record the arriving cell as its
                    // parent, and cost it as the parent's f plus the wallDistance of the side
                    // shared with the parent. Example: parent f 10 and wallDistance 4 give f 14.
                    if (subCell.sessionId!=pathSessionId)
                    {
                        subCell.sessionId = pathSessionId;
                        subCell.parent = cell;
                        subCell.isOpen = true;
                        // getArrivalWall finds which side of this cell leads to the parent; when
                        // walking toward the end, that side is the one the cell is left through.
                        int arrivalWall = subCell.getArrivalWall(cell.index);
                        // f and h are both set before put, so the heap receives the cell with its
                        // full score.
                        subCell.computeHeuristic(startPos);
                        int d = subCell.wallDistance[arrivalWall];
                        subCell.f = cell.f + d;
                        openList.put(subCell);
                        subCell.setArrivalWall(arrivalWall);
                    }
                    else if (subCell.isOpen)
                    {
                        // Already discovered and still open: it is re-parented only if arriving
                        // from this cell is cheaper, and never onto this cell's own parent, which
                        // would link the two cells as each other's parent.
                        int arrivalWall = subCell.getArrivalWall(cell.index);

                        int d = subCell.wallDistance[arrivalWall];
                        if (subCell.index != cell.parent.index && cell.f + d < subCell.f)
                        {
                            subCell.f = cell.f + d;
                            subCell.parent = cell;
                            subCell.setArrivalWall(arrivalWall);
                        }
                    }
                    else
                    {
                        // Only the end cell, never opened, comes here: a popped cell keeps isOpen, so
                        // the branch above can still give it a cheaper parent.
                        subCell = null;
                    }
                }
            }

            // When the open list runs empty before the start cell is popped, the search has failed
            // and null is returned.
            if(isFind)
                return getPath(startPos, endPos);

            return null;
        }

        /// <summary>
        /// Positive when a has the lower f + h, e.g. a at 10 + 3 and b at 12 + 4 give 3; the Heap
        /// receives this function as its ordering.
        /// </summary>
        private int compare(Cell a, Cell b)
        {
            return b.f + b.h - a.f - a.h;
        }

        /// <summary>
        /// Turns the cell chain into positions: start, then corner points, then end. Returns null
        /// when the chain is empty or when the funnel walk needs more than 200 steps.
        /// </summary>
        private List<Vector3> getPath(Vector3 start, Vector3 end)
        {
            // cellPath runs from the start cell to the end cell.
            List<Cell> cellPath = getCellPath();
            if (cellPath == null || cellPath.Count == 0)
            {
                return null;
            }

            List<Vector3> rsPath = new List<Vector3>();
            rsPath.Add(start);

            // A chain of one cell means a straight two-point path.
            if (cellPath.Count == 1)
            {
                rsPath.Add(end);
                return rsPath;
            }

            List<WayPoint> wayPointPath = new List<WayPoint>();

            // The first waypoint sits at start with posIndex -1, so the corner-cutting pass below
            // never rewrites it.
            WayPoint wp = new WayPoint(cellPath[0], start, -1);
            wayPointPath.Add(wp);

            int safeCount = 0;
            // Each step jumps to the furthest point visible through the funnel; the loop ends when
            // a step lands on end, and the counter caps it at 200 steps.
            while (!MathUtil.isSamePoint(wp.position, end))
            {
                wp = getFurthestWayPoint(wp, cellPath, end);
                wayPointPath.Add(wp);
                safeCount++;
                if (safeCount > 200)
                {
                    return null;
                }
            }


            int ii;
            int jj;
            // When the first corner was reported in the start cell itself, it is given instead to
            // the last chain cell, scanning from the end, whose polygon contains that point.
            if (wayPointPath.Count > 1 && wayPointPath[0].cell.index == wayPointPath[1].cell.index)
            {
                ii = cellPath.Count - 1;
                while (ii >= 0)
                {
                    if (cellPath[ii].pointInPoly(wayPointPath[1].position))
                    {
                        wayPointPath[1].cell = cellPath[ii];
                        break;
                    }
                    ii--;
                }
            }

            CrossCellLine cList;
            List<Cell> cellList;
            int cLen = wayPointPath.Count;
            int n;


            // Corner-cutting pass, run only when flag data exists. For each waypoint whose vertex
            // is flagged 1, a straight line is cast from the previous waypoint to the next one; if
            // it reaches the next waypoint's cell through linked cells, the waypoint is dropped
            // and the crossed cells are spliced into cellPath.
            if (_allInAreaList.Count != 0)
            {
                ii = 0;
                while (ii < cLen)
                {
                    if (wayPointPath[ii].posIndex != -1 && _allInAreaList[wayPointPath[ii].posIndex] == 1)
                    {
                        WayPoint twoBack = null;
                        if (ii - 2 >= 0)
                        {
                            twoBack = wayPointPath[ii - 2];
                        }
                        // ii - 1 is at least 0 here because the waypoint at index 0 has posIndex
                        // -1.
                        WayPoint oneBack = wayPointPath[ii - 1];
                        WayPoint oneFront = wayPointPath[ii + 1];

                        CrossCellLine crossLine = null;
                        // With two waypoints behind, the ray starts 3 units back from oneBack
                        // toward twoBack. Example: twoBack at (0,0,0) and oneBack at (10,0,0) give
                        // a start of (7,0,0).
                        if (twoBack != null)
                        {
                            Vector3 oneBackPointStart = twoBack.position;
                            Vector3 currentPointEnd = new Vector3(oneBack.position.x, oneBack.position.y, oneBack.position.z);

                            Vector3 currentPointDir = oneBackPointStart - currentPointEnd;
                            currentPointDir.Normalize();
                            currentPointEnd = currentPointEnd + currentPointDir * 3;
                            crossLine = rayCrossCell(oneBack.cell, currentPointEnd, oneFront.cell, oneFront.position);
                        }
                        else
                        {
                            crossLine = rayCrossCell(oneBack.cell, oneBack.position, oneFront.cell, oneFront.position);
                        }

                        if (crossLine != null)
                        {
                            cList = crossLine; // rayPathPoint 发射射线碰到的格子和格子边碰上的墙对面的格子
                            cellList = cList.arr;

                            // ii-- together with the ii++ below makes the next round examine the
                            // waypoint that just moved into this slot.
                            wayPointPath.RemoveAt(ii);
                            cLen--;
                            ii--;

                            n = cellPath.IndexOf(oneBack.cell);//当前格子的顺序，如果点在此格子里
                            int mLen = cellPath.IndexOf(oneFront.cell);//点在此格子里

                            // Removes only the chain cells strictly between the two, e.g. n 2 with
                            // oneFront at 5 removes entries 3 and 4.
                            cellPath.RemoveRange(n + 1, mLen - n - 1);//如果路劲上此格子中间隔着其它格子，occluder区域通过射线的格子都不会在路劲上

                            cellList[cellList.Count - 1].setArrivalWallByCell(oneFront.cell);//发射射线碰到格子边的墙的对面的格子
                            // The first cell the ray recorded is oneBack.cell, which is already in
                            // the chain at n.
                            cellList.RemoveAt(0);

                            while (true)
                            {
                                if (cellList.Count == 0)
                                    break;
                                // Taking cells from the back and always inserting at n + 1 leaves
                                // the crossed cells in ray order right after oneBack.cell.
                                Cell command = cellList[cellList.Count - 1];
                                cellList.RemoveAt(cellList.Count - 1);
                                cellPath.Insert(n + 1, command);
                            }

                            // Each crossed cell's arrival wall is reset to the side index that
                            // rayCrossCell recorded for the ray leaving it.
                            jj = 0;
                            while (jj < cellPath.Count)
                            {
                                if (cList.resetCellWall.ContainsKey(cellPath[jj].index))
                                {
                                    cellPath[jj].setArrivalWall(cList.resetCellWall[cellPath[jj].index]);
                                }

                                jj++;
                            }

                            // oneBack.cell now leads into the first spliced cell, so its arrival
                            // wall is pointed at that cell.
                            cellPath[n].setArrivalWallByCell(cellPath[n + 1]);
                        }
                    }

                    ii++;
                }
            }

            Vector3 v1;
            Vector3 v2 = Vector3.zero;
            Vector3 pt = start;

            // Plane mode: v2 is a horizontal vector perpendicular to the current waypoint segment
            // and pt is that segment's start. An all-zero v2 forces the first segment to load, and
            // the segment advances when a chain cell contains the next waypoint.
            if (findType == 1)
            {
                ii = 0;
                while (ii < cellPath.Count - 1)
                {
                    if (wayPointPath.Count > 1)
                    {
                        if (((v2.x == 0 && v2.y == 0 && v2.z == 0) || cellPath[ii].containPoint(wayPointPath[0].position)))
                        {
                            v1 = new Vector3(wayPointPath[1].position.x - wayPointPath[0].position.x, 0, wayPointPath[1].position.z - wayPointPath[0].position.z);
                            v1.Normalize();
                            v2 = Vector3.Cross(v1, Direction2D.Y_AXIS);
                            pt = wayPointPath[0].position;
                            wayPointPath.RemoveAt(0);
                        }
                    }

                    Cell cell = cellPath[ii];
                    Line2D side = cell.sides[cell.arrivalWall];

                    Vector3 pp = new Vector3();
                    if (MathUtil.getLineCrossPlane(side.pointA, side.pointB - side.pointA, v2, pt, ref pp))
                    {
                        int len = rsPath.Count;

                        if (len > 0)
                        {
                            var p0 = rsPath[len - 1];

                            // Manhattan distance: a crossing within 1 unit of the last emitted
                            // point is skipped, and a kept crossing is snapped onto the mesh with
                            // getRoundCellByPos.
                            float dis = Math.Abs(p0.x - pp.x)+ Math.Abs(p0.y - pp.y)+ Math.Abs(p0.z - pp.z);

                            if (dis > 1f)
                            {

                                CrossPlaneData p = Scene3DControl.getInstance().getRoundCellByPos(pp);
                                if (p != null)
                                {
                                    rsPath.Add(p.pos);
                                }
                            }
                        }
                        else
                        {
                            CrossPlaneData p = Scene3DControl.getInstance().getRoundCellByPos(pp);
                            if (p != null)
                            {
                                rsPath.Add(p.pos);
                            }
                        }
                    }
                    ii++;
                }
            }
            else
            {
                // Default mode emits only the interior waypoints, since start was added first and
                // end is appended after.
                ii = 1;

                while (ii < wayPointPath.Count - 1)
                {
                    rsPath.Add(wayPointPath[ii].position);
                    ii++;
                }
            }
            rsPath.Add(end);
            return rsPath;
        }

        /// <summary>
        /// Walks parents from the last closed cell, which is the start cell after a successful
        /// search, to the root end cell, so the list is in walking order.
        /// </summary>
        private List<Cell> getCellPath()
        {
            List<Cell> rsPath = new List<Cell>();

            Cell cell = closeList[closeList.Count - 1];

            rsPath.Add(cell);

            while (cell.parent != null)
            {
                cell = cell.parent;
                rsPath.Add(cell);
            }

            return rsPath;
        }

        /// <summary>
        /// One funnel step. The funnel opens from the waypoint across the two ends of its cell's
        /// arrival wall, and each later chain cell's arrival wall, or end for the last cell,
        /// narrows it. When a new point lands beyond the opposite edge, the funnel has closed and
        /// that edge's end point becomes the next waypoint; if it never closes, end is returned.
        /// classifyPoint results are compared with 1 and 2, the values PointClassification names
        /// RIGHT_SIDE and LEFT_SIDE.
        /// </summary>
        private WayPoint getFurthestWayPoint(WayPoint wayPoint, List<Cell> cellPath, Vector3 end)
        {

            Vector3 start = wayPoint.position;

            Cell cc = wayPoint.cell;
            Cell cell = cc;
            Cell last = cc;
            // Scanning starts at the chain cell after the waypoint's own cell.
            int i = cellPath.IndexOf(cc);

            Line2D wall = cc.sides[cc.arrivalWall];

            Vector3 pa = wall.pointA;
            int paIndex = wall.paIndex;

            Vector3 pb = wall.pointB;
            int pbIndex = wall.pbIndex;

            Line2D la = new Line2D(start, pa);
            Line2D lb = new Line2D(start, pb);

            Vector3 cpa;
            int cpaIndex;

            Vector3 cpb;
            int cpbIndex;

            int len = cellPath.Count;
            for (int j = i + 1; j < len; j++)
            {
                cc = cellPath[j];

                wall = cc.sides[cc.arrivalWall];

                // The last chain cell has no exit side, so both funnel ends collapse onto end.
                if (j == len - 1)
                {
                    cpa = end;
                    cpaIndex = -1;

                    cpb = end;
                    cpbIndex = -1;
                }
                else
                {
                    cpa = wall.pointA;
                    cpaIndex = wall.paIndex;
                    cpb = wall.pointB;
                    cpbIndex = wall.pbIndex;
                }


                if (!MathUtil.isSamePoint(pa, cpa))
                {
                    // The new point on the pa side has crossed the pb edge, so the funnel has
                    // closed there and pb, in the cell where that edge last tightened, becomes the
                    // next waypoint.
                    if (lb.classifyPoint(cpa) == 2)
                    {
                        return new WayPoint(last, pb, pbIndex);
                    }
                    else if (la.classifyPoint(cpa) != 1)
                    {
                        // Reached only when cpa is not on side 1 of the pa edge, so this edge only
                        // ever narrows the funnel.
                        pa = cpa;
                        paIndex = cpaIndex;
                        cell = cc;

                        la.setPointB(pa);
                    }
                }

                if (!MathUtil.isSamePoint(pb, cpb))
                {
                    // Mirror of the pa case: the new point on the pb side has crossed the pa edge,
                    // so pa closes the funnel.
                    if (la.classifyPoint(cpb) == 1)
                    {
                        return new WayPoint(cell, pa, paIndex);
                    }
                    else if (lb.classifyPoint(cpb) != 2)
                    {
                        pb = cpb;
                        pbIndex = cpbIndex;
                        last = cc;

                        lb.setPointB(pb);
                    }
                }
            }

            // No closure along the whole chain, so end is the next waypoint.
            return new WayPoint(cellPath[len - 1], end, -1);
        }

        /**
        * ray detection
        */
        private CrossCellLine rayCrossCell(Cell stCell, Vector3 stPoint, Cell endCell, Vector3 endPoint)
        {
            // Walks the segment from stPoint to endPoint cell by cell, leaving each cell through
            // the side that intersection reports as 2. It records each cell it leaves and, in
            // resetCellWall, the index of that side. The record is returned once the next cell is
            // endCell, which itself is not added; null is returned when the segment meets a side
            // with no link, crosses no side, or 50 steps pass.
            CrossCellLine crossLine = new CrossCellLine();
            crossLine.arr = new List<Cell>();
            crossLine.resetCellWall = new Dictionary<int, int>();

            Line2D line = new Line2D(stPoint, endPoint);
            Line2D collision = null;

            int i;
            Vector3 instersection;
            Cell cell = stCell;
            Cell next = null;
            int len = 0;

            for (i = 0; i < 50; i++)
            {
                instersection = new Vector3();
                next = null;
                for (int j = 0; j < 3; j++)
                {
                    var side = cell.getSide(j);
                    // The side just crossed is shared with the cell now entered, so it is skipped
                    // to keep the walk going forward.
                    if (collision == null || !collision.equals(side))
                    {
                        if (line.intersection(side, ref instersection) == 2)
                        {
                            collision = side;
                            crossLine.resetCellWall[cell.index] = j;
                            crossLine.arr.Add(cell);
                            if (cell.links[j] == -1)
                            {
                                break;
                            }

                            next = _cellVector[cell.links[j]];
                            break;
                        }
                    }
                }

                if (next == null)
                {
                    return null;
                }

                if (next.index == endCell.index)
                {
                    break;
                }
                else if (next == null || next.index == endCell.index)
                {
                    return null;
                }

                len++;
                if (len > 200)
                {
                    return null;
                }

                cell = next;
            }

            if (i == 50)
            {
                return null;
            }

            return crossLine;
        }

        /// <summary>
        /// Casts a horizontal ray 10000 units from st along dir's x and z and lists every cell side
        /// it crosses until a side with no link stops it. When len is not -1, its square is
        /// compared with the squared horizontal distance of each crossing, and one crossing past it
        /// makes the whole call return null. Example: len 5 becomes 25, and a crossing 3 and 4
        /// units away gives 25, which still passes.
        /// </summary>
        public List<CrossLinePoint> rayPointList(Vector3 st, Vector3 dir, int len = -1)
        {
            if (len != -1)
            {
                len *= len;
            }

            List<CrossLinePoint> rsArr = new List<CrossLinePoint>();
            // The start cell is found by casting from 500 units back along Direction2D.Y_AXIS from
            // st.
            CrossPlaneData closestCpd = findClosestCell(st - 500 * Direction2D.Y_AXIS);
            if (closestCpd == null)
            {
                return rsArr;
            }
            Cell startCell = closestCpd.cell;

            Line2D line = new Line2D(st, new Vector3(st.x + 10000f * dir.x, st.y, st.z + 10000f * dir.z));
            Line2D collision = null;

            Vector3 instersection;
            Cell cell = startCell;
            Cell next = null;

            while (true)
            {
                instersection = new Vector3();
                next = null;
                for (int j = 0; j < 3; j++)
                {
                    var side = cell.getSide(j);

                    if (collision == null || !collision.equals(side))
                    {
                        if (line.intersection(side, ref instersection) == 2)
                        {
                            collision = side;

                            CrossLinePoint cp = new CrossLinePoint();
                            // The line itself stays at st.y, so each crossing point takes the
                            // crossed cell's centre height.
                            instersection.y = cell.center.y;
                            cp.p = instersection;
                            cp.line = side;
                            rsArr.Add(cp);

                            if (cell.links[j] == -1)
                            {
                                break;
                            }

                            next = _cellVector[cell.links[j]];
                            break;
                        }
                    }
                }

                if (len != -1)
                {
                    float tt = (instersection.x - st.x) * (instersection.x - st.x) + (instersection.z - st.z) * (instersection.z - st.z);
                    if (len < tt)
                    {
                        return null;
                    }
                    else if (next == null)
                    {
                        break;
                    }
                }
                else
                {
                    if (next == null)
                    {
                        break;
                    }
                }

                cell = next;
            }

            return rsArr;
        }

        /// <summary>
        /// Returns the start hit, then each side crossing, then ep in its own cell. It returns an
        /// empty list when st has no cell, null when ep has none, and the partial list without ep
        /// when a side with no link is reached first.
        /// </summary>
        public List<CrossPlaneData> rayPointList(Vector3 st, Vector3 ep)
        {
            List<CrossPlaneData> rsArr = new List<CrossPlaneData>();
            CrossPlaneData closestCpd = findClosestCell(st - 500 * Direction2D.Y_AXIS);
            if (closestCpd == null)
            {
                return rsArr;
            }
            Cell startCell = closestCpd.cell;

            CrossPlaneData endClosetCpd = findClosestCell(ep - 500 * Direction2D.Y_AXIS);
            Cell endCell = null;

            if (endClosetCpd != null)
            {
                endCell = endClosetCpd.cell;
            }

            if (startCell==null|| endCell==null) {
                return null;
            }

            rsArr.Add(closestCpd);

            if(startCell.index == endCell.index) {
                rsArr.Add(endClosetCpd);
                return rsArr;
            }

            Line2D line = new Line2D(st, ep);
            Line2D collision = null;

            Vector3 instersection;
            Cell cell = startCell;
            Cell next = null;

            do {
                instersection = new Vector3();
                next = null;
                for (int j = 0; j < 3; j++)
                {
                    var side = cell.getSide(j);

                    if (collision == null || !collision.equals(side))
                    {
                        if (line.intersection(side, ref instersection) == 2)
                        {
                            collision = side;
                            rsArr.Add(new CrossPlaneData(cell, instersection));
                            if (cell.links[j] == -1)
                            {
                                break;
                            }

                            next = _cellVector[cell.links[j]];
                            break;
                        }
                    }
                }
                if (next == null)
                {
                    return rsArr;
                }
                else
                {
                    cell = next;
                }
            } while (endCell == null || cell.index != endCell.index);
            rsArr.Add(new CrossPlaneData(endCell, ep));

            return rsArr;
        }

        /// <summary>
        /// Same walk as the direction form of rayPointList, but it starts from a given cell and
        /// returns only the last side crossed before the walk stopped, or null when no side was
        /// crossed or a crossing lies beyond len.
        /// </summary>
        public Line2D rayCrossLastLine(Vector3 st, Cell startCell, Vector3 dir, float len = -1)
        {
            if (len != -1)
            {
                len *= len;
            }
            
            Line2D line = new Line2D(st, new Vector3(st.x + 10000f * dir.x, st.y, st.z + 10000f * dir.z));
            Line2D collision = null;

            Vector3 instersection;
            Cell cell = startCell;
            Cell next=null;

            while (true)
            {
                instersection = new Vector3();
                next = null;
                for (int j = 0; j < 3; j++)
                {
                    var side = cell.getSide(j);

                    if (collision == null || !collision.equals(side))
                    {
                        if (line.intersection(side, ref instersection) == 2)
                        {
                            collision = side;

                            if (cell.links[j] == -1)
                            {
                                break;
                            }

                            next = _cellVector[cell.links[j]];
                            break;
                        }
                    }
                }

                if (len != -1)
                {
                    float tt = (instersection.x - st.x) * (instersection.x - st.x) + (instersection.z - st.z) * (instersection.z - st.z);
                    if (len < tt)
                    {
                        return null;
                    }
                    else if (next == null)
                    {
                        break;
                    }
                }
                else
                {
                    if (next == null)
                    {
                        break;
                    }
                }

                cell = next;
            }

            return collision;
        }
    }

    /// <summary>
    /// Orders cells by f alone: Compare is positive when a's f is smaller, so an ascending sort
    /// puts larger f first.
    /// </summary>
    public class SortClass : System.Collections.IComparer
    {
        int System.Collections.IComparer.Compare(object a, object b)
        {
            return (b as Cell).f - (a as Cell).f;
        }
    }
}
