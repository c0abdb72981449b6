/*
 * Converts a list of named config entries, each with a sort group and a type, between a JSON-style
 * dictionary and a binary stream. After decoding, it answers queries by sort group or by name.
 * decodeFromByteArray must run before any getter, because it creates fileList.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public struct FirstConfigStruct
{
  public string fileName;
  public int sort;
  public int type;
}

public class FirstConfigData : IConfigDataBase {

    /// <summary>
    /// Decoded entries in stream order, followed by one appended roleName entry.
    /// </summary>
    public List<FirstConfigStruct> fileList;
    /// <summary>
    /// Returned by getFileData when no name matches. Its sort is set to -1 on decode, and its
    /// fileName stays null.
    /// </summary>
    FirstConfigStruct staticFcs;

    /// <summary>
    /// obj must be a Dictionary&lt;string, object&gt;. Each key becomes a file name, and its sort
    /// and type are cast to 16-bit values.
    /// </summary>
    public byte[] encodeFromJson(object obj) {
        WriteByteArray wb = new WriteByteArray();
        wb.writeBoolean(false);

        Dictionary<string, object> dic = obj as Dictionary<string, object>;
        wb.writeInt32(dic.Count);

        foreach (KeyValuePair<string, object> item in dic) {
            wb.writeString(item.Key);
            wb.writeInt16((short)JsonUtil.getInt(item.Value, "sort"));
            wb.writeInt16((short)JsonUtil.getInt(item.Value, "type"));
        }

        return wb.getBytes();
    }

    public void decodeFromByteArray(ByteArray by) {
        staticFcs.sort = -1;
        fileList = new List<FirstConfigStruct>();

        by.readString();
        // Reads the entry count followed by that many name, sort and type records.
        int num = by.readInt32();
        for (int i = 0; i < num; i++) {
            FirstConfigStruct fcs;

            fcs.fileName = by.readString();
            fcs.sort = by.readInt16();
            fcs.type = by.readInt16();

            fileList.Add(fcs);
        }

        //主要角色id資料(最後一個)
        FirstConfigStruct mainRole;
        // Always appended last with sort 1, so it also appears in getFirstFileList.
        mainRole.fileName = "roleName";
        mainRole.sort = 1;
        mainRole.type = 1;

        fileList.Add(mainRole);
    }

    /// <summary>
    /// Builds a new list on each call, keeping stream order. getSecondFileList does the same for
    /// sort 2.
    /// </summary>
    public List<FirstConfigStruct> getFirstFileList() {
        List<FirstConfigStruct> list = new List<FirstConfigStruct>();

        for (int i = 0; i < fileList.Count; i++) {
            if (fileList[i].sort == 1) {
                list.Add(fileList[i]);
            }
        }

        return list;
    }

    public List<FirstConfigStruct> getSecondFileList() {
        List<FirstConfigStruct> list = new List<FirstConfigStruct>();

        for (int i = 0; i < fileList.Count; i++) {
            if (fileList[i].sort == 2) {
                list.Add(fileList[i]);
            }
        }

        return list;
    }

    /// <summary>
    /// Returns the first entry whose name matches. A caller can detect a miss by a sort of -1.
    /// </summary>
    public FirstConfigStruct getFileData(string name) {
        for (int i = 0; i < fileList.Count; i++) {
            if (fileList[i].fileName == name) {
                return fileList[i];
            }
        }
        return staticFcs;
    }

}
