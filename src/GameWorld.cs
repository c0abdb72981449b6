/*
 * Runs the game-side lifecycle: init sets up the camera, the map click collider, audio and message
 * listeners. CONFIG_LOADED sets the entered-game state and starts the first scene load. Each scene
 * load locks the player in action state 11, opens the 3D scene and polls its progress every 0.1s
 * until onSceneLoaded places the player and releases the lock. Clicks on the map collider either
 * feed distance checks or pick a target or ground point to move to. dispose unregisters both frame
 * timers that this class adds.
 */
using System;
using UnityEngine;
using LuaInterface;

public class GameWorld
{
    /// <summary>
    /// Set in initCamera; the fields stay null until init runs.
    /// </summary>
    public Camera main_camera;
    /// <summary>
    /// onShowFps adds components to this object, so init must run before any SHOW_FPS message.
    /// </summary>
    public GameObject main_cameraRoot;
    /// <summary>
    /// Starting at -1 means the first click passes the 0.2s debounce, since Time.time minus -1 is
    /// at least 1.
    /// </summary>
    private float lastClickTime = -1f;
    /// <summary>
    /// Last real time the "still moving" alert was shown; -1 lets the first alert show.
    /// </summary>
    private float clickMapTime = -1f;
    /// <summary>
    /// initCamera runs before the listeners are added, so main_cameraRoot is set before any
    /// SHOW_FPS message arrives.
    /// </summary>
    public void init()
    {
        DeviceQuality.AppQuality();
        initCamera();
        initClickLayer();

        AudioManager.init();

        MsgUtil.addEventListener("CONFIG_LOADED", onConfigLoaded);
        MsgUtil.addEventListener("SCENE_CHANGE", onSceneChange);
        MsgUtil.addEventListener("CHECK_DIS", onCheckDistance);

        MsgUtil.addEventListener("SHOW_LOG_CHANGE", onShowLogChange);

        MsgUtil.addEventListener("SHOW_FPS", onShowFps);
        MsgUtil.addEventListener("CLOSE_SOCKET", onCloseSocket);

        DelayManager.getInstance().start();
    }

    /// <summary>
    /// The message payload is ignored.
    /// </summary>
    private void onCloseSocket(object o)
    {
        ConnectionManager.getInstace().closeAllSocket();
    }
    /// <summary>
    /// Removes both FrameTimerManager callbacks: CHECK_SCENE from onSceneChange and checkDis from
    /// onEnterGame. It also clears the camera follow target before the things are removed;
    /// removeAll is called with 0 here, unlike the 1 used on scene change.
    /// </summary>
    public void dispose()
    {
        CameraControl.Instance.SetFollowTarget(null);
        ThingUtil.instance.removeAll(0);
        ActingManager.getInstance().dispose();
        Scene3DControl.getInstance().DestoryCurrScene();
        FrameTimerManager.getInstance().removeCallback(onCheckSceneLoading);
        FrameTimerManager.getInstance().removeCallback(onCheckThingDistance);
        UploadManager.getInstance().dispose();
        DelayManager.getInstance().dispose();
    }

    private void onShowLogChange(object o)
    {
        // Each SHOW_LOG_CHANGE message toggles the flag, whatever the payload.
        GlobalVar.mustShowLog = !GlobalVar.mustShowLog;
    }


    private void onShowFps(object o)
    {
        // The check means repeated SHOW_FPS messages add at most one HUDFPS component.
        if(main_cameraRoot.GetComponent<HUDFPS>() == null)
        {
            main_cameraRoot.AddComponent<HUDFPS>();
        }
    }

    /// <summary>
    /// While true, onClick only records ground points for distance checks and never moves the
    /// player.
    /// </summary>
    private bool checkDis;
    private void onCheckDistance(object o)
    {
        // The payload is parsed from its string form, so "true" or "false" in any case works;
        // other text makes bool.Parse throw, and a null payload throws before parsing.
        checkDis = bool.Parse(o.ToString());
        CalDistanceMananger.getInstance().startDis(checkDis);
    }

    //进入游戏
    private void onEnterGame()
    {
        GlobalVar.announcementContents = "";//清空登陆到进入游戏过程中得到的登陆公告内容保存，只保存一次
        GlobalVar.isInGame = 1;//表示已经进入游戏
        GlobalVar.fromReConnect = false;
        LuaManager.getInstance().addLuaTimer();

        // Cleared again by the next onSceneLoaded.
        isFirst = true;
        MsgUtil.callFunc("FIRST_ENTER_GAME");
        MsgUtil.callFunc("CONNECT_CHAT_SERVER");

        MsgUtil.callFunc("ADD_CHECK_CHAT_SOCKET",1);
        
        UpdateResourceBackground.getInstance().initDefaultState();

        PreLoadManager.getInstance().preLoadSkilllByCareer(PlayerData.getInstance().data.career);//预加载根据职业技能

        PreLoadManager.getInstance().preLoadEffect("/effects/fight/gui_levelup");//预加载升级特效
        PreLoadManager.getInstance().preLoadImage("/images/mainWindow/ui_zhujiemian_window_01.png");
        // The 0.3s sort timer keeps running until dispose removes it.
        FrameTimerManager.getInstance().add("checkDis", 0.3f, onCheckThingDistance, -1, null, 10);
    }

    /// <summary>
    /// Set true on entering the game and cleared in onSceneLoaded.
    /// </summary>
    private bool isFirst;

    //配置读完
    private void onConfigLoaded(object obj)
    {
        // The entered-game state, preloads and timers are set up before the first scene load
        // begins.
        onEnterGame();
        startLoadScene();
    }

    private void startLoadScene()
    {
        // The scene-change handler ignores its argument, so passing null is enough.
        onSceneChange(null);
    }

    private void onSceneChange(object o)
    {
        ThingUtil.instance.removeAll(1);//删除造型，但保留自己
        // Resets the collect target, so a collectable clicked in the new scene is not treated as
        // already being collected.
        PlayerData.getInstance().collectId = 0;
        PlayerData.getInstance().data.clearWall();
        RolePlayer rp = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
        if (rp != null)
        {
            rp.ac.setActionState(11, false, false, false, false, false, false, false);
        }//设置为走路状态，场景没加载完成，这段时间不能跑动
        // Set to 1 while a scene loads; onSceneLoaded sets it back to 0.
        GlobalVar.notReconnect = 1;
        Scene3DControl.getInstance().Open3DScene(PlayerData.getInstance().data.scene_id, onSceneLoaded);
        // Polls every 0.1s until onSceneLoaded or a -1 loading result removes the callback.
        FrameTimerManager.getInstance().add("CHECK_SCENE", 0.1f, onCheckSceneLoading, -1, null, 10);
    }

    private void onCheckThingDistance(float v)
    {
        PlayerData.getInstance().thingSortData.sortThing();
    }

    //单位时间到，检查场景是否加载完成 
    private void onCheckSceneLoading(float v)
    {
        // For a result of -1, an error is shown and polling stops. For 0, the scene open is
        // requested again and polling continues. Any other value just waits for the next tick.
        int loading = Scene3DControl.getInstance().isMapLoading();
        if (loading == -1)
        {
            ConnectionManager.getInstace().errorAlert(LanUtil.getValue(105024),false);
            FrameTimerManager.getInstance().removeCallback(onCheckSceneLoading);
        }
        else if (loading == 0)
        {
            Scene3DControl.getInstance().Open3DScene(PlayerData.getInstance().data.scene_id, onSceneLoaded);
        }
    }

    //新场景加载完毕
    private void onSceneLoaded(int errorId)
    {
        // errorId is not read; the method runs the same whatever value arrives.
        if (isFirst)
        {
            isFirst = false;
        }
        GlobalVar.notReconnect = 0;
        // Stops the CHECK_SCENE poll started in onSceneChange.
        FrameTimerManager.getInstance().removeCallback(onCheckSceneLoading);
        Camera.main.clearFlags = CameraClearFlags.Skybox;
        CameraControl.Instance.updateToDefault(true);


        GlobalVar.isMapLoading = false;
        PlayerData.getInstance().changeSceneTime = Time.realtimeSinceStartup;
        CommonUtil.clearMemory();//地图加载完成之后清理内存

        // Hides the loading window through the window message before checking the connection, so
        // it closes even if the rest is skipped.
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadingScreenWindow", 2));
        // If connection 1 is down, it returns here. The player is then not placed, action state 11
        // stays set, and SCENE_LOADED is not sent.
        if (!ConnectionManager.getInstace().getConnection(1).isConnect())
        {
            return;
        }
        RolePlayer rp = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;//场景加载完成后转换自己的数据
        RoleData rd = PlayerData.getInstance().data;
        // No thing with the role id exists, so one is built from the current role data and
        // registered.
        if (rp == null)
        {
            rp = new RolePlayer(null);
            rp.data = rd;
            ThingUtil.instance.add(rp);
        }
        // Releases the state 11 lock set in onSceneChange.
        rp.ac.disableActionState(11);
        rp.setPosPoint(rd.px, rd.py, rd.pz, true);
        CameraControl.Instance.SetFollowTarget(rp.root.transform);

        //设置朝向
        MapConfigData mcd = MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id);
        Vector3 v = mcd.toward;
        // A toward value of (-1,-1,-1) means no facing is configured. Otherwise the facing comes
        // from the player's x/z to the configured x/z, and y is ignored.
        if (!(v.x == -1 && v.y == -1 && v.z == -1))
        {
            rp.direction = MathUtil.getDirectionByXY(rp.currentPoint.x, rp.currentPoint.z, v.x, v.z);
        }

        MsgUtil.callFunc("SCENE_LOADED");

        ThingUtil.instance.initSceneConfigObject();//初始化场景配置的物体动画
        MsgUtil.callFunc("INIT_SCENE_CONFIG_OBJECT");

        // A pending WaitArriveAction runs only after the scene objects and SCENE_LOADED listeners
        // have been set up.
        if (rp.actionVo != null && rp.actionVo is WaitArriveAction)//如果是等场景加载完成后的行为
        {
            rp.actionVo.exce(rp);
        }
    }

    //初始化摄像机
    private void initCamera()
    {
        main_camera = Camera.main;
        main_cameraRoot = ContainerUtil.getConainer("camRoot");
        CameraControl.Instance.init();
        SetCamerDefaultData();
    }
    private void SetCamerDefaultData()
    {
        Camera.main.nearClipPlane = 0.3f;
        Camera.main.farClipPlane = 60f;
        Camera.main.fieldOfView = 40;
        // The culling mask is a layer bitmask that picks which layers this camera renders.
        Camera.main.cullingMask = 1559;
    }
    //初始化点击层
    private void initClickLayer()
    {
        // The scene must contain an object named "mapClick"; otherwise Find returns null and
        // AddComponent throws.
        GameObject go = GameObject.Find("mapClick");
        BoxCollider bc = go.AddComponent<BoxCollider>();
        bc.isTrigger = true;
        bc.center = new Vector3(0, 0, 0);
        // A trigger box of 1500×1000 with zero depth, centred on the object, catches the map
        // clicks; it is also stored in GlobalVar.
        bc.size = new Vector3(1500f,1000f,0f);
        GlobalVar.mapClickCollider = bc;
        UIEventListener.Get(go).onClick = onClick;
        // Every UICamera click is forwarded as a UICAMERA_CLICK message.
        UICamera.onClick = onUICameraClick;
    }
    private void onUICameraClick(GameObject go)
    {
        MsgUtil.callFunc("UICAMERA_CLICK");
    }

    //点击场景
    private void onClick(GameObject go)
    {
        // Clicks are ignored while GlobalVar.isActing is set.
        if (GlobalVar.isActing)
        {
            return;
        }
        // In distance mode, the click is consumed whether or not the ray hits ground.
        if (checkDis)
        {
            Vector3 checkPoint = new Vector3();
            if (!MapUtil.GetGroundByScreenPoint(Input.mousePosition, ref checkPoint, 10000f))
            { 
                return; 
            }
            CalDistanceMananger.getInstance().setPos(checkPoint);
            return;
        }
        // The debounce uses scaled Time.time. For example, with lastClickTime 5.0, a click at 5.15
        // is dropped and one at 5.25 is handled.
        if (Time.time - lastClickTime < 0.2f)
        {
            return;
        }
        lastClickTime = Time.time;
        RolePlayer rp = ThingUtil.instance.getThingById(PlayerData.getInstance().data.roleId) as RolePlayer;
        if (rp == null)
        { 
            return;
        }
        // While the player is moving, the alert shows at most once per click interval of real
        // time. A click inside the interval skips the alert and is handled normally.
        if (rp.getMoveingLength() >0 && (Time.realtimeSinceStartup - clickMapTime > CommonConfig.getClickInterval()))
        {
           
            clickMapTime = Time.realtimeSinceStartup;
            OperateAlert.show(LanUtil.getValue(110652));
            return;
        
        }

        ThingPlayer target = ThingUtil.instance.onMouseDown(Input.mousePosition);

        // Clicking the player itself falls through to the ground move.
        if (target != null && target != rp)
        {
            // && binds tighter than ||, so this reads as (selectable, non-collect monster) or
            // user. The Lua hook gets the id as a string, and the function handle is disposed
            // after the call.
            if ((target.data.kind == AnKind.MONSTER && (!(target.data as MonsterData).isCollect) && (target.data as MonsterData).noSelect == 0
                || target.data.kind == AnKind.USER))
            {
                LuaFunction f = LuaManager.getInstance().getFuntion("c_hookCurMonsterTarget");
                f.Call(target.data.roleId.ToString(), true);
                f.Dispose();
                return;
            }
            else if (target.data.kind == AnKind.MONSTER && (target.data as MonsterData).isCollect && (target.data as MonsterData).noSelect ==0)//怪物是采集道具
            {

                // Clicking the collectable that is already being collected does nothing.
                if (target.data.roleId.Equals(PlayerData.getInstance().collectId))//如果已经在采集这个道具
                { 
                    return;
                }
                LuaFunction f = LuaManager.getInstance().getFuntion("c_hookCurMonsterTarget");
                f.Call(target.data.roleId.ToString(), true);
                f.Dispose();

                // The player walks to the target, and the collect action runs on arrival.
                CollectArriveAction collect = new CollectArriveAction(target.data.roleId);//改成开始采集
                HookControl.getInstance().resetControlTime(4f);

                rp.moveTo(target, collect);
                return;
            }
            else if (target.data.kind == AnKind.NPC)
            {
                // The player walks to the NPC, and the talk action runs on arrival.
                TalkArriveAction talk = new TalkArriveAction(target.data.roleId);
                HookControl.getInstance().resetControlTime(4f);

                rp.moveTo(target, talk);
                return;
            }
            // Other kinds, and monsters with noSelect not 0, swallow the click without any ground
            // move.
            return;
        }

        //点击地面
        HookControl.getInstance().resetControlTime(4f);
        // The ground click resets the hook control time before the ray test, so the reset happens
        // even when no ground is hit.
        Vector3 pos = new Vector3();
        if (!MapUtil.GetGroundByScreenPoint(Input.mousePosition, ref pos, 10000f))
        { 
           return; 
        }
        CamFollowBackManager.getInstance().isFollBack = false;
        // The ground point is scaled by 100 before moving, e.g. a hit at (1.5, 0, 2) becomes (150,
        // 0, 200); the click effect uses the same scaled values.
        pos = pos * 100;
        Vector3 v = rp.moveTo(pos);
        // The effect is shown only when moveTo returns a non-zero vector.
        if (v.x != 0 || v.y != 0 || v.z != 0)
        {
            showMouseClickEffect(pos.x,pos.y,pos.z);
        }
    }

    private void showMouseClickEffect(float px, float py, float pz)
    {
        RolePlayer rp = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
        // No click effect is shown while action state 11 is active.
        if (rp != null && rp.ac.isDoingAction(11)) 
        { 
            return; 
        }
        

        // Once created, the effect thing is reused and only moved; otherwise it is created through
        // addMouseEffect.
        ThingPlayer mouseClickEffect = ThingUtil.instance.getThingById(3000);
        if (mouseClickEffect == null)
        {
            MouseClickData mmd = new MouseClickData();
            mmd.kind = AnKind.MOUSE_EFFECT;
            mmd.roleId = MouseClickData.MOUSE_EFFECT_ID;
            mouseClickEffect = ThingUtil.instance.addMouseEffect(mmd);
        }
        mouseClickEffect.setPosPoint(px, py, pz, true);
    }
}
