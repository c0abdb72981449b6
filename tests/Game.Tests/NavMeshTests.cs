using System;
using System.Collections.Generic;
using System.IO;
using Assets.scripts.dalvanex;
using UnityEngine;
using Xunit;

public class NavMeshTests
{
    // A 3x3 grid of 100-unit squares with the middle square missing (a hole), plus one square far
    // away with no link to the grid. Each square is two clockwise triangles, as the map exporter
    // writes them; the bytes follow the .mpt layout MapData.read decodes.
    private static NavMesh buildMesh()
    {
        var verts = new List<Vector3>();
        for (int j = 0; j <= 3; j++)
            for (int i = 0; i <= 3; i++)
                verts.Add(new Vector3(i * 100, 0, j * 100));
        int island = verts.Count;
        verts.Add(new Vector3(1000, 0, 0));
        verts.Add(new Vector3(1100, 0, 0));
        verts.Add(new Vector3(1100, 0, 100));
        verts.Add(new Vector3(1000, 0, 100));

        var tris = new List<int[]>();
        Action<int, int, int, int> square = (v00, v10, v11, v01) =>
        {
            tris.Add(new[] { v00, v01, v11 });
            tris.Add(new[] { v00, v11, v10 });
        };
        for (int j = 0; j < 3; j++)
            for (int i = 0; i < 3; i++)
                if (i != 1 || j != 1)
                    square(j * 4 + i, j * 4 + i + 1, (j + 1) * 4 + i + 1, (j + 1) * 4 + i);
        square(island, island + 1, island + 2, island + 3);

        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        w.Write((byte)1);
        w.Write(verts.Count);
        foreach (var v in verts) { w.Write((int)v.x); w.Write((int)v.y); w.Write((int)v.z); }
        w.Write(tris.Count);
        for (int c = 0; c < tris.Count; c++)
        {
            int[] t = tris[c];
            w.Write((short)0);
            foreach (int v in t) w.Write((short)v);
            for (int s = 0; s < 3; s++)
                w.Write((short)findLink(tris, c, t[s], t[(s + 1) % 3]));
            for (int k = 0; k < 4; k++) w.Write(0f);
            for (int s = 0; s < 3; s++)
            {
                Vector3 m1 = (verts[t[s]] + verts[t[(s + 1) % 3]]) / 2f;
                Vector3 m2 = (verts[t[(s + 1) % 3]] + verts[t[(s + 2) % 3]]) / 2f;
                w.Write((short)Vector3.Distance(m1, m2));
            }
        }
        // BSP: one leaf holding every cell.
        w.Write((short)0); w.Write((byte)0); w.Write((byte)tris.Count);
        for (int c = 0; c < tris.Count; c++) w.Write((short)c);
        w.Write((byte)0); w.Write((byte)0);

        var mpt = new MptLoadParam();
        mpt.initByBytes(ms.ToArray());
        Scene3DControl.getInstance().mptRes = mpt;
        return mpt.mapData.nav;
    }

    private static int findLink(List<int[]> tris, int self, int a, int b)
    {
        for (int c = 0; c < tris.Count; c++)
            if (c != self && Array.IndexOf(tris[c], a) >= 0 && Array.IndexOf(tris[c], b) >= 0)
                return c;
        return -1;
    }

    private static bool inHole(Vector3 p)
    {
        return p.x > 101 && p.x < 199 && p.z > 101 && p.z < 199;
    }

    [Fact]
    public void PathGoesAroundTheHole()
    {
        NavMesh nav = buildMesh();
        var start = new Vector3(40, 0, 150);
        var end = new Vector3(260, 0, 150);

        List<Vector3> path = nav.findPath(start, end);

        Assert.NotNull(path);
        Assert.True(path.Count >= 4, "the straight line crosses the hole, so the path needs two corners");
        Assert.Equal(start, path[0]);
        Assert.Equal(end, path[path.Count - 1]);
        for (int i = 0; i + 1 < path.Count; i++)
            for (int k = 0; k <= 20; k++)
                Assert.False(inHole(Vector3.Lerp(path[i], path[i + 1], k / 20f)), "segment " + i + " enters the hole");
    }

    [Fact]
    public void NoPathToADisconnectedCell()
    {
        NavMesh nav = buildMesh();
        Assert.Null(nav.findPath(new Vector3(40, 0, 150), new Vector3(1050, 0, 30)));
        Assert.Null(nav.findPath(new Vector3(40, 0, 150), new Vector3(150, 0, 150)));
    }
}
