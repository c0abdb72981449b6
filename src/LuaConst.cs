using UnityEngine;

// lua相关的常量配置
public static class LuaConst {
    public static string luaDir = Application.dataPath + "/Lua"; // lua逻辑代码目录
    public static string toluaDir = Application.dataPath + "/ToLua/Lua";   // tolua逻辑代码目录

#if UNITY_ANDROID
    public static string osDir = "Android";
#elif UNITY_IPHONE
    public static string osDir = "iOS";
#elif UNITY_WP8
    public static string osDir = "WP8";
#else
    public static string osDir = "Android";
#endif

    public static string luaResDir = string.Format("{0}/{1}/Lua", Application.persistentDataPath, osDir);
    
    public static string zbsDir = luaResDir + "/mobdebug/";   //ZeroBraneStudio目录
    public static bool openLuaSocket = true;          // 是否打开lua socket
    public static bool openLuaDebugger = false;       // 是否采用lua调试模式
}
