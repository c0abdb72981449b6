using System;
using System.Collections.Generic;

/// <summary>
/// Joins the bytes read from a socket and cuts them into packets. A packet on the wire is
/// len (int32, the bytes after itself) + serial number + message id + error code + body; split
/// hands back each whole packet without len and serial number, so it starts with the 8-byte head
/// that ByteCode reads. Bytes of an unfinished packet wait for the next push.
/// </summary>
public class ByteArrayBuffer
{
    private byte[] data = new byte[0];

    public void pushByteArray(byte[] bytes)
    {
        byte[] joined = new byte[data.Length + bytes.Length];
        Array.Copy(data, 0, joined, 0, data.Length);
        Array.Copy(bytes, 0, joined, data.Length, bytes.Length);
        data = joined;
    }

    /// <summary>
    /// Returns the whole packets received so far, or null when there is none yet.
    /// </summary>
    public List<byte[]> split()
    {
        List<byte[]> list = null;
        int pos = 0;
        while (data.Length - pos >= 4)
        {
            int len = BitConverter.ToInt32(data, pos);
            if (len < 0 || data.Length - pos - 4 < len)
            {
                // A negative length can never complete: drop what is buffered.
                if (len < 0)
                {
                    pos = data.Length;
                }
                break;
            }
            // A packet too short for serial number and head carries nothing to hand on.
            if (len >= 12)
            {
                byte[] packet = new byte[len - 4];
                Array.Copy(data, pos + 8, packet, 0, packet.Length);
                if (list == null)
                {
                    list = new List<byte[]>();
                }
                list.Add(packet);
            }
            pos += 4 + len;
        }
        if (pos > 0)
        {
            byte[] rest = new byte[data.Length - pos];
            Array.Copy(data, pos, rest, 0, rest.Length);
            data = rest;
        }
        return list;
    }

    public void clear()
    {
        data = new byte[0];
    }
}
