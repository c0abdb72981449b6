using System;
using Xunit;

public class VoiceTests
{
    [Fact]
    public void MuLawRoundTripKeepsSamplesWithinTheStepSize()
    {
        short[] pcm = { 0, 1, -1, 100, -100, 1000, -1000, 12345, -12345, 32767, -32768 };
        var codec = new MuLawCodec();

        byte[] encoded = codec.Encode(pcm);
        short[] decoded = codec.Decode(encoded);

        Assert.Equal(pcm.Length, encoded.Length);
        Assert.Equal(0xFF, encoded[0]);
        Assert.Equal(0, decoded[0]);
        for (int i = 0; i < pcm.Length; i++)
        {
            int clipped = Math.Max(-32635, Math.Min(32635, (int)pcm[i]));
            // mu-law keeps 4 bits below the leading one, so the error stays under 1/16 of the value
            // plus the smallest step.
            Assert.True(Math.Abs(decoded[i] - clipped) <= Math.Abs(clipped) / 16 + 8, "sample " + pcm[i] + " came back as " + decoded[i]);
            if (Math.Abs(clipped) > 16)
                Assert.Equal(Math.Sign(clipped), Math.Sign(decoded[i]));
        }
    }

    [Fact]
    public void DecodedCodesEncodeToThemselves()
    {
        var codec = new MuLawCodec();
        var codes = new byte[255];
        for (int i = 0; i < codes.Length; i++) codes[i] = (byte)i;
        // 0x7F and 0xFF both mean zero; the encoder writes 0xFF.
        byte[] again = codec.Encode(codec.Decode(codes));
        for (int i = 0; i < codes.Length; i++)
            Assert.Equal(i == 0x7F ? 0xFF : i, again[i]);
    }
}
