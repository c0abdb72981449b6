/*
 * Runs the game's startup sequence as a Unity component. Start sets up the core managers, and each
 * Update calls checkGameInit. checkGameInit runs one step per frame, for steps 0 to 7, and
 * bLoadingInProgress holds the step counter while an asynchronous load is pending. Every success
 * and error callback clears that flag and advances the counter, so a failed load never stalls
 * startup. Once the steps are done, control moves to messages: FILE_PACK_INIT or the last step
 * calls enterUpdate, UPDATE_END loads Lua and configs, and FIRST_CONFIG_LOADED waits until
 * LuaManager reports isBind before showing Lua_StartWindow.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using Assets.script.game.modules.input;

public class GameEnter : MonoBehaviour
{
    public static string PACK_FILE = "gameInfo.os";
    /// <summary>
    /// Relative path given to UrlManager.GetServerFilePath in step 5; it is only fetched on the
    /// isGooglePlatform64 path.
    /// </summary>
    private const string RES_PATH = "/res_path.txt";
    /// <summary>
    /// Index of the next startup step that checkGameInit will run. checkUnpackInfo pushes it to 8,
    /// which ends the sequence.
    /// </summary>
    private int initGameStep = 0;
    /// <summary>
    /// Set when onCheckLiuHai has to wait because the unpack state is still 0; enterUpdate then
    /// runs the check again.
    /// </summary>
    private bool bUpdateLiuhai = false;
    /// <summary>
    /// Becomes true once onCheckLiuHai gets past its Apple deferral or enterUpdate runs. After that
    /// the unpack-state file is no longer read.
    /// </summary>
    private bool bAllInitConfig = false;
    /// <summary>
    /// Marks that UPDATE_END has already been handled once, so later UPDATE_END messages take the
    /// second branch of onUpdateEnd.
    /// </summary>
    private bool bEnterUpdateEnd = false;
    /// <summary>
    /// Set when FIRST_CONFIG_LOADED arrives before Lua is bound. checkGameInit then polls every
    /// frame until binding completes.
    /// </summary>
    private bool bWaitLuaInitComplete = false;
    /// <summary>
    /// While true, checkGameInit starts no new step, so only one load is in flight at a time.
    /// </summary>
    private bool bLoadingInProgress = false;
    IEnumerator processCode()
    {
		yield return null;
    }
    void Awake()
    {
       
        // Keeps the game running while unfocused and stops the screen from dimming during long
        // startup loads.
        Application.runInBackground = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

    }

    

    void Start()
    {
        // On the isGooglePlatform64 build these URL, SDK and server setup calls are skipped here.
        if (!CommonUtil.isGooglePlatform64)
        {
            UrlManager.initFixKeyStr();
            UrlManager.initLocalResPath();
            
            SDKPlatform.Init();

            ServerConfig.resetServer();
        }

		WindowMananger.getInstance().init();
		AutoUpdateManager.getInstance().init();

		gameObject.AddComponent<OutLog>();
        if(SDKPlatform.IsNoSdk)
        {
            // Keyboard input is only wired up when there is no platform SDK.
            gameObject.AddComponent<KeyBoardEvent>();
        }
        // Resets the unpack state file to "0". While it stays 0, onCheckLiuHai defers its work on
        // Apple platforms.
        AutoUpdateManager.getInstance().saveToFile(AutoUpdateDefine.localeUnpackState, "0", true);
    }

    private void OnApplicationQuit()
    {
        LuaManager.getInstance().dispose();

    }
    void FixedUpdate()
    {

        // Frame start time is recorded before the per-frame tweens, timers and effects are driven.
        GlobalVar.frameStartTime = Time.realtimeSinceStartup;
        TweenUtil.getInstance().onEnterFrame(0);
        FrameTimerManager.getInstance().frameHandle();
        EffectManager.getInstance().playCollectedEffect();

    }

    void Update()
    {
        // Runs before LoadManager.OnFrame, so a step started this frame can be processed by the
        // loader in the same Update.
        checkGameInit();
        LoadManager.getInstance().OnFrame(0);
        ConnectionManager.getInstace().onBagTimer();
    }

    void checkGameInit()
    {
        // This check comes before the early returns below, so it still fires after step 7, when
        // bLoadingInProgress stays true.
        if (bWaitLuaInitComplete && LuaManager.getInstance().isBind)
        {
            onFirstConfigLoaded(null);
        }
        if (bLoadingInProgress)
            return;
        // Steps above 7 end the sequence; from then on checkGameInit only does the Lua-bind
        // polling above.
        if (initGameStep > 7)
            return;
        switch (initGameStep)
        {
            case 0://game info
                loadPackInfoFile();
                break;
            case 1://inlay file list
                initInlayFileList();
                break;
            case 2://local file list
                initLocalFileList();
                break;
            case 3:
                LoadLoginBgImg();
                break;
            case 4://php data
                loadPhpData();
                break;
            case 5://res path file info
                loadResPathFile();
                break;
            case 6:
                loadGameFont();
                break;
            case 7:
                checkUnpackInfo();
                break;

        }
    }


    void loadPackInfoFile()
    {
        bLoadingInProgress = true;
        LoadManager.getInstance().LoadJson(AutoUpdateDefine.inlayPackFile, onGameInfoLoaded, null, onGameInfoLoadError);
    }

    void onGameInfoLoaded(LoadRequest lr, object o)
    {

        bLoadingInProgress = false;

        Debug.Log("onGameInfoLoaded=======");

        JsonLoadParam param = LoadManager.getInstance().getResource(lr, "gameInfo") as JsonLoadParam;

        // UnpackFileManager keeps the pack info; checkUnpackInfo later asks it whether unpacking
        // is needed. The JSON is handed over before the resource is returned to LoadManager.
        UnpackFileManager.getInstance().initUnPInfo(param.jsonObj);

        LoadManager.getInstance().returnResource(param, "gameInfo", true);

        initGameStep++;

    }

    void onGameInfoLoadError(LoadRequest lr=null)
    {
        Debug.Log("====== onGameInfoLoadError ======");
        bLoadingInProgress = false;
        initGameStep++;
    }


    void initInlayFileList()
    {
        // When resources come from the server, the bundled file list is not needed and the step is
        // skipped.
        if (UrlManager.serverRes)
        {
            bLoadingInProgress = false;
            initGameStep++;
            return;

        }
        // A list string already held in ServerConfig is used instead of loading the file. It is
        // cleared afterwards so it is consumed only once.
        if (!string.IsNullOrEmpty(ServerConfig.inlayFileListStr))
        {
            initGameStep++;
            bLoadingInProgress = false;
            AutoUpdateManager.getInstance().setInlayFileListInfo(ServerConfig.inlayFileListStr);
            ServerConfig.inlayFileListStr = "";

            return;
        }
        bLoadingInProgress = true;
        LoadManager.getInstance().LoadFileList(AutoUpdateDefine.inlayFileList,
            onInlayFileListLoaded,
            null,
            onInlayFileListLoadErr);
    }

    void onInlayFileListLoaded(LoadRequest param, object paramObj)
    {
        Debug.Log("onInlayFileListLoaded success");

        FileListLoadParam p = LoadManager.getInstance().getResource(param, "AutoUpdate") as FileListLoadParam;
        AutoUpdateManager.getInstance().setInlayFileListParam(p);
        bLoadingInProgress = false;
        initGameStep++;
    }

    void onInlayFileListLoadErr(LoadRequest lr=null)
    {
        initGameStep++;
        bLoadingInProgress = false;
        Debug.Log("onInlayFileListLoadErr Fail");

    }


    void initLocalFileList()
    {

        if (UrlManager.serverRes)
        {
            bLoadingInProgress = false;
            initGameStep++;
            return;

        }
        if (!string.IsNullOrEmpty(ServerConfig.localFileListStr))
        {
            initGameStep++;
            bLoadingInProgress = false;
            AutoUpdateManager.getInstance().setLocalFileListInfo(ServerConfig.localFileListStr);
            ServerConfig.localFileListStr = "";
            return;
        }
        bLoadingInProgress = true;
        LoadManager.getInstance().LoadFileList("file://" + AutoUpdateDefine.localeAllFile,
            onLocalFileListLoaded,
            null,
            onLocalFileListLoadErr);
    }

    void onLocalFileListLoaded(LoadRequest param, object paramObj)
    {
        Debug.Log("onLocalFileListLoaded success");
        FileListLoadParam p = LoadManager.getInstance().getResource(param, "AutoUpdate") as FileListLoadParam;
        AutoUpdateManager.getInstance().setLocalFileListParam(p);

        bLoadingInProgress = false;
        initGameStep++;
    }

    void onLocalFileListLoadErr(LoadRequest lr=null)
    {
        initGameStep++;
        bLoadingInProgress = false;
        Debug.Log("onLocalFileListLoadErr Fail");
    }

    void LoadLoginBgImg()
    {
        bLoadingInProgress = true;
        Debug.Log("initInlayAndLocalFileList======="+UrlManager.serverRes.ToString());

        // Reaching step 3 means both file-list steps finished, whether they loaded, were skipped
        // or failed; AutoUpdateManager is told so here.
        AutoUpdateManager.getInstance().bInitInlayAndLocalFileList = true;

        string rootpath = "/images/loading/login_bg.jpg";
        LoadManager.getInstance().LoadImg(
            rootpath,
            onImageLoaded,
            null,
            onImageLoadErr,
            null, 999, 30f, false, false);


    }

    void onImageLoaded(LoadRequest lr, object obj)
    {
        // The success path reuses the error handler with null, so the error log is skipped but the
        // same windows are shown.
        onImageLoadErr(null);
    }

    void onImageLoadErr(LoadRequest lr = null)
    {
        initGameStep++;
        bLoadingInProgress = false;
        if (lr != null)
        {
            Debug.Log("====== onGameInfoLoadError ======");
        }
        // LoginBgWindow and OperateAlertWindow open whether or not the background image loaded.
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoginBgWindow", 1));
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("OperateAlertWindow", 1));
    }

    void closeShellWins()
    {
        if (CommonUtil.isGooglePlatform64)
        {
            return;
        }
        try
        {
            Debug.Log("closeShellWins=======");
            // Looks up the component named "CodeUpdateC" by string and calls its public
            // closeLoadingWin through reflection when present. The component is then destroyed
            // immediately. Any exception is caught and discarded, so step 4 still advances.
            Component c = gameObject.GetComponent("CodeUpdateC");
            if (c != null)
            {
                Type classType = c.GetType();
                if (classType != null)
                {
                    System.Reflection.MethodInfo method = classType.GetMethod("closeLoadingWin");
                    if (method != null)
                    {
                        method.Invoke(c, null);
                    }
                }
                Debug.Log("GameObject.DestroyImmediate=======");
                GameObject.DestroyImmediate(c, true);
                c = null;
            }
        }
        catch (Exception) { }
    }


    void loadPhpData()
    {
        // Step 4 starts no load: it closes the shell windows and advances on the same frame.
        closeShellWins();
        bLoadingInProgress = false;

        initGameStep++;
    }

    void onPhpDataLoaded(string text, object paramObj)
    {
        Debug.Log("onPhpDataLoaded： " + AESClass.getDecryptPhpContent(text));
        PlayerData.getInstance().phpData.decodeFromServer(AESClass.getDecryptPhpContent(text));
        bLoadingInProgress = false;
        initGameStep++;
    }
    void onPhpDataLoadErr(string text="",object paramObj=null)
    {
        Debug.Log("onPhpDataLoadErr!!!");
        bLoadingInProgress = false;
        initGameStep++;
    }
    
    void loadResPathFile()
    {
        Debug.Log("111111111 loadResPathFile");
        // Off the Google 64 build, the res path is marked initialised without any download.
        if (!CommonUtil.isGooglePlatform64)
        {
            PlayerData.getInstance().phpData.bResPathInit = true;
            bLoadingInProgress = false;
            initGameStep++;
            return;

        }
        bLoadingInProgress = true;
        string resPath = UrlManager.GetServerFilePath(RES_PATH);
        LoadManager.getInstance().LoadJson(resPath, onResPathLoaded, null, onResPathLoadError, null, 300, true, 3);
    }

    void onResPathLoaded(LoadRequest lr, object o)
    {
        JsonLoadParam param = LoadManager.getInstance().getResource(lr, "resPath") as JsonLoadParam;
        // The raw text is parsed by UrlManager.initResPath before the resource is returned.
        UrlManager.initResPath(param.text);
        Debug.Log("onResPathLoaded: " + SceneData.serverRootPath);
        LoadManager.getInstance().returnResource(param, "resPath", true);

        bLoadingInProgress = false;
        initGameStep++;
    }

    void onResPathLoadError(LoadRequest lr=null)
    {
        Debug.Log("====== onResPathLoadError ======");
        bLoadingInProgress = false;
        initGameStep++;
    }

    void loadGameFont()
    {

        DeviceQuality.AppQuality();
        PlayerData.getInstance().uiShowState = 1;
        Shader.SetGlobalFloat("_showShadow", 0);

        // Listeners are registered in step 6, before step 7 can call enterUpdate or start
        // unpacking, so the follow-on messages have handlers in place.
        MsgUtil.addEventListener("UPDATE_END", onUpdateEnd);
        MsgUtil.addEventListener("FIRST_CONFIG_LOADED", onFirstConfigLoaded);
        MsgUtil.addEventListener("FILE_PACK_INIT",enterUpdate);
        MsgUtil.addEventListener("UI_SHOW_STATE",onUIStateChange);
        MsgUtil.addEventListener("CHECK_LIUHAI", onCheckLiuHai);

        StartCoroutine(processCode());
        bLoadingInProgress = true;
        string rootpath = LanUtil.StringProfile("/uiatlas/", UrlManager.fixFileSuffix("heiti_font"));
        Debug.Log("loadGameFont : " + rootpath);
        LoadManager.getInstance().LoadFont(
            rootpath,
            onFontLoaded,
            null,
            onFontLoadErr,
            null, 400, false, false);
    }
    void onFontLoaded(LoadRequest lr, object obj)
    {
        Debug.Log("====== onFontLoaded success ======");
        LoadManager.getInstance().getResource(lr, "main");
        // Shows LoadingScreenWindow with the arguments 100 and 4; enterUpdate later shows it again
        // with 100 and 25.
        LoadingScreenData lsData = LoadingScreenData.getData(100, 4, LangDefine.getValue(13), 2);
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 1,lsData));
        bLoadingInProgress = false;
        initGameStep++;

    }

    void onFontLoadErr(LoadRequest lr = null)
    {
        Debug.Log("====== onFontLoadErr ======");

        bLoadingInProgress = false;
        initGameStep++;
    }

    void checkUnpackInfo()
    {
        // The counter moves to 8 and the flag is set before branching. Neither changes again here,
        // so checkGameInit drives no more steps.
        initGameStep++;
        bLoadingInProgress = true;
        if (UnpackFileManager.getInstance().bNeedUnP)
        {
            Debug.Log("====== unpackToLocal ======"+ UnpackFileManager.getInstance().bNeedUnP.ToString());

            // When unpacking is needed, enterUpdate is not called here; the FILE_PACK_INIT
            // listener registered in loadGameFont also calls it.
            UnpackFileManager.getInstance().unpackToLocal();

        
        }
        else
        {
            enterUpdate();
        }

    }

    void onUIStateChange(object o)
    {
        // Toggles the shared uiShowState: 1 switches to 0 and disables OutLog and the "Camera"
        // container's camera, and any other value switches back to 1 and re-enables them.
        if (PlayerData.getInstance().uiShowState ==1)
        {
            PlayerData.getInstance().uiShowState = 0;
            gameObject.GetComponent<OutLog>().enabled = false;
            ContainerUtil.getConainer("Camera").GetComponent<Camera>().enabled = false;
            ThingUtil.instance.updateNameState();
        }
        else
        {
            PlayerData.getInstance().uiShowState = 1;
            gameObject.GetComponent<OutLog>().enabled = true;
            ContainerUtil.getConainer("Camera").GetComponent<Camera>().enabled = true;
            ThingUtil.instance.updateNameState();
          
        }
    }

    void onCheckLiuHai(object o)
    {
        string modelStr = SDKInfo.PhoneModel;
        Debug.Log(" modelStr===="+modelStr);
        if (modelStr == null)
            return;

        // On Apple platforms, before bAllInitConfig is set, the state file written in Start is
        // read. If it still holds 0 the check is postponed to enterUpdate, and int.Parse throws on
        // non-numeric content.
        if (!bAllInitConfig && CommonUtil.isApplePlatform)
        {
            string stateStr = File.ReadAllText(AutoUpdateDefine.localeUnpackState);
            int state = string.IsNullOrEmpty(stateStr) ? 0 : int.Parse(stateStr);
            Debug.Log(" state====" + state.ToString());
            if (state == 0)
            {
                bUpdateLiuhai = true;

                return;
            }
        }

        



        bAllInitConfig = true;

        // The model name is lowercased and spaces are removed before comparison, e.g. "iPhone X"
        // becomes "iphonex".
        modelStr = modelStr.ToLower();
        modelStr = modelStr.Replace(" ", "");

        if (LuaConfigUtil.hasConfig("common", "liuhai_phone"))
        {
            int len = LuaConfigUtil.getConfigLen("common", "liuhai_phone", "arr");
           
            for (int i = 0; i < len; i++)
            {
                // Config rows are 1-based: column 1 is the model name, normalised the same way,
                // and column 2 is the offset. The first matching row wins.
                string str = LuaConfigUtil.getConfigString("common", "liuhai_phone", "arr", i + 1, 1);
                str = str.Replace(" ", "");
                Debug.Log("s.ToLower()====="+str.ToLower());
                if (str.ToLower() == modelStr)
                {
                    GlobalVar.screenOffset =LuaConfigUtil.getConfigInt("common", "liuhai_phone", "arr", i + 1, 2);
                    break;
                }
            }
        }

        // A nonzero offset zeroes WindowMananger's stored screen size and shows LiuHaiMaskWindow.
        // The value tested is the global, which this method only sets on a match.
        if (GlobalVar.screenOffset != 0)
        {
            WindowMananger.getInstance().curScreenWidth = 0;
            WindowMananger.getInstance().curScreenHeight = 0;
            MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LiuHaiMaskWindow", 1));
        }

    }

   void enterUpdate(object o=null)
    {
        bAllInitConfig = true;
        // Replays a deferred onCheckLiuHai. bAllInitConfig is set first so the replay cannot defer
        // itself again.
        if(bUpdateLiuhai)
        {
            onCheckLiuHai(null);
            bUpdateLiuhai = false;    
        }
        LoadingScreenData lsData = LoadingScreenData.getData(100,25, LangDefine.getValue(13), 2);
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 1, lsData));
      
		// Starts the update check; onUpdateEnd is registered for UPDATE_END in loadGameFont.
		AutoUpdateManager.getInstance().checkUpdate();

    }

    void onUpdateEnd(object obj)
    {
        Debug.Log("Application.platform:" + Application.platform.ToString()+"||"+UrlManager.serverRes.ToString()+"||"+ GlobalVar.unpack.ToString() +"||"+GlobalVar.luaDecodeType.ToString());

		// The first UPDATE_END initialises the effect, shader, shake and proxy systems and then
		// starts Lua script and first-file-list loading. Any later UPDATE_END plays "denglubgm"
		// and sends LoadingScreenWindow with 2 and Lua_StartWindow with 1.
		if (!bEnterUpdateEnd)
		{
			bEnterUpdateEnd = true;

            PostEffectManager.getInstance().init();
             ShaderMananger.getInstance().init();
            ShakeUtil.initShake();

            ProxyManager.getInstance().initProxy();


			LuaManager.getInstance().loadLuaScript();

			ConfigManager.getInstance().loadFirstFileList();
		}
		else
		{
            AudioManager.play("denglubgm");
            MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 2));
            MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("Lua_StartWindow", 1));
        }
    }

	void onFirstConfigLoaded(object obj)
	{
        // Config may finish before Lua binding. In that case the flag makes checkGameInit call
        // this method again every frame until isBind is true.
        if (!LuaManager.getInstance().isBind)
        {
            bWaitLuaInitComplete = true;
            return;
        }
        else
        {
            bWaitLuaInitComplete = false;
            MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 2));
            MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("Lua_StartWindow", 1));
        }
    }

}
