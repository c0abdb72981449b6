/// <summary>
/// Ids FaQiObject uses on its master's ActionControl: COLLECT and STRIKE are lock slots
/// (AnConst.STATE_COLLECT, STATE_FIGHT), ATTACK the slot it locks while attacking, RUN the walk
/// action it plays.
/// </summary>
public static class ACTION_TYPE
{
    public const int COLLECT = AnConst.STATE_COLLECT;
    public const int STRIKE = AnConst.STATE_FIGHT;
    public const int ATTACK = AnConst.STATE_FIGHT;
    public const int RUN = AnConst.WALK;
}
