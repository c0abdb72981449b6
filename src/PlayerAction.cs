/// <summary>
/// Ids Pet passes both to getCanDoAction (RUN = may move) and to forceUpdate (stand and walk).
/// </summary>
public static class PlayerAction
{
    public const int STAND = AnConst.STAND;
    public const int RUN = AnConst.WALK;
}
