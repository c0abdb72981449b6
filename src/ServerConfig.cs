/*
 * Holds the client's server, login and device settings as static state. Most properties pass
 * straight through to same-named SceneData fields, so a value set here is the value SceneData
 * holds. Aggregated-SDK tokens, UID and GUID live only in private fields of this class. Device
 * details are read-only views of SDKInfo. The cdn_server and center_server setters strip
 * UrlManager request fragments before storing, resetServer then formats the stored values with the
 * SDK channel ID, and a nonzero SdkLiuhaiHight also pushes a screen offset and shows a mask
 * window.
 */
using System;
using UnityEngine;
public class ServerConfig {
	public static string IMEI;
	/// <summary>
	/// NoToLua keeps this field out of the ToLua bindings, so Lua scripts cannot read or set it.
	/// </summary>
	[LuaInterface.NoToLua]
	public static string luaPath = null;

	/// <summary>
	/// Stays false unless some code sets it; initLocalTest sets it to true.
	/// </summary>
	public static bool isLuaPack = false;

	public static int serverId = 1;

	/// <summary>
	/// 服务器名
	/// </summary>
	public static string serverName = "1区";

	/// <summary>
	/// 16进制MAC地址
	/// </summary>
	private  static  string _physicalAddress = null;

	////////////////////////////////////////////
	/// 聚合SDK
	////////////////////////////////////////////

	/// <summary>
	/// 聚合Token
	/// </summary>
	private static string jh_token = null;
	/// <summary>
	/// 聚合UID
	/// </summary>
	private static string jh_uid = null;

	private static string token = null;
	private static string callback37 = null;

	/// <summary>
	/// Backing field for SdkLiuhaiHight; 0 means no screen offset has been applied.
	/// </summary>
	private static int sdkLiuhaiHight = 0;


	/// <summary>
	/// 成旅登录时返回的guid
	/// </summary>
	private static string chenglu_guid;

	/// <summary>
	/// 本地测试
	/// </summary>
	public static void initLocalTest()
	{
        // Reuses the user ID saved in PlayerPrefs and falls back to "fff" when none is stored.
        ServerConfig.userID = PlayerPrefs.GetString("userId", "fff");

        // Both servers go through their setters, so the same fragment stripping applies here as
        // for values from other sources.
        ServerConfig.center_server = "192.168.16.233:4001";

        ServerConfig.cdn_server = "192.168.16.233:4001";
		ServerConfig.single_port = 8080;

		ServerConfig.time = "1234214";
		ServerConfig.flag = "hi";
		ServerConfig.ip = "192.168.18.44";
		ServerConfig.isp = 0;
		ServerConfig.sign = "test";

		ServerConfig.paltform = "test";
		ServerConfig.channel = "huamulan";
		ServerConfig.market = 50001;
		ServerConfig.key = "YOUR_KEY";
		ServerConfig.sId = "";
		ServerConfig.isLuaPack = true;
	}

    //////////////////////////////////////////////////////////////////////////
    /// SceneData
    
    public static string sId 
    { 
        get { return SceneData.sId; }
        set { SceneData.sId = value; }
    }
    public static string serverURL
    {
        get { return SceneData.serverURL; }
        set { SceneData.serverURL = value; }
    }

    public static string key 
    {
        get { return SceneData.key; }
        set { SceneData.key = value; }
    }

    public static int market
    {
        get { return SceneData.market; }
        set { SceneData.market = value; }
    }
    public static string channel
    {
        get { return SceneData.channel; }
        set { SceneData.channel = value; }
    }

    public static string paltform
    {
        get { return SceneData.paltform; }
        set { SceneData.paltform = value; }
    }
    public static string sign
    {
        get { return SceneData.sign; }
        set { SceneData.sign = value; }
    }

    public static int isp
    {
        get { return SceneData.isp; }
        set { SceneData.isp = value; }
    }
    public static string ip
    {
        get { return SceneData.ip; }
        set { SceneData.ip = value; }
    }

    public static string flag
    {
        get { return SceneData.flag; }
        set { SceneData.flag = value; }
    }
    public static string time
    {
        get { return SceneData.time; }
        set { SceneData.time = value; }
    }

    public static int single_chatPort
    {
        get { return SceneData.single_chatPort; }
        set { SceneData.single_chatPort = value; }
    }
    public static int single_port
    {
        get { return SceneData.single_port; }
        set { SceneData.single_port = value; }
    }

    public static string single_chatServer
    {
        get { return SceneData.single_chatServer; }
        set { SceneData.single_chatServer = value; }
    }
    public static string single_server
    {
        get { return SceneData.single_server; }
        set { SceneData.single_server =   value; }
    }

    /// <summary>
    /// Works on the cdn_server and center_server values already stored, so those must be set before
    /// this runs.
    /// </summary>
    public static void resetServer()
    {
        string _sdkName = SDKPlatform.ChannelID;
        // A null or empty channel ID becomes "", so formateStr always gets a non-null argument.
        if (_sdkName == null || _sdkName == "")
        {
            _sdkName = "";
        }

        cdn_server = LanUtil.formateStr(cdn_server, _sdkName);
        center_server = LanUtil.formateStr(center_server,_sdkName);
        // The query template has placeholders {0} to {6}; this method only stores it and does not
        // fill them in.
        serverURL = "r=huamulan&platform={0}&channel={1}&timestamp={2}&openid={3}&sign={4}&flag={5}&v={6}";
    }

    public static string cdn_server
    {
        get
        {
            return SceneData.cdn_server;
        }
        set {

            // Null or empty input skips the Replace calls and is stored unchanged.
            string _tempValue = value;
            if (!string.IsNullOrEmpty(_tempValue))
            {
                // The _s fragment is removed before the plain one, and the getter returns the
                // stripped value rather than the input.
                _tempValue = _tempValue.Replace(UrlManager.fixRequestStr_s,"");
                _tempValue = _tempValue.Replace(UrlManager.fixRequestStr,"");
            }
            SceneData.cdn_server = _tempValue;
        }
    }
    public static string center_server
    { 
        get {
            return SceneData.center_server;
        }
        set {
            string _tempValue = value;
            if (!string.IsNullOrEmpty(_tempValue))
            {
                _tempValue = _tempValue.Replace(UrlManager.fixRequestStr_s, "");
                _tempValue = _tempValue.Replace(UrlManager.fixRequestStr, "");
                // Unlike cdn_server, center_server also loses the two suffix strings, so a value
                // that includes them is stored as a bare host.
                _tempValue = _tempValue.Replace(UrlManager.suffixStr, "");
                _tempValue = _tempValue.Replace(UrlManager.suffixLoginStr, "");
            }
            SceneData.center_server = _tempValue;
        }
    }

    static public string userID {
        get {
            return SceneData.userID;
        }
        set {
            SceneData.userID = value;
            // Every assignment is logged together with the phone model from SDKInfo.
            UnityEngine.Debug.Log("SceneData.userID: " + value + " sysModel: " + ServerConfig.sysModel);
        }
    }

    /// <summary>
    /// 聚合Token
    /// </summary>
    public static string Jh_token {
        get {
            return jh_token;
        }
        set {
            jh_token = value;
        }
    }

    /// <summary>
    /// 聚合UID
    /// </summary>
    public static string Jh_uid {
        get {
            return jh_uid;
        }
        set {
            jh_uid = value;
        }
    }

    public static string Token {
        get {
            return token;
        }
        set {
            token = value;
        }
    }

    public static string Callback37 {
        get {
            return callback37;
        }
        set {
            callback37 = value;
        }
    }

    public static string Chenglu_guid
    {
        get
        {
            return chenglu_guid;
        }
        set
        {
            chenglu_guid = value;
        }
    }

    /// <summary>
    /// inlayFileListStr
    /// </summary>
    [LuaInterface.NoToLua]
    public static string inlayFileListStr
    {
        get
        {
            return SceneData.inlayFileListStr;
        }
        set
        {
            SceneData.inlayFileListStr = value;
        }
    }

    /// <summary>
    /// localFileListStr
    /// </summary>
    [LuaInterface.NoToLua]
    public static string localFileListStr
    {
        get
        {
            return SceneData.localFileListStr;
        }
        set
        {
            SceneData.localFileListStr = value;
        }
    }

    /// <summary>
    /// Read-only, and it reads SDKInfo.Imei rather than the public IMEI field above.
    /// </summary>
    public static string device
    {
        get { return SDKInfo.Imei; }
    }

    public static string sysModel
    {
        get { 
            return SDKInfo.PhoneModel; 
        }
    }
    

    public static string sysVersion
    {
        get { 
            return SDKInfo.SystemVersion;
        }
    }

    public static string mac
    {
        get
        {
            // Returns "" when SDKInfo has no MAC address, so callers that join strings never get
            // null.
            return (SDKInfo.MACAddress != null != false ) ? SDKInfo.MACAddress : "";
        }
    }


    /// <summary>
    /// 设置刘海长度
    /// </summary>
    public static int SdkLiuhaiHight
    {
        get
        {
            return ServerConfig.sdkLiuhaiHight;
        }
        set
        {
            // The value is always stored and logged, even when it is 0.
            ServerConfig.sdkLiuhaiHight = value;
            LogManager.Log("ServerConfig.sdkLiuhaiHight = " + value);
            // Setting 0 does not reset GlobalVar.screenOffset or the windows, so an offset applied
            // earlier stays in place.
            if(value != 0)
            {
                GlobalVar.screenOffset = value;
                // Clears the screen size cached in WindowMananger after the new offset is set.
                WindowMananger.getInstance().curScreenWidth = 0;
                WindowMananger.getInstance().curScreenHeight = 0;

                // Sends WIN_SHOW_HIDE for LiuHaiMaskWindow with parameter 1 each time a nonzero
                // value is set, including repeats of the same value.
                MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LiuHaiMaskWindow", 1));
            }
        }
    }
}
