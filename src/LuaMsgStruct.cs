/*
 * Plain data holder for a message id with a Lua function, its name, a table and a flag.
 */
using LuaInterface;

public class LuaMsgStruct
{
    public int msgid;
    public LuaFunction luaFun;
    public string funName;
    public LuaTable ltable;
    public bool disCs;
}
