/*
 * Implements Icode by passing 16-bit samples to the mu-law encoder, and bytes back through the
 * mu-law decoder.
 */
using Microsoft.Xna.Framework.CF;

public class MuLawCodec : Icode
{
    public byte[] Encode(short[] data)
    {
        return MuLawEncoder.MuLawEncode(data);
    }

    public short[] Decode(byte[] data)
    {
        return MuLawDecoder.MuLawDecode(data);
    }
}
