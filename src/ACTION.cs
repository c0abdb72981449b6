/// <summary>
/// Action ids compared with AnimalPlayer.curAction and passed to forceUpdate (the AnConst action
/// numbers), plus OTHER, the number of ActionControl lock slots (AnConst.STATE_LEN: slot ids run
/// from 0 up to STATE_TELEPORT = 16).
/// </summary>
public static class ACTION
{
    public const int WAIT = AnConst.STAND;
    public const int MOVE = AnConst.WALK;
    public const int RUSH = AnConst.RUSH;
    /// <summary>The attack pose that FightControl.cancelFight interrupts.</summary>
    public const int FIGHT = 2;
    public const int OTHER = AnConst.STATE_LEN;
}
