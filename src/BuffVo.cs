using System.Collections.Generic;
using Proto;

/// <summary>
/// One buff on a unit. The server gives its id, caster and seconds left (ProtoStatus); what the buff
/// does comes from the Lua config "buff" under that id, read once on first use: the flags and
/// numbers are 0/1 ints named as the fields, effect is the hanger effect shown on the unit (empty
/// for none), bianxingFile/bianxingModel the model of a transform buff.
/// </summary>
public class BuffVo
{
    /// <summary>AnData.getBuffCanDo type that asks about canMove.</summary>
    public const int CANNOT_MOVE = 1;

    private const string CONFIG = "buff";

    public int buffId;
    public long attackor;
    public float leftTime;

    private Dictionary<string, int> intDic = new Dictionary<string, int>();
    private Dictionary<string, string> strDic = new Dictionary<string, string>();

    public void readFromServer(ProtoStatus status)
    {
        buffId = status.status;
        attackor = status.attackor_id;
        leftTime = status.left_sec;
        intDic.Clear();
        strDic.Clear();
    }

    /// <summary>
    /// Orders the list by buff id, in place, and returns it, so effects are added in a fixed order
    /// whatever order the server used.
    /// </summary>
    public static List<BuffVo> sort(List<BuffVo> list)
    {
        list.Sort((a, b) => a.buffId.CompareTo(b.buffId));
        return list;
    }

    private int getInt(string key, int defaultValue = 0)
    {
        int value;
        if (!intDic.TryGetValue(key, out value))
        {
            value = LuaConfigUtil.hasConfig(CONFIG, buffId, key) ? LuaConfigUtil.getConfigInt(CONFIG, buffId, key) : defaultValue;
            intDic[key] = value;
        }
        return value;
    }

    private string getString(string key)
    {
        string value;
        if (!strDic.TryGetValue(key, out value))
        {
            value = LuaConfigUtil.hasConfig(CONFIG, buffId, key) ? LuaConfigUtil.getConfigString(CONFIG, buffId, key) : null;
            if (value == "")
            {
                value = null;
            }
            strDic[key] = value;
        }
        return value;
    }

    /// <summary>Movement and attack are allowed unless the config says 0.</summary>
    public bool canMove
    {
        get { return getInt("canMove", 1) != 0; }
    }

    public bool canAttack
    {
        get { return getInt("canAttack", 1) != 0; }
    }

    public bool canShowHurt
    {
        get { return getInt("canShowHurt") == 1; }
    }

    public bool hunluan
    {
        get { return getInt("hunluan") == 1; }
    }

    public bool kongju
    {
        get { return getInt("kongju") == 1; }
    }

    public bool bianxing
    {
        get { return getInt("bianxing") == 1; }
    }

    public bool blowFly
    {
        get { return getInt("blowFly") == 1; }
    }

    public int never_shield
    {
        get { return getInt("never_shield"); }
    }

    public int effectShowEveryOne
    {
        get { return getInt("effectShowEveryOne"); }
    }

    public string effect
    {
        get { return getString("effect"); }
    }

    public string bianxingFile
    {
        get { return getString("bianxingFile"); }
    }

    public string bianxingModel
    {
        get { return getString("bianxingModel"); }
    }
}
