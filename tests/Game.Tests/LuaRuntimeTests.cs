using System;
using LuaInterface;
using Xunit;

public class LuaRuntimeTests
{
    /// <summary>The steps of LuaManager.buildLua before binding, then two project wraps registered globally.</summary>
    static LuaState Build()
    {
        LuaState lua = GameCopy.Lua(bind: false);
        lua.BeginModule(null);
        TimeTransformWrap.Register(lua);
        MsgPacketWrap.Register(lua);
        lua.EndModule();
        return lua;
    }

    [Fact]
    public void LuaCallsProjectClassThroughItsWrap() => GameCopy.Run(CallsThroughWrap);

    static void CallsThroughWrap()
    {
        using (var lua = Build())
        {
            // Overloads picked by argument type: (int, int, string) and (string, int, string).
            Assert.Equal("005", lua.DoString<string>("return TimeTransform.getInstance():secondFill(5, 3, '0')"));
            Assert.Equal("xx7", lua.DoString<string>("return TimeTransform.getInstance():secondFill('7', 3, 'x')"));
            // The same C# object crosses as the same userdata.
            Assert.True(lua.DoString<bool>("return TimeTransform.getInstance() == TimeTransform.getInstance()"));
            // Fields through RegVar; a [LuaByteBuffer] byte[] is a Lua string both ways.
            MsgPacket p = lua.DoString<MsgPacket>("local p = MsgPacket.New() p.id = 12 p.data = 'a\0b' return p");
            Assert.Equal(12, p.id);
            Assert.Equal(new byte[] { 97, 0, 98 }, p.data);
            Assert.Equal(3, lua.DoString<int>("local p = MsgPacket.New() p.data = 'xyz' return #p.data"));
        }
    }

    [Fact]
    public void CSharpExceptionInWrapIsCatchableLuaError() => GameCopy.Run(CSharpException);

    static void CSharpException()
    {
        using (var lua = Build())
        {
            // Reading data while it is null throws NullReferenceException in the getter; the wrap hands it to toluaL_exception.
            string r = lua.DoString<string>("local p = MsgPacket.New() local ok, e = pcall(function() return p.data end) return tostring(ok) .. '|' .. e");
            Assert.StartsWith("false|", r);
            Assert.Contains(new NullReferenceException().Message, r);
            // luaL_throw from a wrap, and an unknown field.
            Assert.Contains("invalid arguments to ctor method: MsgPacket.New", lua.DoString<string>("local ok, e = pcall(MsgPacket.New, 1) return e"));
            Assert.Contains("nosuch", lua.DoString<string>("local ok, e = pcall(function() MsgPacket.New().nosuch = 1 end) return e"));
            // The state stays usable after the errors.
            Assert.Equal("09", lua.DoString<string>("return TimeTransform.getInstance():secondFill(9, 2, '0')"));
        }
    }
}
