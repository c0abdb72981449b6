/// <summary>
/// Wing worn by a player: the wing id's playerHanger entry with the per-career offsets, like the
/// other worn items (ZhanQiHanger). Wing.updateConfigTrans reads its scale, position and rotation.
/// </summary>
public class WingHangerData : ZhanQiHanger
{
    public WingHangerData(int wingId, int career) : base(wingId, career)
    {
    }
}
