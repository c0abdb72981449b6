using System;

/// <summary>
/// One packet received from a socket: an 8-byte head (message id, then error code, each a 32-bit
/// int in the byte order Connection writes) and the protobuf body.
/// </summary>
public class ByteCode
{
    private int typeId;
    private int errorCode;
    private byte[] body;

    /// <summary>
    /// The body is empty until setBody: Connection hands over a copy of its own whenever the packet
    /// has one, so an array of bodyLength would only be thrown away.
    /// </summary>
    public ByteCode(int bodyLength)
    {
        body = new byte[0];
    }

    /// <summary>
    /// Reads the head at once: Connection passes the same buffer for every packet.
    /// </summary>
    public void setHead(byte[] head)
    {
        typeId = BitConverter.ToInt32(head, 0);
        errorCode = BitConverter.ToInt32(head, 4);
    }

    public void setBody(byte[] value)
    {
        body = value;
    }

    public int getTypeId()
    {
        return typeId;
    }

    public int getErrorCode()
    {
        return errorCode;
    }

    public byte[] getBody()
    {
        return body;
    }
}
