/// <summary>
/// Stores up to 32 on/off flags packed into one int, with bit n for state n.
/// </summary>
public class ActionState
{
    /// <summary>
    /// Action slots of ActionControl (AnConst.STATE_*): moving, attacking.
    /// </summary>
    public const int MOVE = AnConst.STATE_MOVE, ATTACK = AnConst.STATE_FIGHT;
    /// <summary>
    /// Capability asked of ActionControl.getCanDoAction (AnConst.CAN_*): jumping.
    /// </summary>
    public const int JUMP = AnConst.CAN_JUMP;
    /// <summary>
    /// Bits of a player's curState (see PlayerState, StateDefine): in fight, riding, flying, and
    /// holding a flag (no weapon shown), a bit no other name takes.
    /// </summary>
    public const int FIGHT = PlayerState.FIGHT, RIDE = StateDefine.STATE_RIDE, FLY = PlayerState.FLY, _ST_HOLD_STATE = 7;
    public int value;
    public float endTime = -1;

    public bool getState(int state)
    {
        // C# masks the shift count to 5 bits, so state 32 maps to the same bit as state 0.
        int more = 1 << state;
        return (value & more) > 0;
    }

    public void setState(int state, bool svalue)
    {
        // The add or subtract only runs when the bit actually changes. This keeps += and -=
        // equivalent to setting and clearing the bit without carries.
        if (getState(state) != svalue)
        {
            int more = 1 << state;
            if (svalue)
            {
                value += more;
            }
            else
            {
                value -= more;
            }
        }
    }

    public void reset()
    {
        value = 0;
    }
}
