/*
 * A lazily created singleton that asks LoadManager to fetch resources ahead of use. Each
 * completion callback takes the resource under a tag ("Pre", or "PreLoadData" for preLoadData) and
 * returns it at once, so nothing is held. Effect loads can carry a Lua callback, keyed by the
 * suffix-fixed url, that fires once. Data loads can carry event names, keyed by "resType:url",
 * that fire once on completion. Keep times are stored per "resType:url" with a level band.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

public class PreLoadManager
{
    private static PreLoadManager _instance;
    /// <summary>
    /// One entry per url; a later registration for the same url replaces the earlier one until it
    /// fires.
    /// </summary>
    private Dictionary<string, LuaMsgStruct> callBackDic = new Dictionary<string, LuaMsgStruct>();
    private Dictionary<string, PreLoadDataStruct> keepTimeDic = new Dictionary<string, PreLoadDataStruct>();
    /// <summary>
    /// Keys are "resType:url"; lists hold unique event names that are emptied once they fire.
    /// </summary>
    private Dictionary<string, List<string>> eventDic = new Dictionary<string, List<string>>();//对应URL在加载完毕时触发的事件
    public static PreLoadManager getInstance()
    {
        if (_instance == null)
        {
            _instance = new PreLoadManager();
        }
        return _instance;
    }

    /// <summary>
    /// For each skill of the career, it loads the effect of every action step from 1 to max_step;
    /// e.g. max_step 3 loads steps 1, 2 and 3. The effect config is passed along so the callback
    /// knows the path.
    /// </summary>
    public void preLoadSkilllByCareer(int career)
    {
        List<int> skillList = CommonConfig.getCareerSkillList(career);
        for (int i = 0; i < skillList.Count; i++)
        {
            BaseSkill bs = BaseSkill.getBaseSkill(skillList[i]);
            int act_length = bs.max_step;
            for (int a = 0; a < act_length; a++)
            {
                EffectConfigData ecd = EffectConfigData.getEffectConfig(bs.getActionEffect(a + 1));
                string url = UrlManager.ModelPath(ecd.path, "/" + ecd.floder);
                LoadManager.getInstance().LoadSceneUnity3d(url, onPreLoadComplete, ecd, null, null, 50, 600f, false, false);
            }
        }
    }


    private void onPreLoadComplete(LoadRequest lr, object paramObj)
    {
        U3dLoadParam lp = LoadManager.getInstance().getResource(lr, "Pre") as U3dLoadParam;

        // Takes an instance by the effect's path and hands it straight back, which warms the
        // resource without keeping it.
        GameObject go = lp.getGameObject((paramObj as EffectConfigData).path, -1, true);
        LoadManager.getInstance().returnResource(lp, "Pre", (paramObj as EffectConfigData).path, go, false);
    }

    public void preLoadScene(int sceneId)
    {
        MapConfigData mapCfg = MapConfigData.getConfigData(sceneId);

        // The scene's map file and its asset bundle are requested as two independent loads, each
        // with its own callback.
        LoadManager.getInstance().Load(14, mapCfg.res_mpt, onMptLoaded, null, 1, null, null, 180f, false, false, 3, false);

        string ABurl = UrlManager.fixFileSuffix(mapCfg.res_ab);
        LoadManager.getInstance().LoadSceneUnity3d(ABurl, onScenceLoaded, null, null, null, 1, 120f, false, false);
    }

    private void onMptLoaded(LoadRequest lr, object paramObj)
    {
        MptLoadParam lp = LoadManager.getInstance().getResource(lr, "Pre") as MptLoadParam;

        LoadManager.getInstance().returnResource(lp, "Pre", false);
    }

    private void onScenceLoaded(LoadRequest lr, object paramObj)
    {
        LoadParam lp = LoadManager.getInstance().getResource(lr, "Pre");

        LoadManager.getInstance().returnResource(lp, "Pre", false);
    }

    public void preLoadImage(string str)
    {
        LoadManager.getInstance().LoadImg(str, onImageLoaded, null, null, null, 2, 180f, false, false);
    }

    private void onImageLoaded(LoadRequest lr, object paramObj)
    {
        LoadParam lp = LoadManager.getInstance().getResource(lr, "Pre");

        LoadManager.getInstance().returnResource(lp, "Pre", false);
    }

    public void preLoadEffect(string str, LuaTable lt, LuaFunction lf)
    {
        LuaMsgStruct lms = new LuaMsgStruct();
        lms.ltable = lt;
        lms.luaFun = lf;

        string url = UrlManager.fixFileSuffix(str);
        // The callback is registered before the load starts, so the completion handler can find it
        // under the same fixed url.
        callBackDic[url] = lms;
        preLoadEffect(str);
    }

    public void preLoadEffect(string str)
    {
        LoadManager.getInstance().LoadSceneUnity3d(UrlManager.fixFileSuffix(str), onEffectLoaded, null, null, null, 50, 180f, false, false);
    }

    private void onEffectLoaded(LoadRequest lr, object paramObj)
    {
        LoadParam lp = LoadManager.getInstance().getResource(lr, "Pre");

        LoadManager.getInstance().returnResource(lp, "Pre", false);

        // Matched on the request's url. The Lua function gets its table, and the entry is removed
        // so it fires only once.
        if (callBackDic.ContainsKey(lr.url))
        {
            LuaMsgStruct lms = callBackDic[lr.url];
            lms.luaFun.Call(lms.ltable);
            callBackDic.Remove(lr.url);
        }
    }

    /***
     * 预加载数据，加载引用数为0时，会被清理掉
     */
    public void preLoadData(int resType, string url, float keepTime, string eventStr)
    {
        // A null or empty event name only loads; a duplicate name for the same key is not added
        // twice.
        if (!string.IsNullOrEmpty(eventStr))
        {
            string key = resType + ":" + url;
            if (eventDic.ContainsKey(key))
            {
                List<string> list = eventDic[key];
                if (!list.Contains(eventStr))
                {
                    list.Add(eventStr);
                }
            }
            else
            {
                List<string> list = new List<string>();
                list.Add(eventStr);
                eventDic[key] = list;
            }
        }
        
        // keepTime is passed as the request's parameter object.
        LoadManager.getInstance().Load(resType, url, onPreDataLoaded, keepTime, 50, null, null, 60f, false, false, 3, false);
    }


    private void onPreDataLoaded(LoadRequest lr, object paramObj)
    {
        LoadParam lp = LoadManager.getInstance().getResource(lr, "PreLoadData");
        LoadManager.getInstance().returnResource(lp, "PreLoadData", false);

        //执行触发事件
        string key = lr.fileType + ":" + lr.url;
        // The key is rebuilt from the request's file type and url, so it matches only if these
        // equal the resType and url given to preLoadData.
        if (eventDic.ContainsKey(key))
        {
            List<string> list = eventDic[key];
            // Walking backwards lets RemoveAt run without skipping entries. Events fire
            // last-registered first: [A, B] fires B, then A, and leaves the list empty.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                MsgUtil.callFunc(list[i], lr.url);
                list.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// 获取预加载时间
    /// </summary>
    /// <param name="url"></param>
    /// <param name="resType"></param>
    public float getUrlKeepTime(string url, int resType)
    {
        // The keep time is returned only when the player level lies in [min, Max], bounds
        // included; e.g. band 10–20 matches level 20 but not level 21. In all other cases it
        // returns -1.
        string key = resType + ":" + url;
        if (keepTimeDic.ContainsKey(key))
        {
            int level = PlayerData.getInstance().data.lvl;
            PreLoadDataStruct pds = keepTimeDic[key];
            if (pds.minSectionLv <= level && pds.MaxSectionLv >= level)
            {
                return pds.keepTime;
            }
        }
        return -1f;
    }

    /// <summary>
    /// 按等级设置预加载时间
    /// </summary>
    /// <param name="url"></param>
    /// <param name="resType"></param>
    /// <param name="keepTime"></param>
    /// <param name="minSectionLv"></param>
    /// <param name="MaxSectionLv"></param>
    public void setUrlKeepTime(string url, int resType, float keepTime, int minSectionLv, int MaxSectionLv)
    {
        // An existing entry is updated in place, so a second call overwrites its band and keep
        // time.
        PreLoadDataStruct pds;
        string key = resType + ":" + url;
        if (keepTimeDic.ContainsKey(key))
        {
            
            pds = keepTimeDic[key];
        }
        else
        {
            pds = new PreLoadDataStruct();
            keepTimeDic[key] = pds;
        }

        pds.url = url;
        pds.resType = resType;
        pds.keepTime = keepTime;
        pds.minSectionLv = minSectionLv;
        pds.MaxSectionLv = MaxSectionLv;
    }
    
}

public class PreLoadDataStruct
{
    public string url;
    public int resType;
    public float keepTime;
    public int minSectionLv;
    public int MaxSectionLv;
}
