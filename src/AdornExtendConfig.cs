/*
 * Caches adornment transform offsets read from the "adornExtend" Lua config table.
 * AdornExtendConfig is a lazily created singleton. getExtendItem checks a key against the config
 * once, builds an AdornExtendItem when the entry exists, and caches the outcome, including a null
 * for a missing entry. AdornExtendItem reads position, rotation and scale lists for each suffix 0
 * to 3. It stores every vector under each integer listed beside it, and the getCareer* methods
 * look a vector up by suffix and that integer.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdornExtendConfig
{
    private Dictionary<string, AdornExtendItem> dic = new Dictionary<string, AdornExtendItem>();
    private static AdornExtendConfig _instance;
    public static AdornExtendConfig instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AdornExtendConfig();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Only the first request for a key reaches the config. A null result is cached too, so a key
    /// that is absent from the config is never queried again.
    /// </summary>
    public AdornExtendItem getExtendItem(string str)
    {
        if (str == null)
        {
            Debug.Log("getExtendItem:" + str);
        }

        if (!dic.ContainsKey(str))
        {
            int intKey = 0;
            // A numeric key such as "12" is checked as the integer 12 and anything else as a
            // string. When parsing fails, intKey stays 0, and fromConfig reads 0 as meaning string
            // keys. "0" parses to 0, so it is checked as an integer but read back through the
            // string overload.
            bool isInt = int.TryParse(str, out intKey);
            bool isAdornExList = false;
            if (isInt)
            {
                isAdornExList = LuaConfigUtil.hasConfig("adornExtend", intKey);
            }
            else
            {
                isAdornExList = LuaConfigUtil.hasConfig("adornExtend", str);
            }

            if (isAdornExList)
            {
                AdornExtendItem item = new AdornExtendItem();
                item.fromConfig(str, intKey);
                dic[str] = item;
            }
            else
            {
                dic[str] = null;
            }
        }
        return dic[str];
    }
}

public class AdornExtendItem
{
    private Dictionary<string, Dictionary<int, Vector3>> posDic = new Dictionary<string, Dictionary<int, Vector3>>();
    private Dictionary<string, Dictionary<int, Vector3>> rotDic = new Dictionary<string, Dictionary<int, Vector3>>();
    private Dictionary<string, Dictionary<int, Vector3>> scaDic = new Dictionary<string, Dictionary<int, Vector3>>();

    /// <summary>
    /// Walks the suffixes 0 to 3, so each of the three dictionaries ends up with at most four named
    /// fields. Fields absent from the config are skipped by saveToDic.
    /// </summary>
    public void fromConfig(string str, int num)
    {
        for (int i = 0; i < 4; i++)
        {
            if (num == 0)
            {
                saveToDic(str, "extend_pos" + i.ToString(), posDic);
                saveToDic(str, "extend_rot" + i.ToString(), rotDic);
                saveToDic(str, "extend_sca" + i.ToString(), scaDic);

            }
            else
            {
                saveToDic(num, "extend_pos" + i.ToString(), posDic);
                saveToDic(num, "extend_rot" + i.ToString(), rotDic);
                saveToDic(num, "extend_sca" + i.ToString(), scaDic);
            }
        }
    }

    /// <summary>
    /// Each 1-based row i+1 of the field holds the x, y, z floats at sub-table 2 and a list of
    /// integers at sub-table 1. Every integer in that list maps to the row's vector. An integer
    /// repeated anywhere in one field makes Dictionary.Add throw, as does a second call for the
    /// same name.
    /// </summary>
    private void saveToDic(string id, string name, Dictionary<string, Dictionary<int, Vector3>> outDic)
    {
        if (LuaConfigUtil.hasConfig("adornExtend", id, name))
        {
            Dictionary<int, Vector3> d = new Dictionary<int, Vector3>();
            int len = LuaConfigUtil.getConfigLen("adornExtend", id, name);
            for (int i = 0; i < len; i++)
            {
                Vector3 pos = new Vector3();
                pos.x = LuaConfigUtil.getConfigFloat("adornExtend", id, name, i + 1, 2, 1);
                pos.y = LuaConfigUtil.getConfigFloat("adornExtend", id, name, i + 1, 2, 2);
                pos.z = LuaConfigUtil.getConfigFloat("adornExtend", id, name, i + 1, 2, 3);
                int len2 = LuaConfigUtil.getConfigLen("adornExtend", id, name, i + 1, 1);
                for (int j = 0; j < len2; j++)
                {
                    int career = LuaConfigUtil.getConfigInt("adornExtend", id, name, i + 1, 1, j + 1);
                    d.Add(career, pos);
                }
            }
            outDic.Add(name, d);
        }
    }

    /// <summary>
    /// Does the same as the string overload, but addresses the config entry by its integer id.
    /// </summary>
    private void saveToDic(int id, string name, Dictionary<string, Dictionary<int, Vector3>> outDic)
    {
        if (LuaConfigUtil.hasConfig("adornExtend", id, name))
        {
            Dictionary<int, Vector3> d = new Dictionary<int, Vector3>();
            int len = LuaConfigUtil.getConfigLen("adornExtend", id, name);
            for (int i = 0; i < len; i++)
            {
                Vector3 pos = new Vector3();
                pos.x = LuaConfigUtil.getConfigFloat("adornExtend", id, name, i + 1, 2, 1);
                pos.y = LuaConfigUtil.getConfigFloat("adornExtend", id, name, i + 1, 2, 2);
                pos.z = LuaConfigUtil.getConfigFloat("adornExtend", id, name, i + 1, 2, 3);
                int len2 = LuaConfigUtil.getConfigLen("adornExtend", id, name, i + 1, 1);
                for (int j = 0; j < len2; j++)
                {
                    int career = LuaConfigUtil.getConfigInt("adornExtend", id, name, i + 1, 1, j + 1);
                    d.Add(career, pos);
                }
            }
            outDic.Add(name, d);
        }
    }

    /// <summary>
    /// The first argument only selects the field name, so only 0 to 3 can match. For example,
    /// career 2 reads "extend_pos2" and then looks up fashionId inside it. On any miss it returns
    /// the zero vector with isHas false.
    /// </summary>
    public Vector3 getCareerPos(int career, int fashionId, out bool isHas)
    {
        isHas = false;
        string name = "extend_pos" + career.ToString();
        Dictionary<int, Vector3> d;
        if (posDic.TryGetValue(name, out d))
        {
            if (d.ContainsKey(fashionId))
            {
                isHas = true;
                return d[fashionId];
            }
        }
        return new Vector3();
    }

    /// <summary>
    /// Works like getCareerPos, but reads the "extend_rot" fields.
    /// </summary>
    public Vector3 getCareerRot(int career, int fashionId, out bool isHas)
    {
        isHas = false;
        string name = "extend_rot" + career.ToString();
        Dictionary<int, Vector3> d;
        if (rotDic.TryGetValue(name, out d))
        {
            if (d.ContainsKey(fashionId))
            {
                isHas = true;
                return d[fashionId];
            }
        }
        return new Vector3();
    }

    /// <summary>
    /// Works like getCareerPos, but reads the "extend_sca" fields.
    /// </summary>
    public Vector3 getCareerSca(int career, int fashionId, out bool isHas)
    {
        isHas = false;
        string name = "extend_sca" + career.ToString();
        Dictionary<int, Vector3> d;
        if (scaDic.TryGetValue(name, out d))
        {
            if (d.ContainsKey(fashionId))
            {
                isHas = true;
                return d[fashionId];
            }
        }
        return new Vector3();
    }
}
