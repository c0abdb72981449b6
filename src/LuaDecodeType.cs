/// <summary>
/// Values of GlobalVar.luaDecodeType: NO_ZIP reads the Lua scripts from the folder ServerConfig.luaPath,
/// ZIP loads each module as a zipped ".data" pack (SceneData.isLuaUnPack).
/// </summary>
public class LuaDecodeType
{
    public const int NO_ZIP = 1;
    public const int ZIP = 2;
}
