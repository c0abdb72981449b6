using System.Collections.Generic;

/// <summary>
/// Keeps strings that are built again and again (event names of message ids, file names) so that
/// each is made once. Each kind of string has its own table, e.g. 1 for Lua file names, 4 for sound files.
/// </summary>
public class StringCache
{
    private static StringCache _instance;
    private Dictionary<int, string> numDic = new Dictionary<int, string>();
    private Dictionary<int, Dictionary<string, string>> cacheDic = new Dictionary<int, Dictionary<string, string>>();

    public static StringCache getInstance()
    {
        if (_instance == null)
        {
            _instance = new StringCache();
        }
        return _instance;
    }

    public string getNumStr(int num)
    {
        string str;
        if (!numDic.TryGetValue(num, out str))
        {
            str = num.ToString();
            numDic[num] = str;
        }
        return str;
    }

    /// <summary>
    /// The parts joined, kept under key in the table of that kind.
    /// </summary>
    public string getCacheString(string key, int kind, string[] parts)
    {
        Dictionary<string, string> dic;
        if (!cacheDic.TryGetValue(kind, out dic))
        {
            dic = new Dictionary<string, string>();
            cacheDic[kind] = dic;
        }
        string str;
        if (!dic.TryGetValue(key, out str))
        {
            str = string.Concat(parts);
            dic[key] = str;
        }
        return str;
    }
}
