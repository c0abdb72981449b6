/// <summary>
/// curState bit RolePlayer sets before a rush: the first bit, the fight stance, so weapons are drawn.
/// </summary>
public static class UserState
{
    public const int IDLE = PlayerState.FIGHT;
}
