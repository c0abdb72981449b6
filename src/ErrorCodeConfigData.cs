/*
 * Converts an error-code table between a JSON-parsed dictionary and a binary stream. Encoding
 * writes a leading flag, the entry count, then each entry as an int key followed by a string
 * value. Decoding rebuilds configs from that stream.
 */
using System;
using System.Collections.Generic;

public class ErrorCodeConfigData : IConfigDataBase
{
    public byte[] encodeFromJson(System.Object obj)
    {
        WriteByteArray writeByteArray = new WriteByteArray();
        writeByteArray.writeBoolean(false);
        
        // The input must be a string-keyed dictionary; keys are parsed as integers, so "404"
        // becomes 404 and a non-numeric key makes int.Parse throw.
        Dictionary<string, object> temp = obj as Dictionary<string, object>;
        writeByteArray.writeInt32(temp.Count);
        foreach (KeyValuePair<string, object> pair in temp)
        {
            writeByteArray.writeInt32(int.Parse(pair.Key));
            writeByteArray.writeString(pair.Value.ToString());
        }
        return writeByteArray.getBytes();
    }

    public void decodeFromByteArray(ByteArray by)
    {
        // configs is replaced on every decode, so earlier entries never survive.
        this.configs = new Dictionary<int, string>();
        by.readString();
        int num = by.readInt32();
        for (int i = 0; i < num; i++)
        {
            int key = by.readInt32();
            string value = by.readString();
            // Dictionary.Add throws if the stream holds the same key twice.
            this.configs.Add(key,value);
        }
    }
    public Dictionary<int,String> configs; 
}
