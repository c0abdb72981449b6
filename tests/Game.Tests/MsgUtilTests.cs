/*
 * Tests for MsgUtil's named-event hub. Listeners added under an event name receive whatever
 * argument callFunc passes, until they are removed by delegate or by the key that addEventListener
 * returned. The tests pin down how dispatch behaves when listeners are removed, added or throw
 * during a call, and how WindowMananger reacts to WIN_SHOW_HIDE messages. Each body is run through
 * GameCopy.Run.
 */
using System.Collections.Generic;
using Xunit;

public class MsgUtilTests
{
    [Fact]
    public void ListenerIsCalledUntilRemovedByDelegate() => GameCopy.Run(RemovedByDelegate);

    static void RemovedByDelegate()
    {
        // got records every argument delivered, so at the end it shows both how many calls arrived
        // and what each carried.
        var got = new List<object>();
        MsgUtil.funcDelegate f = o => got.Add(o);
        int key = MsgUtil.addEventListener("T_DELEGATE", f);
        Assert.True(key > 0);
        // Registering the same delegate again returns the same key rather than adding a second
        // entry; otherwise the call with 7 would be recorded twice.
        Assert.Equal(key, MsgUtil.addEventListener("T_DELEGATE", f));
        MsgUtil.callFunc("T_DELEGATE", 7);
        MsgUtil.removeEventListener("T_DELEGATE", f);
        // After removal by delegate, the 8 must not arrive, so got stays { 7 }.
        MsgUtil.callFunc("T_DELEGATE", 8);
        Assert.Equal(new object[] { 7 }, got);
    }

    [Fact]
    public void RemoveByKeyRemovesOnlyThatListener() => GameCopy.Run(RemovedByKey);

    static void RemovedByKey()
    {
        var got = new List<string>();
        // Each lambda gets its own key, so removing a by key must leave b registered under the
        // same name.
        int a = MsgUtil.addEventListener("T_KEY", o => got.Add("a"));
        MsgUtil.addEventListener("T_KEY", o => got.Add("b"));
        // A removal under a name the key was not added to is made first; the final check only
        // shows that a is gone once it is also removed under T_KEY.
        MsgUtil.removeEventListener("OTHER_NAME", a);
        MsgUtil.removeEventListener("T_KEY", a);
        MsgUtil.callFunc("T_KEY");
        Assert.Equal(new[] { "b" }, got);
    }

    [Fact]
    public void ListenerRemovedDuringItsEventIsNotCalled() => GameCopy.Run(RemovedDuringEvent);

    static void RemovedDuringEvent()
    {
        var got = new List<string>();
        // second is still 0 when the first listener is registered, but the closure reads it at
        // call time, when it already holds the second listener's key.
        int second = 0;
        MsgUtil.addEventListener("T_DURING", o =>
        {
            got.Add("first");
            // Removing a listener that has not yet run in the current dispatch stops it from
            // running in that dispatch.
            MsgUtil.removeEventListener("T_DURING", second);
            // A listener added while an event is being dispatched is not called until the next
            // dispatch, which is why the first assertion expects only "first".
            MsgUtil.addEventListener("T_DURING", p => got.Add("added"));
        });
        second = MsgUtil.addEventListener("T_DURING", o => got.Add("second"));
        MsgUtil.callFunc("T_DURING");
        Assert.Equal(new[] { "first" }, got);
        got.Clear();
        // The second dispatch runs the first listener, which adds one more listener that again
        // waits, and then the one added last time; "second" is gone, giving first, added.
        MsgUtil.callFunc("T_DURING");
        Assert.Equal(new[] { "first", "added" }, got);
    }

    [Fact]
    public void ThrowingListenerDoesNotStopTheOthers() => GameCopy.Run(ThrowingListener);

    static void ThrowingListener()
    {
        var got = new List<string>();
        // The exception must not escape callFunc, and the listener registered after the throwing
        // one still runs.
        MsgUtil.addEventListener("T_THROW", o => throw new System.InvalidOperationException());
        MsgUtil.addEventListener("T_THROW", o => got.Add("ok"));
        MsgUtil.callFunc("T_THROW");
        Assert.Equal(new[] { "ok" }, got);
    }

    [Fact]
    public void WindowManangerOpensAndHidesOnWinShowHide() => GameCopy.Run(WinShowHide);

    static void WinShowHide()
    {
        // The boot scene is built and the window manager initialised before the first
        // WIN_SHOW_HIDE message is sent.
        BuildSceneUtil.buildScene();
        WindowMananger wm = WindowMananger.getInstance();
        wm.init(); // as GameEnter.Start does
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadTipsWindow", WinParam.ACTION_OPEN, new TipsData()));
        Assert.True(wm.isWindowShowing("LoadTipsWindow"));
        // ACTION_AUTO on a window that is showing hides it.
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadTipsWindow", WinParam.ACTION_AUTO));
        Assert.False(wm.isWindowShowing("LoadTipsWindow"));
        // With no action given, the hidden window is shown again.
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadTipsWindow"));
        Assert.True(wm.isWindowShowing("LoadTipsWindow"));
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoadTipsWindow", WinParam.ACTION_CLOSE));
        Assert.False(wm.isWindowShowing("LoadTipsWindow"));
    }
}
