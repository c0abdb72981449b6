/// <summary>
/// A ground warning ring: an outer ring of outside_r and an inner disc that grows from inside_r by
/// spd per frame up to outside_r, both sprites from atlases, until lastTime (realtimeSinceStartup).
/// Radii are in map units (cm). It is always shown, has no name and no shadow.
/// </summary>
public class WarnEffectData : ThingData
{
    public string outAtlas;
    public string outSprite;
    public string insideAtlas;
    public string insideSprite;
    public float lastTime;
    public int outside_r;
    public int inside_r;

    public WarnEffectData()
    {
        mustShow = true;
        noDelay = true;
    }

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
