using LuaInterface;

/// <summary>
/// Registers, for each delegate type that the wraps take from Lua, how a Lua function (and the table
/// bound to it as self, if any) becomes a delegate of that type.
/// </summary>
public static class DelegateFactory
{
    public static void Init()
    {
        DelegateTraits<ConfigLoadedCallBack>.Init((func, self, flag) => name => { if (flag) func.Call(self, name); else func.Call(name); });
        DelegateTraits<DownCompleteDelegate>.Init((func, self, flag) => (param, paramObj) => { if (flag) func.Call(self, param, paramObj); else func.Call(param, paramObj); });
        DelegateTraits<ModelPlayer.LoadCallback>.Init((func, self, flag) => () => { if (flag) func.Call(self); else func.Call(); });
        DelegateTraits<MsgUtil.funcDelegate>.Init((func, self, flag) => o => { if (flag) func.Call(self, o); else func.Call(o); });
        DelegateTraits<VoidCallback>.Init((func, self, flag) => () => { if (flag) func.Call(self); else func.Call(); });
        DelegateTraits<UIInput.OnValidate>.Init((func, self, flag) => (text, charIndex, addedChar) =>
            flag ? (char)func.Invoke<LuaTable, string, int, int, double>(self, text, charIndex, addedChar)
                 : (char)func.Invoke<string, int, int, double>(text, charIndex, addedChar));
    }
}
