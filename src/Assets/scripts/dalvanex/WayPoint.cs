using UnityEngine;

namespace Assets.scripts.dalvanex
{
    /// <summary>
    /// A corner of a smoothed path: the point, the cell it belongs to on the cell path, and the mesh
    /// vertex index it sits on (-1 for the start and end points).
    /// </summary>
    public class WayPoint
    {
        public Cell cell;
        public Vector3 position;
        public int posIndex;

        public WayPoint(Cell cell, Vector3 position, int posIndex)
        {
            this.cell = cell;
            this.position = position;
            this.posIndex = posIndex;
        }
    }
}
