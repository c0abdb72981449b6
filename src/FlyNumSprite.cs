using System;
using UnityEngine;

/// <summary>
/// One sprite of a floating combat number (NumberSprite), pooled separately from plain AtlasImages
/// (WindowMananger registers 300 of them).
/// </summary>
public class FlyNumSprite : AtlasImage
{
    public FlyNumSprite(GameObject go) : base(go)
    {
    }

    public override Type getPoolType()
    {
        return typeof(FlyNumSprite);
    }
}
