/// <summary>
/// Server drop types (Proto80400112.drop_type) that ThingProxy protects for one tick whatever the
/// viewer list says. Types 0, 1 and 10 are the viewer-only drops handled beside them.
/// </summary>
public static class DropType
{
    public const int LUN_SHA = 2;
    public const int KING_KILL_DROP = 3;
}
