using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;

/// <summary>
/// Packs voice messages. CompressAudioClip mixes a clip down to mono, resamples it to the band's
/// rate (Narrow 8 kHz, Wide 16 kHz, Max 32 kHz), applies the gain and mu-law encodes it
/// (MuLawCodec): int32 rate, int32 sample count, then one byte per sample. DecompressAudioClip
/// turns such bytes back into a clip. unzip opens the other kind of voice message, a compressed
/// WAV file (zip archive, gzip or zlib).
/// </summary>
public class AudioClipCompressor
{
    public static byte[] CompressAudioClip(AudioClip clip, BandMode mode, float gain)
    {
        int channels = Math.Max(1, clip.channels);
        float[] data = new float[clip.samples * channels];
        clip.GetData(data, 0);
        int srcCount = clip.samples;

        int rate = mode == BandMode.Narrow ? 8000 : (mode == BandMode.Wide ? 16000 : 32000);
        int srcRate = clip.frequency > 0 ? clip.frequency : rate;
        int count = (int)((long)srcCount * rate / srcRate);
        short[] pcm = new short[count];
        for (int i = 0; i < count; i++)
        {
            double at = (double)i * srcRate / rate;
            int i0 = Math.Min((int)at, srcCount - 1);
            int i1 = Math.Min(i0 + 1, srcCount - 1);
            float t = (float)(at - i0);
            float v = (mono(data, i0, channels) * (1 - t) + mono(data, i1, channels) * t) * gain;
            pcm[i] = (short)(Mathf.Clamp(v, -1f, 1f) * 32767f);
        }

        byte[] body = new MuLawCodec().Encode(pcm);
        byte[] result = new byte[8 + body.Length];
        BitConverter.GetBytes(rate).CopyTo(result, 0);
        BitConverter.GetBytes(count).CopyTo(result, 4);
        body.CopyTo(result, 8);
        return result;
    }

    private static float mono(float[] data, int frame, int channels)
    {
        float sum = 0;
        for (int c = 0; c < channels; c++)
        {
            sum += data[frame * channels + c];
        }
        return sum / channels;
    }

    /// <summary>
    /// Null for bytes too short to hold the header and samples it announces.
    /// </summary>
    public static AudioClip DecompressAudioClip(byte[] data)
    {
        if (data == null || data.Length < 8)
        {
            return null;
        }
        int rate = BitConverter.ToInt32(data, 0);
        int count = BitConverter.ToInt32(data, 4);
        if (rate <= 0 || count <= 0 || count > data.Length - 8)
        {
            return null;
        }
        byte[] body = new byte[count];
        Array.Copy(data, 8, body, 0, count);
        short[] pcm = new MuLawCodec().Decode(body);
        float[] samples = new float[count];
        for (int i = 0; i < count; i++)
        {
            samples[i] = pcm[i] / 32768f;
        }
        AudioClip clip = AudioClip.Create("chatSound", count, 1, rate, false, false);
        clip.SetData(samples, 0);
        return clip;
    }

    public static byte[] unzip(byte[] data)
    {
        using (MemoryStream input = new MemoryStream(data))
        {
            if (data.Length >= 4 && data[0] == 'P' && data[1] == 'K')
            {
                using (ZipArchive zip = new ZipArchive(input, ZipArchiveMode.Read))
                using (Stream entry = zip.Entries[0].Open())
                {
                    return readAll(entry);
                }
            }
            Stream stream = data.Length >= 2 && data[0] == 0x1f && data[1] == 0x8b
                ? (Stream)new GZipStream(input, CompressionMode.Decompress)
                : new ZLibStream(input, CompressionMode.Decompress);
            using (stream)
            {
                return readAll(stream);
            }
        }
    }

    private static byte[] readAll(Stream stream)
    {
        using (MemoryStream output = new MemoryStream())
        {
            stream.CopyTo(output);
            return output.ToArray();
        }
    }
}
