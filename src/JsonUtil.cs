using System;
using System.Collections.Generic;

/// <summary>
/// Reads values from a MiniJSON tree: key is a field name in an object, or an index ("0", "1", ...)
/// in an array. A missing value gives null, or 0 for getInt.
/// </summary>
public class JsonUtil
{
    public static object getMiniObject(object node, string key)
    {
        Dictionary<string, object> dic = node as Dictionary<string, object>;
        if (dic != null)
        {
            object value;
            return dic.TryGetValue(key, out value) ? value : null;
        }
        List<object> list = node as List<object>;
        int index;
        if (list != null && int.TryParse(key, out index) && index >= 0 && index < list.Count)
        {
            return list[index];
        }
        return null;
    }

    public static string getString(object node, string key)
    {
        object value = getMiniObject(node, key);
        return value == null ? null : value.ToString();
    }

    public static int getInt(object node, string key)
    {
        object value = getMiniObject(node, key);
        return value == null ? 0 : Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
    }
}
