/*
 * Reads a binary table of named body shapes into a dictionary keyed by node name. Each entry may
 * carry its own center and size, and getConfig looks entries up by that name.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

/// <summary>
/// 读取和存储后缀为.body的配置文件的数据
/// </summary>
public class BodilyConfigData : IConfigDataBase
{

    /// <summary>
    /// Null until decodeFromByteArray runs, and each decode replaces it.
    /// </summary>
    public Dictionary<string, BodilyConfigStruct> configs;

    public byte[] encodeFromJson(object obj)
    {
        return null;
    }

    public void decodeFromByteArray(ByteArray by)
    {
        configs = new Dictionary<string, BodilyConfigStruct>();

        // The asset name is read only to advance the stream and is not kept.
        string assetNameWithoutExt = by.readString();

        int len = by.readInt16();
        for (int i = 0; i < len; i++)
        {
            BodilyConfigStruct data = new BodilyConfigStruct();
            string nodeName = by.readString();

            // Each vector is read only when its flag byte is non-zero, so entries vary in length.
            data.hasCenter = by.readInt8();
            if (data.hasCenter != 0)
            {
                Vector3 center = new Vector3(by.readFloat32(), by.readFloat32(), by.readFloat32());
                data.center = center;
            }

            data.hasSize = by.readInt8();
            if (data.hasSize != 0)
            {
                Vector3 size = new Vector3(by.readFloat32(), by.readFloat32(), by.readFloat32());
                data.size = size;
            }

            // A repeated node name overwrites the earlier entry.
            configs[nodeName] = data;
        }
    }

    public BodilyConfigStruct getConfig(string str)
    {
        if (!configs.ContainsKey(str))
        {
            return null;
        }
        return configs[str];
    }
}
