/*
 * Reads rows of the Lua "effect" config table through LuaConfigUtil and caches them at two levels.
 * The static getEffectConfig keeps one instance, or null for a missing row, per id string. Each
 * instance caches every field it reads in a dictionary for that field's type, keyed by field name,
 * so a field is fetched from Lua only on its first read. Ids that parse as integers are looked up
 * by number and all others by string, and each instance keeps whichever id its constructor
 * received. getOffsetY puts a per-model vertical offset list on top of the offsetUp field.
 */
using System.Collections.Generic;

/// <summary>
/// 效果表data
/// </summary>
public class EffectConfigData
{
    
    /// <summary>
    /// Shared by all callers and never cleared, so a cached null stops a missing id from being
    /// looked up in Lua again.
    /// </summary>
    public static Dictionary<string, EffectConfigData> effectDic = new Dictionary<string, EffectConfigData>();
    
    public static EffectConfigData getEffectConfig(string str)
    {
        if (!effectDic.ContainsKey(str))
        {
            // Numeric ids are queried by number, so "12" checks row 12 while "fire" checks a
            // string key. The original string stays the cache key, so "012" and "12" become
            // separate entries for the same row.
            int numKey = 0;
            bool isInt = int.TryParse(str,out numKey);
            bool hasConfig = false;
            if (isInt)
            {
                hasConfig = LuaConfigUtil.hasConfig("effect", numKey);
            }
            else
            {
                hasConfig = LuaConfigUtil.hasConfig("effect", str);
            }

            if (!hasConfig)
            {
                effectDic[str] = null;
            }
            else
            {
                if (isInt)
                {
                    effectDic[str] = new EffectConfigData(numKey);
                }
                else
                {
                    effectDic[str] = new EffectConfigData(str);
                }
            }

        }

        // Null when the row does not exist, so callers must check the result before reading any
        // property.
        return effectDic[str];
    }


    /// <summary>
    /// Only one of _eid and _eidNum is set, depending on which constructor ran. The getters read a
    /// zero _eidNum as meaning the string id is in use.
    /// </summary>
    private string _eid;
    private int _eidNum;
    /// <summary>
    /// Per-instance caches keyed by field name. A value is read from Lua once and is never
    /// refreshed.
    /// </summary>
    private Dictionary<string,int> intDic = new Dictionary<string,int>();
    private Dictionary<string,float> floatDic = new Dictionary<string,float>();
    private Dictionary<string, string> strDic = new Dictionary<string, string>();

    public EffectConfigData(string eid)
    {
        this._eid = eid;
    }

    public EffectConfigData(int num)
    {
        this._eidNum = num;
    }
    
    private float getConfigFloat(string str)
    {
        // The first request for a field pulls it from Lua and stores it, and later calls return
        // the stored value.
        if (!floatDic.ContainsKey(str))
        {
            if (_eidNum == 0)
            {
                floatDic[str] = LuaConfigUtil.getConfigFloat("effect", _eid, str);
            }
            else
            {
                floatDic[str] = LuaConfigUtil.getConfigFloat("effect", _eidNum, str);
            }
        }

        return floatDic[str];
    }

    private int getConfigInt(string str)
    {
        // Uses the same read-once caching as getConfigFloat, for integer fields.
        if (!intDic.ContainsKey(str))
        {
            if (_eidNum == 0)
            {
                intDic[str] = LuaConfigUtil.getConfigInt("effect", _eid, str);
            }
            else
            {
                intDic[str] = LuaConfigUtil.getConfigInt("effect", _eidNum, str);
            }
        }

        return intDic[str];
    }
    
    private string getConfigString(string str)
    {
        // Uses the same read-once caching as getConfigFloat, for string fields.
        if (!strDic.ContainsKey(str))
        {
            if (_eidNum == 0)
            {
                strDic[str] = LuaConfigUtil.getConfigString("effect", _eid, str);
            }
            else
            {
                strDic[str] = LuaConfigUtil.getConfigString("effect", _eidNum, str);
            }
        }

        return strDic[str];
    }


    /// <summary> 播放时间 </summary>
    public float delayTime
    {
        get
        {
            return this.getConfigFloat("delayTime");
        }
    }

    /// <summary> 浮空值 </summary>
    public float offsetUp
    {
        get
        {
            return this.getConfigFloat("offsetUp");
        }
    }

    /// <summary>
    /// Builds the model-to-offset map from the optional self_offsetUp list. Lua lists are 1-based,
    /// so entry i is read at index i + 1, with column 1 holding the model name and column 2 its
    /// offset. Dictionary.Add throws if two entries name the same model.
    /// </summary>
    private void initOffsetYDic(string id)
    {
        offsetYDic = new  Dictionary<string, float>();
        if (LuaConfigUtil.hasConfig("effect", id, "self_offsetUp"))
        {
            int len = LuaConfigUtil.getConfigLen( "effect", id, "self_offsetUp");
            for (int i = 0; i < len; i++)
            {
                string ss = LuaConfigUtil.getConfigString("effect", id, "self_offsetUp", i + 1, 1);
                float temp = LuaConfigUtil.getConfigFloat("effect", id, "self_offsetUp", i + 1, 2);
                offsetYDic.Add(ss, temp);
            }
        }
    }
    
    /// <summary>
    /// Integer-keyed version of the overload above, used when the row was looked up by number.
    /// </summary>
    private void initOffsetYDic(int id)
    {
        offsetYDic = new  Dictionary<string, float>();
        if (LuaConfigUtil.hasConfig("effect", id, "self_offsetUp"))
        {
            int len = LuaConfigUtil.getConfigLen("effect", id, "self_offsetUp");
            for (int i = 0; i < len; i++)
            {
                string ss = LuaConfigUtil.getConfigString("effect", id, "self_offsetUp", i + 1, 1);
                float temp = LuaConfigUtil.getConfigFloat("effect", id, "self_offsetUp", i + 1, 2);
                offsetYDic.Add(ss, temp);
            }
        }
    }
    
    private Dictionary<string, float> offsetYDic;

    /// <summary>
    /// Builds offsetYDic on the first call. A model listed in self_offsetUp with 1.5 gets 1.5, and
    /// any model not listed falls back to the row's offsetUp.
    /// </summary>
    public float getOffsetY(string modelSrc)
    {
        if (offsetYDic == null)
        {
            if (_eidNum == 0)
            {
                initOffsetYDic(_eid);
            }
            else
            {
                initOffsetYDic(_eidNum);
            }
        }

        if (offsetYDic.ContainsKey(modelSrc))
        {
            return offsetYDic[modelSrc];
        }

        return offsetUp;

    }

    /// <summary> 循环播放间隔 </summary>
    public float interval
    {
        get
        {
            return this.getConfigFloat("interval");
        }
    }

    /// <summary> 人物缩放基础值 </summary>
    public float base_len
    {
        get
        {
            return this.getConfigFloat("base_len");
        }
    }

    /// <summary> 特效位置 0默认在人物的位置  1随机  2脚下 </summary>
    public int pos_type
    {
        get
        {
            return this.getConfigInt("pos_type");
        }
    }
    
    /// <summary> 特效类型（0表示普通，1表示buff，2表示主角脚下特效）  </summary>
    public int type
    {
        get
        {
            return this.getConfigInt("type");
        }
    }

    public int num
    {
        get
        {
            return this.getConfigInt("num");
        }
    }
    
    /// <summary> 随机位置范围  </summary>
    public int range
    {
        get
        {
            return this.getConfigInt("range");
        }
    }
    
    /// <summary> 是否按照y轴镜像  </summary>
    public int mirror_y
    {
        get
        {
            return this.getConfigInt("mirror_y");
        }
    }
    
    /// <summary> 永久播放上限</summary>
    public int time
    {
        get
        {
            return this.getConfigInt("time");
        }
    }
    
    /// <summary> 最大播放特效数量 </summary>
    public int limit_num
    {
        get
        {
            return this.getConfigInt("limit_num");
        }
    }
    
    /// <summary> 方向 1向上2向下 </summary>
    public int direction
    {
        get
        {
            return this.getConfigInt("direction");
        }
    }
    
    /// <summary> 是否挂点 </summary>
    public int hang
    {
        get
        {
            return this.getConfigInt("hang");
        }
    }
    
    /// <summary> 挂点位置 </summary>
    public string hangPath
    {
        get
        {
            return this.getConfigString("hangPath");
        }
    }
    
    /// <summary> 特效lua类名 </summary>
    public int inLua
    {
        get
        {
            return this.getConfigInt("inLua");
        }
    }
    
    /// <summary> 特效路径 </summary>
    public string path
    {
        get
        {
            return this.getConfigString("path");
        }
    }
    
    /// <summary> 特效素材文件夹路径 </summary>
    public string floder
    {
        get
        {
            return this.getConfigString("floder");
        }
    }
}
