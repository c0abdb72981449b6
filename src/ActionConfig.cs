/// <summary>
/// Ids MountPlayer checks both as curAction and as ActionControl slots: Ma_Run is the walk action and
/// the jump slot, Ma_Idle and Ma_Stand the stand action and the path-walk slot.
/// </summary>
public static class ActionConfig
{
    public const int Ma_Stand = AnConst.STAND;
    public const int Ma_Idle = AnConst.STAND;
    public const int Ma_Run = AnConst.WALK;
}
