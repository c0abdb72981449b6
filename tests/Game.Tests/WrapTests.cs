/*
 * These tests run Lua through the game's wrapped C# classes and check that calls and values cross
 * in both directions: the message bus, a load query, containers, UI creation, network message
 * handlers and tweens. Every fact hands a static body to GameCopy.Run, and every body gets its
 * interpreter from GameCopy.Lua(). Results are read back from Lua globals with DoString<T>. The
 * socket and tween tests poll in bounded loops, pumping the code that does the work on each pass.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LuaInterface;
using UnityEngine;
using Xunit;

public class WrapTests
{
    [Fact]
    public void LuaRaisesAndHearsTheEventsOfTheBus() => GameCopy.Run(EventBus);

    static void EventBus()
    {
        object got = null;
        MsgUtil.addEventListener("WRAP_TEST_FROM_LUA", o => got = o);
        LuaState lua = GameCopy.Lua();
        // K keeps the handle returned by addEventListener so that the later removeEventListener
        // call can name this listener. The C# lambda must have run before DoString returns,
        // because the next line checks got right away.
        lua.DoString("K = MsgUtil.addEventListener('WRAP_TEST_TO_LUA', function(o) HEARD = o end) MsgUtil.callFunc('WRAP_TEST_FROM_LUA', 'hi')");
        Assert.Equal("hi", got);
        MsgUtil.callFunc("WRAP_TEST_TO_LUA", 5);
        // A number that has passed through Lua may come back as another numeric type, so both
        // sides are compared as doubles.
        Assert.Equal(5.0, Convert.ToDouble(lua.DoString<object>("return HEARD")));
        // HEARD is reset together with the removal, so a nil on the last read shows that the value
        // 6 never reached the removed function.
        lua.DoString("MsgUtil.removeEventListener('WRAP_TEST_TO_LUA', K) HEARD = nil");
        MsgUtil.callFunc("WRAP_TEST_TO_LUA", 6);
        Assert.Null(lua.DoString<object>("return HEARD"));
    }

    [Fact]
    public void OneLuaFunctionIsOneListener() => GameCopy.Run(OneListener);

    static void OneListener()
    {
        LuaState lua = GameCopy.Lua();
        // F is added twice. If N ends at 1 after one call, one removal and a second call, the
        // second add made no second listener and the single remove cleared it.
        lua.DoString("N = 0 function F() N = N + 1 end MsgUtil.addEventListener('WRAP_TEST_ONE', F) MsgUtil.addEventListener('WRAP_TEST_ONE', F)");
        MsgUtil.callFunc("WRAP_TEST_ONE");
        lua.DoString("MsgUtil.removeEventListener('WRAP_TEST_ONE', F)");
        MsgUtil.callFunc("WRAP_TEST_ONE");
        Assert.Equal(1, lua.DoString<int>("return N"));
    }

    [Fact]
    public void LuaAsksWhetherALoadIsPendingWithItsFunction() => GameCopy.Run(LoadPending);

    static void LoadPending()
    {
        LuaState lua = GameCopy.Lua();
        // Nothing was requested for this address, so the query returns false. The check also shows
        // that the overload taking a Lua function resolves.
        Assert.False(lua.DoString<bool>("return LoadManager.getInstance():isLoading('http://127.0.0.1:1/none.ab', function(req, o) end)"));
    }

    [Fact]
    public void LuaReadsAndBuildsTheContainersOfTheWraps() => GameCopy.Run(Containers);

    static void Containers()
    {
        LuaState lua = GameCopy.Lua();
        // The entry is set from C# so Lua can read it back through the dictionary's indexer.
        WindowMananger.getInstance().moduleDic["Lua_TestWindow"] = "test";
        string png = System.IO.Path.Combine(GameCopy.NewDir(), "a.png");
        System.IO.File.WriteAllBytes(png, GameCopy.Png(70, 70));
        // The expected length comes from the same C# call, not from a fixed count.
        int cut = ImageManager.getInstance().cutImage(png, 35, 35, 5, 5, 20, 10).Length;
        string got = lua.DoString<string>(@"
            local items = System.Collections.Generic.List.New(typeof('System.Int32'))
            items:Add(6) items:Add(30)
            local php = PlayerData.getInstance().phpData
            php.recharge_items = items
            local sdk = LanUtil.decodeSdkString('{""uid"":""u7""}')
            local modules = WindowMananger.getInstance().moduleDic
            return php:getRechargeItemsStr() .. '|' .. php.recharge_items.Count .. ' ' .. php.recharge_items[1] .. '|' .. sdk.uid .. ' ' .. sdk.Count
                .. '|' .. modules['Lua_TestWindow'] .. ' ' .. tostring(modules.nosuch)
                .. '|' .. ImageManager.getInstance():cutImage('" + png + @"', 35, 35, 5, 5, 20, 10).Length .. ' ' .. ImageManager.getInstance():cutImage('" + png + @"', 35, 35, 5, 5, 20, 10)[1]");
        // Trace: 6 and 30 join to "6_30". Count is 2, and index 1 gives 30, so Lua indexes the
        // List from zero. The decoded SDK data has uid u7 and one entry. A missing key yields nil.
        // Last come the cut length and the value at index 1.
        Assert.Equal("6_30|2 30|u7 1|test nil|" + cut + " 80", got);
    }

    [Fact]
    public void LuaCreatesAndSetsTextFieldAndProgressBarThroughUICreate() => GameCopy.Run(LabelAndBar);

    static void LabelAndBar()
    {
        // Labels need the default font; an empty atlas name loads nothing.
        MyUISettings.instance.setFontStyle(MyUISettings.defaultFontName, new GameObject("font").AddComponent<UIFont>());
        var parent = new GameObject("WrapTestsUI");
        LuaState lua = GameCopy.Lua();
        lua.DoString(@"function make(p)
            local t = UICreate.createLabel(p, 'hello', 10, 20, 200, 40, 24)
            t.text = t.text .. ' world'
            t.fontSize = 30
            t.overflowMethod = 2
            t.maxLineCount = 3
            t.clickScale = true
            t:setDepth(7)
            local b = UICreate.createProgressBar(p, '', 'bar_bg', '', 'bar', 0, 0, 200, 20)
            b:setMaxValue(50)
            b:setText('{1}/50')
            b:setValue(25)
            b.txt.fontSize = 18
            T1, B1 = t, b
        end");
        LuaFunction make = lua.GetFunction("make");
        // The Lua function gets the parent GameObject. Dispose releases the function reference
        // once the call is done.
        make.Call(parent);
        make.Dispose();
        var t = lua.DoString<TextField>("return T1");
        var b = lua.DoString<ProgressBar>("return B1");
        // Members of the bases come through the class chain; NoToLua members stay out of Lua.
        Assert.Equal(200, lua.DoString<int>("return B1.width"));
        Assert.Equal(7, lua.DoString<int>("return T1.depth"));
        Assert.True(lua.DoString<bool>("return T1.updateParent == nil and B1.addSlidingFun ~= nil and T1.addClickFuntion ~= nil"));
        var label = (UILabel)t.widget;
        Assert.Equal("hello world", t.text);
        Assert.Equal("hello world", label.text);
        Assert.Equal(30, label.fontSize);
        // The 2 set from Lua converts to this enum member.
        Assert.Equal(UILabel.Overflow.ResizeHeight, label.overflowMethod);
        Assert.Equal(3, label.maxLineCount);
        Assert.True(t.clickScale);
        Assert.Equal(7, t.depth);
        Assert.Same(parent.transform, t.mainContent.transform.parent);
        // After setMaxValue(50) and setValue(25), the {1} in the text is replaced by the current
        // value.
        Assert.Equal("25/50", b.txt.text);
        Assert.Equal(18, ((UILabel)b.txt.widget).fontSize);
    }

    [Fact]
    public void LuaHandlerAddedWithAddLuaMsgGetsTheReceivedPacket() => GameCopy.Run(AddLuaMsg);

    static void AddLuaMsg()
    {
        const int msgId = 97000001;
        // Port 0 lets the system pick a free port, which connect reads back from LocalEndpoint.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Its own Connection (not in ConnectionManager's list).
        var con = new Connection("", 0, Connection.KUAFU_SOCKET);
        LuaState lua = GameCopy.Lua();
        // onMsg is added twice by function. byName is added by its method name with a false flag.
        lua.DoString(@"H = { got = {} }
            function H:onMsg(mp) table.insert(self.got, 'f' .. mp.id .. ':' .. mp.data) end
            function H:byName(mp) table.insert(self.got, 'n' .. mp.errno) end
            LuaUtil.addLuaMsg(" + msgId + @", H, H.onMsg)
            LuaUtil.addLuaMsg(" + msgId + @", H, H.onMsg)
            LuaUtil.addLuaMsg(" + msgId + @", H, 'byName', false)");
        con.connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, false);
        using TcpClient server = listener.AcceptTcpClient();
        // Only one connection is needed. Stopping the listener leaves the accepted client open.
        listener.Stop();
        // The two payload bytes come back as mp.data in the assertion below.
        byte[] frame = GameCopy.Frame(msgId, new byte[] { 104, 105 });
        server.GetStream().Write(frame, 0, frame.Length);
        // The loop tries at most 300 times with 10 ms sleeps, so it gives up after roughly three
        // seconds. Each pass runs onBagTimer to handle received data, and the loop stops once both
        // handlers have written an entry.
        for (int i = 0; i < 300 && lua.DoString<int>("return #H.got") < 2; i++)
        {
            con.onBagTimer();
            Thread.Sleep(10);
        }
        // The same function added twice is called once; the by-name handler is found on the table.
        Assert.Equal("f" + msgId + ":hi|n0", lua.DoString<string>("return table.concat(H.got, '|')"));
        // Closing this connection ends the socket opened by connect.
        con.close();
    }

    [Fact]
    public void LuaStartsATweenThatCompletesAndCallsBack() => GameCopy.Run(Tween);

    static void Tween()
    {
        var go = new GameObject("WrapTestsTween");
        var hidden = new GameObject("WrapTestsTweenShown");
        hidden.SetActive(false);
        LuaState lua = GameCopy.Lua();
        lua.DoString(@"T = { done = -1 }
            function T:onDone(p) self.done = p end
            function start(go, hidden)
                TweenUtil.getInstance():addTweenTargetPos(go, 0.1, 0, 5, 6, 7, T, T.onDone, 0, false, 3)
                TweenUtil.getInstance():addTweenTargetPos(hidden, 0, 0.05, 1, 2, 3, 0, true)
            end");
        LuaFunction start = lua.GetFunction("start");
        start.Call(go, hidden);
        start.Dispose();
        // Each pass runs one engine frame and then lets TweenUtil step its tweens, for at most 100
        // passes, until the callback has replaced the -1.
        for (int i = 0; i < 100 && lua.DoString<double>("return T.done") < 0; i++)
        {
            Engine.RunFrame();
            TweenUtil.getInstance().onEnterFrame();
        }
        // The final argument 3 given to addTweenTargetPos reaches T:onDone as p.
        Assert.Equal(3, lua.DoString<double>("return T.done"));
        // The first tween ends exactly at the target coordinates 5, 6 and 7.
        Assert.Equal(new Vector3(5, 6, 7), go.transform.localPosition);
        Assert.True(hidden.activeInHierarchy);   // shown after its delay, though its time of zero ends it at once
    }
}
