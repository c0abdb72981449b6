/// <summary>
/// CAN_* are the buff capability types AnData.getBuffCanDo checks (3 attack, 2 jump). The others are
/// bits of MpData.curState: BATTLE the fight stance (the bit Pet sets from the server's state value),
/// RIDE the mount (RoleData and PetData set bit 4 from the mount shape), SWIM, ATTACKING.
/// </summary>
public static class AnState
{
    public const int CAN_JUMP = AnConst.CAN_JUMP;
    public const int CAN_FIGHT = AnConst.CAN_FIGHT;

    public const int BATTLE = PlayerState.FIGHT;
    public const int SWIM = PlayerState.SWIM;
    public const int RIDE = StateDefine.STATE_RIDE;
    public const int ATTACKING = 6;
}
