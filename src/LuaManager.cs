/*
 * Runs one Lua VM and keeps a cache of Lua script bytes, keyed by bare script name, which the VM's
 * file loader reads from. Scripts reach the cache in one of two ways: in NO_ZIP mode the whole Lua
 * folder is read from disk once; otherwise a packed module is loaded through LoadManager and each
 * of its entries goes through onDecompress. loadLuaScript loads the "main" module first, then
 * buildLua creates and sets up the state and registers a frame timer. That timer polls until
 * binding succeeds and then runs one-time window setup. A cached entry is dropped the first time
 * it is read, unless its name is in noRemoveFile.
 */
using System;
using System.IO;
using System.Text;
using LuaInterface;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

public class LuaManager
{
    /// <summary>
    /// Created on the first getInstance call and not replaced after that.
    /// </summary>
    private static LuaManager _instance;

    public LuaState lua;

    /// <summary>
    /// Module whose pack is being unpacked, so onDecompress can file each script name under it in
    /// fileDic; it stays null in NO_ZIP mode.
    /// </summary>
    private string curFileName;

    public bool isBind;
    /// <summary>
    /// When set, the one-time bind step in onLuaUpdate also fires "userInfoComplete".
    /// </summary>
    private bool _isWaitBind;

    private LuaLooper loop;

    /// <summary>
    /// Script bytes keyed by name with no folder or extension, as getLuaName and GetRealName
    /// produce; getLuaBuffer uses up entries.
    /// </summary>
    private Dictionary<string, byte[]> luaDic = new Dictionary<string, byte[]>();

    /// <summary>
    /// Modules whose pack finished loading; asking for one again calls back at once.
    /// </summary>
    private Dictionary<string, bool> moduleDic = new Dictionary<string, bool>();

    private Dictionary<string, List<string>> fileDic = new Dictionary<string, List<string>>();

    /// <summary>
    /// Names kept in luaDic after a read, so they can be loaded more than once.
    /// </summary>
    private List<string> noRemoveFile = new List<string>() { "tolua" };

    private bool isLuaLoaded = false;

    public static LuaManager getInstance()
    {
        if (_instance == null)
        {
            _instance = new LuaManager();
        }
        return _instance;
    }

    /// <summary>
    /// Does nothing once a state exists; dispose sets lua to null so a later call can build a new
    /// one.
    /// </summary>
    public void buildLua()
    {
        if (this.lua == null)
        {
            this.lua = new LuaState();
            // require and DoFile read the cached bytes, and in NO_ZIP mode the Lua folder.
            LuaState.FileLoader = getLuaBuffer;
            if (GlobalVar.luaDecodeType == LuaDecodeType.NO_ZIP) lua.AddSearchPath(ServerConfig.luaPath);
            lua.OpenLibs(LuaDLL.luaopen_pb);
            lua.OpenLibs(LuaDLL.luaopen_struct);
            lua.OpenLibs(LuaDLL.luaopen_lpeg);
            OpenCJson();

            // Clears whatever the library openers left on the stack, including the _LOADED table
            // that OpenCJson leaves behind.
            lua.LuaSetTop(0);

            this.lua.Start();

            LuaBinder.Bind(lua);
            DelegateFactory.Init();
            MsgUtil.addEventListener("LUA_OBJECT_NUM", onLuaObjNum);
            // Needs a GameObject named "Main Camera"; the LuaLooper is added to it and given this
            // state.
            GameObject obj = GameObject.Find("Main Camera");
            this.loop = obj.AddComponent<LuaLooper>();
            loop.luaState = lua;
        }
    }

    protected void OpenLuaSocket()
    {
        LuaConst.openLuaSocket = true;

        lua.BeginPreLoad();
        lua.RegFunction("socket.core", LuaOpen_Socket_Core);
        lua.RegFunction("mime.core", LuaOpen_Mime_Core);
        lua.EndPreLoad();
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int LuaOpen_Socket_Core(IntPtr L)
    {
        return LuaDLL.luaopen_socket_core(L);
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int LuaOpen_Mime_Core(IntPtr L)
    {
        return LuaDLL.luaopen_mime_core(L);
    }

    /// <summary>
    /// Pushes the registry's _LOADED table; each opener leaves its module table on top, and
    /// LuaSetField(-2, ...) pops that into _LOADED so require("cjson") and require("cjson.safe")
    /// find it.
    /// </summary>
    protected void OpenCJson()
    {
        lua.LuaGetField(LuaIndexes.LUA_REGISTRYINDEX, "_LOADED");
        lua.OpenLibs(LuaDLL.luaopen_cjson);
        lua.LuaSetField(-2, "cjson");

        lua.OpenLibs(LuaDLL.luaopen_cjson_safe);
        lua.LuaSetField(-2, "cjson.safe");
    }

    private void onLuaObjNum(object obj)
    {
        PoolManager.showInfo();
    }

    /// <summary>
    /// Runs the Lua-side global LuaGC first, then a full native collection followed by the other GC
    /// calls.
    /// </summary>
    public void luaGC(object obj = null)
    {
        LuaFunction func = getFuntion("LuaGC");
        func.Call();
        func.Dispose();
        lua.LuaGC(LuaGCOptions.LUA_GCCOLLECT);
        lua.LuaGC(LuaGCOptions.LUA_GCCOUNT);
        lua.LuaGC(LuaGCOptions.LUA_GCCOUNTB);
        lua.LuaGC(LuaGCOptions.LUA_GCSTEP);
        lua.LuaGC(LuaGCOptions.LUA_GCSETSTEPMUL);
    }

    public LuaFunction getFuntion(string funName)
    {
        return this.lua.GetFunction(funName);
    }

    public LuaTable getTable(string funName)
    {
        return this.lua.GetTable(funName);
    }

    public void dispose()
    {
        FrameTimerManager.getInstance().removeCallback(onLuaUpdate);
        if (this.lua != null)
        {
            this.lua.Dispose();
            this.lua = null;
        }
    }

    public void loadLuaScript()
    {
        loadLuaModule("main", onLuaMainLoaded);
    }

    /// <summary>
    /// The state is built only after main's scripts are cached, since FileLoader reads from luaDic.
    /// </summary>
    void onLuaMainLoaded(string name, string winName, object param)
    {
        buildLua();
        addLuaTimer();
    }

    public void addLuaTimer()
    {
        // A result of -1 means the callback isn't registered, so repeated calls add no duplicate
        // timer.
        if (FrameTimerManager.getInstance().hasFunction(onLuaUpdate) == -1)
        {
            FrameTimerManager.getInstance().add("lua collect", 0.01f, onLuaUpdate, -1, null, 10);
        }
    }

    public void setWaitBind()
    {
        _isWaitBind = true;
    }

    /// <summary>
    /// Each tick tries firstBind until it returns true; after that isBind stops any further setup,
    /// so addLuaWindow is called only once.
    /// </summary>
    void onLuaUpdate(float deltaTime = 0)
    {
        if (this.lua != null)
        {
            if (!isBind && LuaBinder.firstBind(this.lua))
            {
                isBind = true;
                LuaBinder.sencondBind(this.lua);
                LuaFunction func = getFuntion("addLuaWindow");
                func.Call();
                func.Dispose();
                if (_isWaitBind)
                {
                    MsgUtil.callFunc("userInfoComplete");
                }
                MsgUtil.callFunc("CHECK_LIUHAI");
                if(SDKInterface.Instance != null)
                {
                    SDKInterface.Instance.operateWaitSdkMessages();
                }
            }
        }
    }

    public void luaLoop()
    {
    }

    /// <summary>
    /// A later entry with the same bare name overwrites an earlier one, even from another module.
    /// </summary>
    public void onDecompress(string name, byte[] data)
    {
        name = getLuaName(name);
        luaDic[name] = data;
        if (curFileName != null)
        {
            if (!fileDic.ContainsKey(curFileName))
            {
                fileDic[curFileName] = new List<string>();
            }
            fileDic[curFileName].Add(name);
        }
    }

    /// <summary>
    /// Returns null for an unknown name; otherwise it removes the entry, so a second require of the
    /// same script finds nothing.
    /// </summary>
    public byte[] getLuaBuffer(string name)
    {
        name = getLuaName(name);
        if (!luaDic.ContainsKey(name))
        {
            return null;
        }
        byte[] bt = luaDic[name];
        if (noRemoveFile.IndexOf(name) == -1)
        {
            luaDic.Remove(name);
        }
        return bt;
    }

    /// <summary>
    /// Cuts at the first dot, then keeps what follows the last slash: "a/b.c/d.lua" gives "a/b" and
    /// then "b".
    /// </summary>
    public string getLuaName(string str)
    {
        int index = str.IndexOf(".");
        if (index != -1)
        {
            str = str.Substring(0, index);
        }

        index = str.LastIndexOf("/");

        if (index != -1)
        {
            str = str.Substring(index + 1, (str.Length - index) - 1);
        }

        return str;
    }

    /// <summary>
    /// In NO_ZIP mode the first call reads the whole folder, and the callback runs at once; that
    /// branch never marks moduleDic. Otherwise the callback comes later, from loadLuaComplete.
    /// </summary>
    public void loadLuaModule(string name, LuaLoadedCallBack callBack, string winName = null, object param = null)
    {
        if (moduleDic.ContainsKey(name))
        {
            callBack(name, winName, param);
            return;
        }

        LuaCallBackStruct cs = new LuaCallBackStruct();
        cs.fileName = name;
        cs.callBack = callBack;
        cs.winName = winName;
        cs.param = param;
        if (GlobalVar.luaDecodeType == LuaDecodeType.NO_ZIP)
        {
            if (!isLuaLoaded)
            {
                readLuaFloder();
                isLuaLoaded = true;
            }
            callBack(name, winName, param);
            return;
        }
        LoadManager.getInstance().LoadLua(UrlManager.getLuaPath(name), loadLuaComplete, cs);

    }

    /// <summary>
    /// Walks the tree breadth-first, with fileList as a queue, and skips ".svn" directories. Every
    /// file's text is stored under its bare name.
    /// </summary>
    private void readLuaFloder()
    {
        List<DirectoryInfo> fileList = new List<DirectoryInfo>();
        DirectoryInfo dirInfo = new DirectoryInfo(ServerConfig.luaPath);
        fileList.Add(dirInfo);
        while (fileList.Count != 0)
        {
            DirectoryInfo file = fileList[0];
            string[] dires = Directory.GetDirectories(file.FullName);
            foreach (var item in dires)
            {
                DirectoryInfo f = new DirectoryInfo(item);
                if (f.Name == ".svn")
                {
                    continue;
                }
                fileList.Add(f);
            }

            string[] files = Directory.GetFiles(file.FullName);
            foreach (var item in files)
            {
                FileStream fs = File.OpenRead(item);
                string txt = File.OpenText(item).ReadToEnd();
                luaDic[GetRealName(fs.Name)] = Encoding.UTF8.GetBytes(txt);
            }
            fileList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Splits on backslashes and the last dot: for "x\\Login.lua", i=1 and j=7, which gives
    /// Substring(2, 5) = "Login".
    /// </summary>
    private string GetRealName(string str)
    {
        int i = str.LastIndexOf("\\");
        int j = str.LastIndexOf(".");
        return str.Substring(i + 1, j - i - 1);
    }

    private void loadLuaComplete(LoadRequest lr, System.Object paramObj)
    {
        LuaCallBackStruct cs = (LuaCallBackStruct)paramObj;
        // The module is marked loaded before its entries are unpacked.
        moduleDic[cs.fileName] = true;

        LuaPackLoadParam param = LoadManager.getInstance().getResource(lr, "Config") as LuaPackLoadParam;
        curFileName = cs.fileName;

        // ZIP packs give name/bytes pairs; other packs give TextAssets whose name and bytes are
        // used.
        if (GlobalVar.luaDecodeType == LuaDecodeType.ZIP)
        {
            foreach (var item in param.zipDic)
            {
                onDecompress(item.Key, item.Value);
            }
        }
        else
        {
            for (int j = 0; j < param.objects.Length; j++)
            {
                TextAsset txt = param.objects[j] as TextAsset;
                onDecompress(txt.name, txt.bytes);
            }
        }


        // The resource is returned only after every entry has been copied into luaDic.
        LoadManager.getInstance().returnResource(param, "Config");
        if (cs.callBack != null)
        {
            cs.callBack(cs.fileName, cs.winName, cs.param);
        }
    }

    public string getModuleName(string winName)
    {
        return (ConfigManager.getInstance().getConfig("moduleRe") as ModuleReData).getModuleByWin(winName);
    }

    /// <summary>
    /// Rereads every matching file under the Lua folder and replaces its cache entry, so the next
    /// require gets the new text.
    /// </summary>
    public void RefreshLuaFile(string luaFile)
    {

        if (lua == null || luaFile == null)
        {
            return;
        }

        // The search pattern for GetFiles is taken from StringCache, built from luaFile and
        // ".lua".
        string str = StringCache.getInstance().getCacheString(luaFile, 1, new string[] { luaFile, ".lua" });


        string[] files = Directory.GetFiles(ServerConfig.luaPath, str, SearchOption.AllDirectories);
        for (var i = 0; i < files.Length; i++)
        {
            FileStream fs = File.OpenRead(files[i]);
            StreamReader sr = File.OpenText(files[i]);
            string txt = sr.ReadToEnd();

            luaDic.Remove(GetRealName(fs.Name));

            luaDic[GetRealName(fs.Name)] = Encoding.UTF8.GetBytes(txt);
            fs.Flush();
            fs.Close();
            sr.Close();
        }
    }
}
