/*
 * Decodes a binary navigation map into a vertex list, a triangle cell list and a NavMesh with its
 * 2D BSP tree. read consumes the bytes strictly in order: a version byte, the vertex block, the
 * cell block, and then the tree, which reads the rest of the same stream. Versions above 1 add one
 * byte per vertex and one byte per cell.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.scripts.dalvanex;

public class MapData
{
    public NavMesh nav;
    private int version;
    private List<Cell> _cellList;
    private List<Vector3> _verList;
    private List<int> _allInAreaList;

    public void read(byte[] br)
    {
        _verList = new List<Vector3>();
        _cellList = new List<Cell>();
        _allInAreaList = new List<int>();

        ByteArray ba = new ByteArray(br);
        version = ba.readInt8();

        // The vertex block holds a count, then three int32 coordinates per vertex, so positions
        // are whole numbers stored as floats. From version 2 on, each vertex also carries a type
        // byte.
        int len = ba.readInt32();
        int nCount = 0;
        for (int i = 0; i < len; ++i)
        {
            Vector3 v = new Vector3(ba.readInt32(), ba.readInt32(), ba.readInt32());
            if (version > 1)
            {
                int type = ba.readByte();
                // This list stays empty for version 1 data, and NavMesh then receives an empty
                // list.
                _allInAreaList.Add(type);
                if (type == 1)
                {
                    nCount++;
                }
            }
            _verList.Add(v);
        }

        len = ba.readInt32();
        for (int i = 0; i < len; ++i)
        {
            int area = ba.readInt16();
            int idx1 = ba.readInt16();
            int idx2 = ba.readInt16();
            int idx3 = ba.readInt16();

            // The indices point into the vertex block read above, so that block must come first.
            // An index not below the vertex count makes the List indexer throw.
            Cell cell = new Cell(_verList[idx1], _verList[idx2], _verList[idx3]);
            cell.p1_index = idx1;
            cell.p2_index = idx2;
            cell.p3_index = idx3;

            cell.areaId = area;
            cell.index = i;

            cell.links[0] = ba.readInt16();
            cell.links[1] = ba.readInt16();
            cell.links[2] = ba.readInt16();
            cell.dot00 = ba.readFloat32();
            cell.dot01 = ba.readFloat32();
            cell.dot11 = ba.readFloat32();
            cell.inverDeno = ba.readFloat32();

            if (version > 1)
            {
                cell.areaValue = ba.readByte();
            }

            cell.wallDistance[0] = ba.readInt16();
            cell.wallDistance[1] = ba.readInt16();
            cell.wallDistance[2] = ba.readInt16();

            _cellList.Add(cell);
        }

        nav = new NavMesh();
        nav.setData(_cellList, _allInAreaList);

        nav.rootNode = new Bsp2dTreeNode();
        nav.rootNode.decode(ba, nav);
    }

    public List<Cell> cellList
    {
        get { return _cellList; }
    }

    public List<Vector3> verList
    {
        get { return _verList; }
    }
}
