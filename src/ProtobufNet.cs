/*
 * Static helpers that turn a ProtoMessage into bytes and back through one shared ProtoFactory
 * instance. Serialize lets exceptions propagate to the caller. unSerialize logs any exception and
 * returns null instead.
 */
using System;
using System.IO;
using System.Runtime;
using Proto;

/**
 * 这个十工具类
 */
public class ProtobufNet
{
    public static ProtoFactory protoSerializer = ProtoFactory.Instance();
    /// <summary>
    /// 序列化
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static byte[] Serialize(ProtoMessage data)
    {
        byte[] rt;
        using (MemoryStream ms = new MemoryStream())
        {
            protoSerializer.Serialize(ms, data);
            rt = ms.ToArray();
        }
        return rt;
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    /// <param name="data"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static object unSerialize(byte[] data,Type type)
    {
        object rt = null;
        try
        {
            int dataLength = data.Length;
            // Wraps the caller's array over its full length; a null array throws at data.Length
            // inside the try, so the result is logged and null returned.
            using (Stream sm = new MemoryStream(data, 0, dataLength, true, true))
            {
                rt = protoSerializer.Deserialize(sm, null, type);
            }
        }
        catch(System.Exception e)
        {
            OutLog.Log(e.ToString());
        }
        return rt;
    }
}
