/*
 * Builds a NavMesh from .mpt bytes decoded by MptLoadParam and checks findPath on it. A path
 * between two floor points must keep start and end as its first and last points and must never
 * pass through the missing square. A target inside the hole, or on the square with no link to the
 * floor, yields null.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.dalvanex;
using UnityEngine;
using Xunit;

public class NavMeshTests
{
    // The floor of 100-unit squares with the middle square missing (a hole), plus one square far away with no link to
    // the floor, as the .mpt MapData.read decodes.
    private static NavMesh buildMesh()
    {
        var mpt = new MptLoadParam();
        mpt.initByBytes(GameCopy.Mpt(GameCopy.Floor().Append(new[] { 1000, 0, 100, 0 }).ToArray()));
        // The loaded map is also set as the scene's mptRes before the mesh is returned.
        Scene3DControl.getInstance().mptRes = mpt;
        return mpt.mapData.nav;
    }

    private static bool inHole(Vector3 p)
    {
        // The inside of the hole is taken as 101 to 199 on x and z, one unit in from the missing
        // square's edges at 100 and 200, so a path running along a shared edge does not count as
        // entering it.
        return p.x > 101 && p.x < 199 && p.z > 101 && p.z < 199;
    }

    [Fact]
    public void PathGoesAroundTheHole() => GameCopy.Run(PathAroundTheHole);

    static void PathAroundTheHole()
    {
        NavMesh nav = buildMesh();
        var start = new Vector3(40, 0, 150);
        var end = new Vector3(260, 0, 150);

        List<Vector3> path = nav.findPath(start, end);

        Assert.NotNull(path);
        Assert.True(path.Count >= 4, "the straight line crosses the hole, so the path needs two corners");
        Assert.Equal(start, path[0]);
        Assert.Equal(end, path[path.Count - 1]);
        // Each segment is sampled at 21 points (k / 20 for k = 0..20), so a segment that cuts the
        // hole fails even when both of its ends lie outside it.
        for (int i = 0; i + 1 < path.Count; i++)
            for (int k = 0; k <= 20; k++)
                Assert.False(inHole(Vector3.Lerp(path[i], path[i + 1], k / 20f)), "segment " + i + " enters the hole");
    }

    [Fact]
    public void NoPathToADisconnectedCell() => GameCopy.Run(NoPathToNowhere);

    static void NoPathToNowhere()
    {
        NavMesh nav = buildMesh();
        // (1050, 0, 30) lies on the unlinked square and (150, 0, 150) inside the hole; findPath
        // returns null for both.
        Assert.Null(nav.findPath(new Vector3(40, 0, 150), new Vector3(1050, 0, 30)));
        Assert.Null(nav.findPath(new Vector3(40, 0, 150), new Vector3(150, 0, 150)));
    }
}
