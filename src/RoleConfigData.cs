/*
 * Decodes a byte array into a list of strings: a leading string is read and discarded, then an
 * Int32 count and that many strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleConfigData : IConfigDataBase
{
	private List<string> _list;
	
	public byte[] encodeFromJson(object obj)
	{
		return null;
	}
	
	public void decodeFromByteArray(ByteArray by)
	{
		_list = new List<string>();
		by.readString();
		int len = by.readInt32();
		for(int i=0;i<len;i++)
		{
			string str = by.readString();
			_list.Add(str);
		}
	}
	
	public List<string> list{
		get{return _list;}
	}
	
	
}
