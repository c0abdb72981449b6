using System;
using UnityEngine;

/// <summary>
/// Shows a WarnEffectData on the ground: the outer ring at full size and the inner disc growing
/// toward it, laid flat under the root. It removes itself from ThingUtil once lastTime has passed.
/// </summary>
public class WarnEffect : ThingPlayer
{
    private AtlasImage outRing;
    private AtlasImage insideRing;
    private float insideR;

    public WarnEffect(GameObject p = null) : base(p)
    {
    }

    private WarnEffectData warnData
    {
        get { return _data as WarnEffectData; }
    }

    public override void loadBody()
    {
        if (_root == null || loadState != 0 || warnData == null)
        {
            return;
        }
        loadState = 2;
        insideR = warnData.inside_r;
        outRing = createRing(warnData.outAtlas, warnData.outSprite, warnData.outside_r, -1);
        insideRing = createRing(warnData.insideAtlas, warnData.insideSprite, insideR, 0);
    }

    /// <summary>
    /// One sprite pixel is one map unit: the sprite is 2r wide and scaled by 0.01 like positions.
    /// </summary>
    private AtlasImage createRing(string atlas, string sprite, float r, int depth)
    {
        AtlasImage img = UICreate.createUIAtlasImage(_root, atlas, sprite, 0, 0, 2, 2);
        img.mainContent.transform.localRotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
        img.mainContent.transform.localScale = Vector3.one * 0.01f;
        img.setDepth(depth);
        img.SetDimensions((int)(r * 2), (int)(r * 2));
        return img;
    }

    public override void frameScript(float deltaTime = 0)
    {
        base.frameScript(deltaTime);
        WarnEffectData d = warnData;
        if (d == null)
        {
            return;
        }
        if (Time.realtimeSinceStartup >= d.lastTime)
        {
            ThingUtil.instance.removeThing(this);
            return;
        }
        if (insideRing != null && insideR < d.outside_r)
        {
            insideR = Math.Min(d.outside_r, insideR + d.spd);
            insideRing.SetDimensions((int)(insideR * 2), (int)(insideR * 2));
        }
    }

    protected override void clearRes()
    {
        if (outRing != null)
        {
            PoolManager.returnPoolObject(outRing);
            outRing = null;
        }
        if (insideRing != null)
        {
            PoolManager.returnPoolObject(insideRing);
            insideRing = null;
        }
        base.clearRes();
    }
}
