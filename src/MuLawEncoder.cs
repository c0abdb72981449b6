namespace Microsoft.Xna.Framework.CF
{
    /// <summary>
    /// G.711 mu-law encoding of 16-bit PCM, the inverse of MuLawDecoder: the magnitude is clipped to
    /// 32635, biased by 132, then stored as a 3-bit exponent (the highest set bit above bit 7) and the
    /// 4 bits below it, with the sign in bit 7 and every bit inverted.
    /// </summary>
    public class MuLawEncoder
    {
        private const int BIAS = 0x84;
        private const int CLIP = 32635;

        public static byte[] MuLawEncode(short[] data)
        {
            int len = data.Length;
            byte[] dst = new byte[len];
            for (int i = 0; i < len; i++)
            {
                dst[i] = Encode(data[i]);
            }
            return dst;
        }

        private static byte Encode(short pcm)
        {
            int sample = pcm;
            int sign = 0;
            if (sample < 0)
            {
                sign = 0x80;
                sample = -sample;
            }
            if (sample > CLIP)
            {
                sample = CLIP;
            }
            sample += BIAS;

            int exponent = 7;
            for (int mask = 0x4000; (sample & mask) == 0 && exponent > 0; mask >>= 1)
            {
                exponent--;
            }
            int mantissa = (sample >> (exponent + 3)) & 0x0F;
            return (byte)~(sign | (exponent << 4) | mantissa);
        }
    }
}
