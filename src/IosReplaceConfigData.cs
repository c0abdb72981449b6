/*
 * Maps an index and a config name to a replacement name. decodeFromByteArray reads a leading
 * string it ignores and a record count, then for each record an index and that many name pairs. A
 * repeated index replaces the earlier record. getReplaceName returns the input name when nothing
 * was decoded or no entry matches.
 */
using System.Collections.Generic;
public class IosReplaceConfigData :IConfigDataBase
{
	private Dictionary<int, IosReplaceConfigStruct> dic;
	public byte[] encodeFromJson(object obj)
	{
		return null;
	}

	public void decodeFromByteArray(ByteArray by)
	{
		string _time = by.readString();
		int _count = by.readInt32();

		dic = new Dictionary<int, IosReplaceConfigStruct>();

		for (int i = 0; i < _count; i++)
		{
			IosReplaceConfigStruct st = new IosReplaceConfigStruct();
			st.index = by.readInt32();
			int num = by.readInt32();
			for (int a = 0; a < num; a++)
			{
				string configName = by.readString();
				string repalceName = by.readString();
				st.setRaplaceName(configName, repalceName);
			}
			dic[st.index] = st;
		}
	}


	public string getReplaceName(int index,string configName)
	{
		if (dic==null)
		{
			return configName;
		}
		if (dic.ContainsKey(index))
		{
			return dic[index].getRaplaceName(configName);
		}
		return configName;
	}
}
