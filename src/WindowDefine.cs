/*
 * Names windows by string key and registers the C# window classes for some of them with
 * WindowMananger.
 */
using UnityEngine;

public class WindowDefine
{
    /// <summary>
    /// Every key with the Lua_ prefix is left out of initWindows, and every key without it is
    /// registered there with the class of the same name.
    /// </summary>
    public const string StartWindow = "Lua_StartWindow";
    public const string ServerSelectWindow = "Lua_ServerSelectWindow";
    public const string ActivityIndicatorWindow = "Lua_ActivityIndicatorWindow";
    public const string LoginBgWindow = "LoginBgWindow";
    public const string CreateRoleWindow = "Lua_CreateRoleWindow";
    public const string SelectRoleWindow = "Lua_SelectRoleWindow";
    public const string DebugWindow = "DebugWindow";
    public const string LoadingScreenWindow = "LoadingScreenWindow";

    public const string OperateAlertWindow = "OperateAlertWindow";
    public const string TipsWindow = "TipsWindow";
    public const string BulletinBoardWindow = "BulletinBoardWindow";

    public const string FightChangeWindow = "FightChangeWindow";
    public const string LaBaWindow = "LaBaWindow";

    public const string ReconnectWindow = "Lua_ReconnectWindow";
    public const string ReconnectingWindow = "Lua_ReconnectingWindow";

    public const string LiuHaiMaskWindow = "LiuHaiMaskWindow";
    public const string LoadTipsWindow = "LoadTipsWindow";

    /// <summary>
    /// Each addWindow call ties a key string to the type used for that window. Each of the ten keys
    /// is registered once, so every window class here has exactly one key.
    /// </summary>
    public static void initWindows()
    {
        WindowMananger.getInstance().addWindow(WindowDefine.LoginBgWindow, typeof(LoginBgWindow));
        WindowMananger.getInstance().addWindow(WindowDefine.LiuHaiMaskWindow, typeof(LiuHaiMaskWindow));

        WindowMananger.getInstance().addWindow(WindowDefine.DebugWindow, typeof(DebugWindow));
        WindowMananger.getInstance().addWindow(WindowDefine.LoadingScreenWindow, typeof(LoadingScreenWindow));

        WindowMananger.getInstance().addWindow(WindowDefine.OperateAlertWindow, typeof(OperateAlertWindow));

        WindowMananger.getInstance().addWindow(WindowDefine.TipsWindow, typeof(TipsWindow));
        WindowMananger.getInstance().addWindow(WindowDefine.BulletinBoardWindow, typeof(BulletinBoardWindow));
        WindowMananger.getInstance().addWindow(WindowDefine.FightChangeWindow, typeof(FightChangeWindow));
        WindowMananger.getInstance().addWindow(WindowDefine.LaBaWindow, typeof(LaBaWindow));
        WindowMananger.getInstance().addWindow(WindowDefine.LoadTipsWindow, typeof(LoadTipsWindow));
    }
}
