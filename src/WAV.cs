/*
 * The constructor checks the RIFF and WAVE tags, then walks the chunks from byte 12. The "fmt "
 * chunk sets channels, rate and bit depth, and the first "data" chunk goes to readSamples, which
 * fills LeftChannel and SampleCount. If data comes before any fmt chunk, channels is still 0 and
 * readSamples throws.
 */
using System;
using System.Text;

/// <summary>
/// Reads a RIFF WAVE file of 8-bit or 16-bit PCM: the sample rate, the samples per channel, and the
/// first channel as floats from -1 to 1.
/// </summary>
public class WAV
{
    public float[] LeftChannel;
    public int SampleCount;
    public int Frequency;

    public WAV(byte[] wav)
    {
        if (wav == null || wav.Length < 12 || Encoding.ASCII.GetString(wav, 0, 4) != "RIFF" || Encoding.ASCII.GetString(wav, 8, 4) != "WAVE")
        {
            throw new ArgumentException("not a RIFF WAVE file");
        }
        int channels = 0;
        int bits = 16;
        int pos = 12;
        while (pos + 8 <= wav.Length)
        {
            string id = Encoding.ASCII.GetString(wav, pos, 4);
            int size = BitConverter.ToInt32(wav, pos + 4);
            int body = pos + 8;
            if (id == "fmt ")
            {
                channels = BitConverter.ToInt16(wav, body + 2);
                Frequency = BitConverter.ToInt32(wav, body + 4);
                bits = BitConverter.ToInt16(wav, body + 14);
            }
            else if (id == "data")
            {
                // A data size larger than the bytes left in the file is cut to what remains.
                readSamples(wav, body, Math.Min(size, wav.Length - body), channels, bits);
                return;
            }
            // Chunks are padded to an even length.
            pos = body + size + (size & 1);
        }
        throw new ArgumentException("WAVE file without data");
    }

    private void readSamples(byte[] wav, int start, int length, int channels, int bits)
    {
        if (channels <= 0 || (bits != 8 && bits != 16))
        {
            throw new ArgumentException("unsupported WAVE format");
        }
        int bytesPerSample = bits / 8;
        // Example: 1000 bytes of 16-bit stereo give 1000 / (2 * 2) = 250 samples.
        SampleCount = length / (bytesPerSample * channels);
        LeftChannel = new float[SampleCount];
        for (int i = 0; i < SampleCount; i++)
        {
            int p = start + i * bytesPerSample * channels;
            // 16-bit samples are signed and divided by 32768. 8-bit ones are unsigned around 128,
            // so 0 gives -1.
            LeftChannel[i] = bits == 16 ? BitConverter.ToInt16(wav, p) / 32768f : (wav[p] - 128) / 128f;
        }
    }
}
