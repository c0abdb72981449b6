/*
 * Runs a scripted act. startAct flags the game as acting and loads the acting Lua module. When the
 * module has loaded, the act's config is read under the key "act_" plus the id, its type 1
 * resources are preloaded, and the act starts once all of them have arrived. Start-up moves
 * through LoadManager callbacks into checkAllLoadedStart, where _actStarted guards the download
 * path so doStart runs once. The things and camera effects that other code registers, the loaded
 * resources and the timeline steps are held here until endAct releases them, sends the end
 * position to the server and raises FINISH_ACT.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;
using Proto;

public class ActingManager
{
    /// <summary>
    /// Single shared instance, created on the first getInstance call.
    /// </summary>
    private static ActingManager _instance;

    /// <summary>
    /// Id of the running act; 0 means none, and endAct skips the end message while it is 0.
    /// </summary>
    private int _curAct = 0;

    private List<PreLoadData> preLoadList;
    /// <summary>
    /// Downloaded resources keyed by request url. checkAllLoadedStart looks them up by each type 1
    /// entry's resName, so an entry counts as loaded only when the two strings match.
    /// </summary>
    private Dictionary<string, LoadParam> loadedDic;
    private float startTime;
    /// <summary>
    /// Set before doStart in checkAllLoadedStart so that later download callbacks cannot start the
    /// act again; startAct resets it.
    /// </summary>
    private bool _actStarted = false;

    /// <summary>
    /// Scene and position read from the endPos array (element 1 is the scene, elements 2 to 4 are
    /// x, y and z) and sent by doLastAction when the act ends.
    /// </summary>
    private int endScene = 0;
    private Vector3 endPos;

    private List<long> createThingList = new List<long>();

    private List<int> createCamEffectList = new List<int>();

    private List<TimeLineData> timeLine = new List<TimeLineData>();

    public static ActingManager getInstance()
    {
        if (_instance == null)
        {
            _instance = new ActingManager();
        }

        return _instance;
    }

    public void startAct(int actId)
    {
        this._curAct = actId;
        GlobalVar.isActing = true;
        _actStarted = false;
        // A fresh list and dictionary for each act, so entries and resources from an earlier act
        // are not counted again.
        preLoadList = new List<PreLoadData>();
        loadedDic = new Dictionary<string, LoadParam>();
        // Loading is asynchronous; the rest of start-up continues in onLuaModuleLoaded.
        LuaManager.getInstance().loadLuaModule("acting_lua", onLuaModuleLoaded);
    }

    private void onLuaModuleLoaded(string name, string winName, object param)
    {
        this.decodeData();
        this.doProload();
    }

    public void addCreateThing(long rid)
    {
        this.createThingList.Add(rid);
    }

    public void addCreateCamEffect(int rid)
    {
        this.createCamEffectList.Add(rid);
    }

    private void decodeData()
    {
        // For act 12 the key is "act_12"; the Lua arrays under it are read with 1-based indices.
        string lua_key = "act_" + this._curAct;
        this.endScene = LuaConfigUtil.getConfigInt(lua_key, "endPos", 1);
        endPos = new Vector3();
        this.endPos.x = LuaConfigUtil.getConfigInt(lua_key, "endPos", 2);
        this.endPos.y = LuaConfigUtil.getConfigInt(lua_key, "endPos", 3);
        this.endPos.z = LuaConfigUtil.getConfigInt(lua_key, "endPos", 4);
        int preLoadLen = LuaConfigUtil.getConfigLen(lua_key, "preLoad");
        for (int i = 1; i <= preLoadLen; i++)
        {
            PreLoadData pdata = new PreLoadData();
            pdata.type = LuaConfigUtil.getConfigInt(lua_key, "preLoad", i, "type");
            // Only type 1 names pass through UrlManager.fixFileSuffix, so they match the names
            // doProload downloads and checkAllLoadedStart looks up.
            if (pdata.type == 1)
            {
                pdata.resName = UrlManager.fixFileSuffix(LuaConfigUtil.getConfigString(lua_key, "preLoad", i, "resName"));
            }
            else
            {
                pdata.resName = LuaConfigUtil.getConfigString(lua_key, "preLoad", i, "resName");
            }
            this.preLoadList.Add(pdata);
        }
    }

    /// <summary>
    /// Only type 1 entries are downloaded, and checkAllLoadedStart waits only on those entries' resName.
    /// A list with no type 1 entries starts from the check after the loop.
    /// </summary>
    private void doProload()
    {
        if (preLoadList.Count == 0)
        {
            doStart();
            return;
        }
 
        for (int i = 0; i < preLoadList.Count; i++)
        {
            if (preLoadList[i].type == 1) //资源预下载
            {
                LoadManager.getInstance().Load((int)UResType.LoadBundleModel, preLoadList[i].resName, onDownloaded);
            }
        }
        // One check after issuing the loads starts the act at once when no type 1 entry exists or
        // every one is already in loadedDic.
        checkAllLoadedStart();
    }

    private void doStart()
    {
        // Reapplies the main role's current state before the Lua side starts the act, if the role
        // exists.
        RolePlayer role = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
        if (role != null)
        {
            role.setState(((UsData)role.data).curState, true);
        }
        LuaFunction fun = LuaManager.getInstance().getFuntion("c_startAct");
        if(fun!=null)
        {
            fun.Call(_curAct);
            // The Lua function reference is released after each call.
            fun.Dispose();
        }
        // The act's timeList steps run on the frame timer, each at its time.
        timeLine = TimeLineData.decodeTimeList("act_" + _curAct);
        for (int i = 0; i < timeLine.Count; i++)
        {
            timeLine[i].play();
        }
    }

    private void checkAllLoadedStart()
    {
        bool isLoaded = true;
        for (int i = 0; i < preLoadList.Count; i++)
        {
            // Stops at the first type 1 entry still missing; entries of other types never hold
            // back the start.
            if (preLoadList[i].type == 1 && !loadedDic.ContainsKey(preLoadList[i].resName))
            {
                isLoaded = false;
                break;
            }
        }

        if (isLoaded && !_actStarted)
        {
            _actStarted = true;
            doStart();
        }
    }



    private void onDownloaded(LoadRequest param, object paramObj)
    {
        // Downloads that finish after endAct or dispose has cleared isActing are ignored and not
        // stored.
        if (!GlobalVar.isActing)
        {
            return;
        }
        // Taken with the "acting" owner tag, the same tag endAct uses to return each resource.
        LoadParam o = LoadManager.getInstance().getResource(param, "acting");
        loadedDic[param.url] = o;

        checkAllLoadedStart();
    }

    private void doLastAction()
    {
        Proto.Proto10400111 msg = new Proto.Proto10400111();

        msg.scene_id = endScene;
        // Coordinates are truncated to int, so 12.9 is sent as 12.
        msg.pixel_x = (int)endPos.x;
        msg.pixel_y = (int)endPos.y;
        msg.pixel_z = (int)endPos.z;

        msg.client_type = 0;
      

        ConnectionManager.getInstace().getConnection(1).sendMsg(msg);
    }

    public void dispose()
    {
        GlobalVar.isActing = false;
        this._curAct = 0;
    }

    public void endAct()
    {
        //执行最后的事件
        if (this._curAct != 0)
        {
            this.doLastAction();
        }

        // Release order is resources, camera effects, timeline steps, created things, then the
        // flags and FINISH_ACT. FINISH_ACT still receives the ending act id because _curAct is
        // reset only afterwards.
        foreach (KeyValuePair<string, LoadParam> pair in loadedDic)
        {
            LoadManager.getInstance().returnResource(pair.Value, "acting");
        }
        int i = 0;

        for (i = 0; i < this.createCamEffectList.Count; i++)
        {
            ThingUtil.instance.removeCamEffect(this.createCamEffectList[i]);
        }

        this.createCamEffectList.Clear();

        for (i = 0; i < timeLine.Count; i++)
        {
            timeLine[i].stop();
        }
        timeLine.Clear();

        for (i = 0; i < this.createThingList.Count; i++)
        {
            ThingUtil.instance.removeThing(this.createThingList[i]);
        }

        this.createThingList.Clear();
        loadedDic.Clear();
        GlobalVar.isActing = false;

        MsgUtil.callFunc("FINISH_ACT", _curAct);

        this._curAct = 0;
    }

    private void disposeObject(TimeLineData tld)
    {
        ThingUtil.instance.removeThing(tld.targetId);
    }
}
