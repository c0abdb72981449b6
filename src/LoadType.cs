/// <summary>
/// File types for ConfigManager's loads: a C# config, or a config packed as Lua.
/// </summary>
public class LoadType
{
    public const int CONFIG = GlobalVar.FILE_CONFIG;
    public const int LUA = GlobalVar.FILE_LUAPACK;
}
