/// <summary>
/// Stores up to 32 on/off flags packed into one int, with bit n for state n.
/// </summary>
public class ActionState
{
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
