/*
 * Decodes a binary sound table into a dictionary of SoundStruct entries keyed by id.
 */
using System;
using System.Collections.Generic;

public class SoundConfigData : IConfigDataBase
{
    public Dictionary<string, SoundStruct> configs;
    public Byte[] encodeFromJson(System.Object obj)
    {
        return null;
    }

    public void decodeFromByteArray(ByteArray by)
    {
        // Each decode replaces the previous dictionary rather than merging into it.
        configs = new Dictionary<string, SoundStruct>();
        by.readString();
        // A leading string is read and discarded first. The 16-bit record count follows, and a
        // count of zero or less yields an empty table.
        int count = by.readInt16();
        int i = 0;
        while (i < count)
        {
            SoundStruct sound = new SoundStruct();
            string id = by.readString();
            // Ten 16-bit integers are read in a fixed order between the id and the file name, and
            // this order must match how the data was written.
            sound.play_rate = by.readInt16();
            sound.kind = by.readInt16();
            sound.loop = by.readInt16();
            sound.player_id = by.readInt16();
            sound.unique = by.readInt16();
            sound.px = by.readInt16();
            sound.py = by.readInt16();
            sound.delay_time = by.readInt16();
            sound.maxDistance = by.readInt16();
            sound.minDistance = by.readInt16();
            sound.fileName = by.readString();
            sound.id = id;
            // A repeated id overwrites the earlier entry.
            configs[id] = sound;
            i += 1;
        }
    }
}
