/// <summary>
/// The same curState bits under the names UsData uses.
/// </summary>
public static class StateDefine
{
    public const int STATE_COMBAT = PlayerState.FIGHT;
    public const int STTE_SWIM = PlayerState.SWIM;
    public const int STATE_RIDE = 4;
}
