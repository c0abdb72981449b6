/// <summary>
/// Launch settings of this run, read and written through ServerConfig, SDKPlatform, UrlManager and
/// GlobalVar: package flags set at boot (CodeUpdate) and from the SDK config, the server addresses
/// and the login values the center server and the SDK hand over.
/// </summary>
public class SceneData
{
    public static int CUR_PLATFORM;
    public static string _channelID;
    public static bool isPackageAll;
    public static bool isMiniPackage;
    public static bool isLuaUnPack;
    public static bool isConfigUnPack;
    public static string serverRootPath;
    public static string cdn_server;
    public static string center_server;
    public static string inlayFileListStr;
    public static string localFileListStr;
    public static string userID;
    public static string sId;
    public static string serverURL;
    public static string key;
    public static int market;
    public static string channel;
    public static string paltform;
    public static string sign;
    public static int isp;
    public static string ip;
    public static string flag;
    public static string time;
    public static int single_chatPort;
    public static int single_port;
    public static string single_chatServer;
    public static string single_server;
}
