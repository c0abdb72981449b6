/*
 * Static process-wide state for the game client: screen size, loader file type codes, hook and
 * walk flags, connection counters, and login and map flags. It also measures socket round-trip
 * time and keeps a server clock: a value pushed in through cur_tick advances with Unity's real
 * time and is turned into a local DateTime. initGameWord builds and initialises the shared
 * GameWorld.
 */
using System;
using UnityEngine;
/**
 * @brief 保存一些临时的变量
 */

public class GlobalVar {
	public const int MAP_WIN_WIDTH = 1136;
	public const int MAP_WIN_HEIGHT = 640;
    /// <summary>
    /// LoadManager file types (LoadRequest picks the request and the LoadParam by them); the numbers
    /// are those of LoadManager's typed loads and of the callers' Load(n, ...). 18 (video) has none.
    /// </summary>
    public const int FILE_TEXTURE = 1, FILE_PRE = 2, FILE_CCOMBJ = 3, FILE_LUAPACK = 4, FILE_JSON = 5,
        FILE_ATLAS = 6, FILE_SOUND = 7, FILE_FONT = 8, FILE_BIN = 9, FILE_EFFBIN = 10, FILE_MAP = 11,
        FILE_FILELIST = 12, FILE_CONFIG = 13, FILE_MPT = 14, FILE_SHADER = 15, FILE_MATERIAL = 16, FILE_ZIP = 17;
    public static long roleId = 0;

    public static bool bWriteMsg = false;

    public static float scaleRatio = 1f;

    public static bool hooking = false; //是不是正在挂机
	public static bool walking = false;

    /// <summary>
    /// -1 means "not measured" for the round trip and "no request pending" for the send time.
    /// </summary>
    private static float socket_time = -1f;
    private static float socket_send_time = -1f;

    public static void setSendTime() {
        socket_send_time = Time.realtimeSinceStartup;
    }

    public static void setReciveTime() {
        // Only a receive that follows a recorded send counts; resetting to -1 means a second
        // receive for the same send leaves the last measurement untouched.
        if (socket_send_time != -1f) {
            socket_time = Time.realtimeSinceStartup - socket_send_time;
            socket_send_time = -1f;
        }
    }

    public static float getSocketTime() {
        // Until a round trip has been measured, 0.5 seconds is returned as the default.
        if (socket_time == -1f) {
            return 0.5f;
        }
        return socket_time;
    }

    public static float sendHeartTime = -1; //自动发送心声请求
    public static int reconnect = 0;
    public static int notReconnect = 1;
    public static GameWorld gameWorld;
    public static int mapEnter = 0;
    public static int isInGame = 0;
    public static bool no_tips = false;
    public static int connectCount = 0;
    public static bool fromReConnect = false;


	public static bool showHookPanel
	{
		// True while either hooking or auto-walking is active.
		get { return GlobalVar.hooking||GlobalVar.walking; }
	}
    public static bool isActing = false; // 动作资源控制
    public static BoxCollider mapClickCollider; // 点击地图碰撞体区域

    public static bool mustShowLog = false;
    public static int offlineTips = 0;

    public static int serverDefaultCareer = 1; //服务器的默认职业

    //是否强制弹出公告
    public static bool bShowAnnouncement = false;
    
    //公告内容
    public static string announcementContents = "";
    
    /// <summary>
    /// The Unix epoch converted to local time, so serverTime is expressed in the device's time
    /// zone.
    /// </summary>
    private static DateTime time1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
    private static long _cutTick;
    private static float _setTime;

    public static long cur_tick {
        get {
            // Elapsed real time is truncated to whole seconds: set to 100 at real time 5.0, a read
            // at 7.9 gives 100 + 2 = 102.
            int cutVal = (int)(Time.realtimeSinceStartup - _setTime);

            return _cutTick + cutVal;
        }

        set {
            _cutTick = value;
            _setTime = Time.realtimeSinceStartup;
        }
    }

    // 获取服务器时间
    public static DateTime serverTime {
        get {
            long ticks = cur_tick;

            // 10000 ticks per millisecond times 1000 gives ticks per second, so cur_tick counts
            // seconds since the epoch.
            ticks = ticks * 10000L * 1000L;

            return time1970.AddTicks(ticks);
        }
    }


    public static string serverTimeStr {
        get {
            // "T" is the long time pattern of the current culture, so only the time of day is
            // shown.
            return serverTime.ToString("T");
        }
    }

    public static bool bLoadLoginBg = false;
    public static bool isMapLoading = false;
    public static int screenOffset = 0;

    public static bool loadingShowBg = false;
    public static string loginVideoUrl = "/video/bgVideo.mp4";

	public static bool isMovingCam = true;
	public static bool isCurrMoveBack = false;
	public static bool isFullWindow = false; // 是否全屏模式
    public static bool unpack {
        get { return SceneData.isConfigUnPack; }
    }

    public static float loginTime = 0; // 进入登录的时间
	public static int menuState = 0; // 0关闭 1打开 2打开状态
	public static float frameStartTime = 0f;//每帧计算的起始时间
    public static HC_DATA cameraHcData;//摄像机震动控制数据

    public static int luaDecodeType {
        get {
            // 2 when Lua data is unpacked, otherwise 1.
            if ((bool)SceneData.isLuaUnPack) {
                return 2;
            }
            return 1;
        }
    }


	/**是否显示返回按钮*/
	public static bool showBackBtn = true;


    // 创建gameWord
    public static void initGameWord() {
        // Any previous GameWorld reference is replaced; init runs right after construction.
        gameWorld = new GameWorld();
        gameWorld.init();
    }
}
