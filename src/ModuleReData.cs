/*
 * Converts the module-to-window config from JSON into a binary form and back, then answers which
 * module owns a given window name. encodeFromJson writes a flag, the module count and, for each
 * module, its name and window names. decodeFromByteArray rebuilds the module list, which
 * getModuleByWin needs before it is called.
 */
using System.Collections.Generic;

/// <summary>
/// 模块与win的对应数据读取
/// </summary>
public class ModuleReData : IConfigDataBase {
    public byte[] encodeFromJson(object obj) {
        WriteByteArray by = new WriteByteArray();
        by.writeBoolean(false);
        Dictionary<string, object> mData = obj as Dictionary<string, object>;
        by.writeInt32(mData.Count);
        foreach (KeyValuePair<string, object> kv in mData) {
            by.writeString(kv.Key);
            List<object> winList = JsonUtil.getMiniObject(kv.Value, "wins") as List<object>;
            short winLen = (short)winList.Count;
            by.writeInt16(winLen);
            for (int i = 0; i < winLen; i++) {
                string winName = JsonUtil.getString(winList, i.ToString());
                by.writeString(winName);
            }
        }
        return by.getBytes();
    }

    private List<ModuleReStruct> configs;

    public void decodeFromByteArray(ByteArray by) {
        configs = new List<ModuleReStruct>();
        by.readString();
        int num = by.readInt32();
        for (int i = 0; i < num; i++) {
            ModuleReStruct mrs = new ModuleReStruct();
            string moduleName = by.readString();
            int winLen = by.readInt16();
            mrs.wins = new List<string>();
            mrs.moduleName = moduleName;
            for (int e = 0; e < winLen; e++) {
                mrs.wins.Add(by.readString());
            }
            this.configs.Add(mrs);
        }
    }

	private Dictionary<string,string> moduleDic = new Dictionary<string, string>();

	public string getModuleByWin(string winName)
	{
		// Found windows are cached by name; a window that no module lists is not cached and is
		// rescanned on each call.
		if(!moduleDic.ContainsKey(winName))
		{
			for(int i = 0;i < this.configs.Count;i ++)
			{
				// If several modules list the window, the first in config order wins.
				if(this.configs[i].wins.IndexOf(winName) != -1)
				{
					moduleDic[winName] = this.configs[i].moduleName;
					break;
				}
			}
		}
		if(!moduleDic.ContainsKey(winName))
		{
			return null;
		}
		return moduleDic[winName];
	}
}
