/*
 * Static holder for one message id and its raw byte payload; the byte field carries the
 * LuaByteBuffer attribute.
 */
using LuaInterface;

public static class ProtolBuffer
{
    public static int msgid;

    [LuaByteBuffer]
    public static byte[] data;
}
