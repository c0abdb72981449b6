using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;

public class LangConfigData : IConfigDataBase {

    private Dictionary<int, string> _lanDic;

    public byte[] encodeFromJson(object obj)
    {
        return null;
    }

    public void decodeFromByteArray(ByteArray by)
    {
        _lanDic = new Dictionary<int, string> ();
        by.readString();
        int count = by.readInt32 ();
        for (int i = 0; i < count; i++)
        {
            int id = by.readInt32();
            string str = by.readString();
            str = str.Replace("\\n", "\n");
            str = decodeUni(str);
            
            // A duplicate id is logged as an error, and the later string replaces the earlier one.
            if(_lanDic.ContainsKey(id))
            {
                UnityEngine.Debug.LogError("same lang:"+id);
                _lanDic[id] = str; 
            }
            else
            {
                 _lanDic.Add(id, str);
            }           
        }
    }
 
    /// <summary>
    /// Matches a backslash, u, {, exactly four hex digits and }.
    /// </summary>
    private Regex reUnicode = new Regex( "\\\\u\\{([0-9a-fA-F]{4})\\}", RegexOptions.Compiled );
    
    public Dictionary<int, string> lanDic
    {
        get
        {
            return _lanDic;
        }
    }

    public string decodeUni(string str)
    {
        return reUnicode.Replace( str, m => {
            short tmp;
            if( short.TryParse( m.Groups[1].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out tmp ) ) {
                return ((Char)tmp).ToString() ?? "";
            }
            return m.Value;
        });
    }
}
