using UnityEngine;
using System;

public class TempWallData : ThingData
{
    private float minHeight;
    private float maxHeight;
    private dalvanex.geom.Line2D line1;
    private dalvanex.geom.Line2D line2;
    public int type;
    public string effect;
    private Vector3 nor;
    public TempWallData(float minH, float maxH, Vector3 sp, Vector3 ep)
    {
        nor = MathUtil.getLineNormal(sp, ep);
        nor.Normalize();

        // nor was normalized just above, so each offset line sits 20 units from the segment.
        Vector3 vdelta = nor * 20;

        // line1 runs ep→sp and line2 runs sp→ep, so the two lines face opposite ways for
        // classifyPoint.
        line1 = new dalvanex.geom.Line2D(new Vector3(ep.x + vdelta.x, 0, ep.z + vdelta.z), new Vector3(sp.x + vdelta.x, 0, sp.z + vdelta.z));
        line2 = new dalvanex.geom.Line2D(new Vector3(sp.x - vdelta.x, 0, sp.z - vdelta.z), new Vector3(ep.x - vdelta.x, 0, ep.z - vdelta.z));
        minHeight = minH;
        maxHeight = maxH;

        px = (sp.x + ep.x) / 2f;
        py = (minH + maxH) / 2f;
        pz = (sp.z + ep.z) / 2f;
        // The inherited dir is the segment's direction plus 90, which turns the entity to face
        // across the wall.
        dir = MathUtil.getDirectionByXY(sp.x, sp.z, ep.x, ep.z) + 90;
    }

    public bool lineCrossWall(Vector3 sp, Vector3 ep, ref Vector3 outPoint)
    {
        // Only the start point's height is tested, and the band includes both ends.
        if (sp.y < minHeight || sp.y > maxHeight)
        {
            return false;
        }

        Vector3 point = ep;
        Vector3 vdelta = Vector3.one;
		Vector3 vec = new Vector3();
        dalvanex.geom.Line2D line = new dalvanex.geom.Line2D(sp, ep);
        int aa = line1.classifyPoint(sp);
        int bb = line2.classifyPoint(sp);
        Vector3 p1 = Vector3.one;
        // A classifyPoint result of 1 on line1 picks the line1 side, where type 2 never blocks; on
        // the line2 side type 1 never blocks.
        if (aa == 1)
        {
            if (type == 2)
            {
                return false;
            }
            else
            {
                Vector3 pp = new Vector3();
                if (line2.intersection(line, ref pp) != 2)
                {
                    return false;
                }
                vdelta = MathUtil.getLineNormal(line2.pointA, line2.pointB);
                vec.Set((point.x - line2.pointA.x), 0, (point.z - line2.pointA.z));
                p1 = -3 * nor;
            }

        }
        else if (bb == 1)
        {
            if (type == 1)
            {
                return false;
            }
            else
            {
                Vector3 pp = new Vector3();
                if (line1.intersection(line, ref pp) != 2)
                {
                    return false;
                }
                vdelta = MathUtil.getLineNormal(line1.pointA, line1.pointB);
                vec.Set((point.x - line1.pointA.x), 0, (point.z - line1.pointA.z));
                p1 = 3 * nor;
            }
        }
        else
        {
            Debug.Log("lineCrossWall");
            return false;
        }
        // This is the signed projection of ep, relative to the far line's first point, onto that
        // line's normal. For example, with normal (1,0,0) and ep 5 units past the line, dist is 5.
        // The point then moves back 5.2 units, and p1 shifts it 3 more units along the wall
        // normal, while y keeps ep.y.
        float dist = vdelta.x * vec.x + vdelta.z * vec.z;
        if (dist > 0.0f)
        {
            point.x -= vdelta.x * (dist + 0.2f);
            point.z -= vdelta.z * (dist + 0.2f);
            outPoint.Set(point.x + p1.x, point.y, point.z + p1.z);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Both the cid and the model source return effect, so the wall loads its effect as its model.
    /// </summary>
    public override string srcCid
    {
        get { return effect; }
    }
    public override string modelSrc
    {
        get { return effect; }
    }
    /// <summary>
    /// The getter always gives false, even though the setter still stores the value in the base
    /// class.
    /// </summary>
    public override bool isShowName
    {
        get { return false; }
        set { base.isShowName = value; }
    }
    public override bool showShadow
    {
        get { return false; }
        set { base.showShadow = value; }
    }
}
