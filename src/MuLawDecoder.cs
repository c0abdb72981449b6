/// <summary>
/// Expands 8-bit mu-law codes to 16-bit PCM samples by table lookup; the table is filled once, when
/// the type is first used.
/// </summary>
public class MuLawDecoder
{
    private static readonly short[] muLawToPcmMap;

    static MuLawDecoder()
    {
        muLawToPcmMap = new short[256];
        for (byte i = 0; i < 255; i++)
        {
            muLawToPcmMap[i] = Decode(i);
        }
    }

    /// <summary>
    /// Returns one sample per input byte, so an empty input gives an empty array.
    /// </summary>
    public static short[] MuLawDecode(byte[] data)
    {
        int len = data.Length;
        short[] dst = new short[len];
        for (int i = 0; i < len; i++)
        {
            dst[i] = muLawToPcmMap[data[i]];
        }

        return dst;
    }

    private static short Decode(byte mulaw)
    {
        //Complement to obtained value
        mulaw = (byte)~mulaw;

        //Retrieve the sign from bit 7
        int sign = (mulaw & 0x80);

        //Retrieve the exponent from bits 4 to 6
        int exponent = (mulaw >> 4) & 0x07;

        //Retrieve the mantissa from bits 0 to 3
        int mantissa = mulaw & 0x0F;

        //Put the mantissa in its 16 bits representation
        //AND add the MSB (1) since this bit is always 1 by design
        int sample = mantissa | 0x0010;

        //Shift the 5 bits word to the left
        sample <<= 1;
        sample += 1;
        // Example: code 0xFF complements to 0, so ((16 << 1) + 1) << 2 = 132, and 132 - 132 gives
        // silence, 0.
        sample <<= (exponent + 2);

        //After the shift left, there is a 132 offset to remove
        sample -= 132;

        //Decode the sign
        return (short)((sign == 0) ? sample : -sample);
    }
}
