/// <summary>
/// curState bit FightControl sets when the player attacks.
/// </summary>
public static class StateType
{
    public const int FIGHT_STATE = PlayerState.FIGHT;
}
