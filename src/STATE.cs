/// <summary>
/// Bit numbers inside one ActionControl lock slot (ActionState): LOCKED marks the slot as held, the
/// others say what a held slot still allows. They are the AnConst capability numbers, so the raw
/// values passed to ActionControl.getCanDoAction (1 move, 2 jump, 5 change action) line up.
/// </summary>
public static class STATE
{
    public const int LOCKED = AnConst.CUR;
    public const int CAN_MOVE = AnConst.CAN_MOVE;
    public const int CAN_JUMP = AnConst.CAN_JUMP;
    public const int CAN_FIGHT = AnConst.CAN_FIGHT;
    public const int CAN_RUSH = AnConst.CAN_RUSH;
    public const int CAN_CHANGE_ACTION = AnConst.CAN_ACTION_CHANGE;
    public const int CAN_JOY_MOVE = AnConst.CAN_JOY_MOVE;
    public const int NO_MOVE_SPEED = AnConst.CAN_NORMAL_MOVE_SPEED;
}
