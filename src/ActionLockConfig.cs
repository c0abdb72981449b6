/// <summary>
/// Ids RolePlayer passes to its ActionControl. Lock slots (AnConst.STATE_*): FIND_PATH walks a path,
/// JUMP, RUSH, SKILL/RELEASE_SKILL, WALK the joystick walk, DO collecting, KONGJU, BIANXING.
/// Capabilities (AnConst.CAN_*): MOVE is the joystick move, which the WALK lock keeps allowed;
/// CHANGE_POS is the normal move speed, off while a skill only lets the player turn; DO (5) is also
/// "may change action" and JUMP (1) also "may move", as the raw numbers elsewhere use them.
/// </summary>
public static class ActionLockConfig
{
    public const int FIND_PATH = AnConst.STATE_MOVE;
    public const int JUMP = AnConst.STATE_JUMP;
    public const int SKILL = AnConst.STATE_FIGHT;
    public const int RELEASE_SKILL = AnConst.STATE_FIGHT;
    public const int RUSH = AnConst.STATE_RUSH;
    public const int WALK = AnConst.STATE_JOY_MOVE;
    public const int DO = AnConst.STATE_COLLECT;
    public const int KONGJU = AnConst.STATE_KONGJU;
    public const int BIANXING = AnConst.STATE_BIANXING;
    public const int MOVE = AnConst.CAN_JOY_MOVE;
    public const int CHANGE_POS = AnConst.CAN_NORMAL_MOVE_SPEED;
}
