using System.Collections.Generic;

/// <summary>
/// Decoder of the config "bus2" (ConfigRelevance): a header string and an int32 count, then per record
/// its id and a BusConfigStruct (float32 p, string r), in the layout of the other configs. No code
/// reads these records yet.
/// </summary>
public class BusConfigData : IConfigDataBase
{
    public Dictionary<string, BusConfigStruct> configs;

    public byte[] encodeFromJson(object obj)
    {
        return null;
    }

    public void decodeFromByteArray(ByteArray by)
    {
        configs = new Dictionary<string, BusConfigStruct>();
        by.readString();
        int count = by.readInt32();
        for (int i = 0; i < count; i++)
        {
            string id = by.readString();
            BusConfigStruct bus = new BusConfigStruct();
            bus.p = by.readFloat32();
            bus.r = by.readString();
            configs[id] = bus;
        }
    }
}
