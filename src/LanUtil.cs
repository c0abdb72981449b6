using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Language texts and string helpers. Texts come from the "lang" config once it is loaded; before
/// that, and for ids it lacks, from the built-in LangDefine table. Formats use the placeholders
/// {1}, {2}, ... for the first, second, ... argument, as the LangDefine texts do.
/// </summary>
public class LanUtil
{
    /// <summary>
    /// Unknown ids give "".
    /// </summary>
    public static string getValue(int id)
    {
        string str;
        LangConfigData lang = ConfigManager.getInstance().getConfig("lang") as LangConfigData;
        if (lang != null && lang.lanDic != null && lang.lanDic.TryGetValue(id, out str))
        {
            return str;
        }
        str = LangDefine.getValue(id);
        return str != null ? str : "";
    }

    /// <summary>
    /// The id as text, e.g. "10001"; anything else is returned as it is.
    /// </summary>
    public static string getValue(string id)
    {
        int i;
        return int.TryParse(id, out i) ? getValue(i) : id;
    }

    public static string StringProfile(params string[] parts)
    {
        return string.Concat(parts);
    }

    public static string StringProfile(params object[] parts)
    {
        return string.Concat(parts);
    }

    public static string StringProfile2(string a, string b)
    {
        return string.Concat(a, b);
    }

    public static string StringProfile3(params object[] parts)
    {
        return string.Concat(parts);
    }

    /// <summary>
    /// parts[0] is the format, parts[1..] fill {1}, {2}, ...
    /// </summary>
    public static string formateStr(params string[] parts)
    {
        string[] args = new string[parts.Length - 1];
        Array.Copy(parts, 1, args, 0, args.Length);
        return formateStr(parts[0], (object[])args);
    }

    public static string formateStr(string str, params object[] args)
    {
        if (str == null)
        {
            return null;
        }
        StringBuilder sb = new StringBuilder(str);
        for (int i = 0; i < args.Length; i++)
        {
            sb.Replace("{" + (i + 1) + "}", args[i] == null ? "" : args[i].ToString());
        }
        return sb.ToString();
    }

    /// <summary>
    /// Fills str from a JSON array of arguments, e.g. ("{1} of {2}", "[3,5]") gives "3 of 5".
    /// </summary>
    public static string formateJsonStr(string str, string jsonArgs)
    {
        List<object> args = MiniJSON.Json.Deserialize(jsonArgs) as List<object>;
        return args == null ? str : formateStr(str, args.ToArray());
    }

    public static string replaceStr(string str, string oldStr, string newStr)
    {
        return str.Replace(oldStr, newStr);
    }

    /// <summary>
    /// Length in characters, which Lua cannot count in a UTF-8 string.
    /// </summary>
    public static int getStrLen(string str)
    {
        return str.Length;
    }

    public static bool isNumber(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return false;
        }
        foreach (char c in str)
        {
            if (c < '0' || c > '9')
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// An SDK message (SDK_MESSAGE_UPDATE) is a JSON object; its values are handed out as text.
    /// Anything else gives an empty dictionary.
    /// </summary>
    public static Dictionary<string, string> decodeSdkString(string str)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        Dictionary<string, object> dic = MiniJSON.Json.Deserialize(str) as Dictionary<string, object>;
        if (dic != null)
        {
            foreach (KeyValuePair<string, object> kv in dic)
            {
                result[kv.Key] = kv.Value == null ? null : kv.Value.ToString();
            }
        }
        return result;
    }

    public static void copyToClipboard(string str)
    {
        UnityEngine.GUIUtility.systemCopyBuffer = str;
    }

    public static bool isIncludeInvalidWord(string str)
    {
        return FilterText.GetInstance().IsInvalid(str, false, FilterText.ROLE);
    }

    public static bool isIncludeInvalidName(string str)
    {
        return FilterText.GetInstance().IsInvalid(str, true, FilterText.ROLE_NAME);
    }

    public static void printStackTrace()
    {
        UnityEngine.Debug.Log(Environment.StackTrace);
    }

    /// <summary>
    /// Gives back a resource that Lua took from LoadManager under charge.
    /// </summary>
    public static void returnLoadResByUrl(string url, string charge, bool removeNow)
    {
        LoadManager.getInstance().returnResource(url, charge, removeNow);
    }

    public static void systemGcCollect()
    {
        GC.Collect();
    }

    public static void luaGcCollect()
    {
        LuaManager.getInstance().luaGC();
    }

    public static bool IsNullOrEmpty(string str)
    {
        return string.IsNullOrEmpty(str);
    }
}
