/*
 * Owns one Connection per socket type and decides what happens when a socket drops: automatic
 * reconnect with timed retries, or a tips window that leads back to login. Connections are created
 * lazily on request and dropped on close, so any type can be asked for at any time. Reconnect
 * state lives in private timing fields plus GlobalVar.reconnect, connectCount, notReconnect and
 * offlineTips. startReconnect, onReconnecting, stopReconnect, errorAlert and clearConnection all
 * read or reset that state. It also offers DNS helpers that resolve a host name for IPv6-capable
 * networks.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using Proto;
using UnityEngine;

public class ConnectionManager
{
    private static ConnectionManager _instance;
    private List<Connection> list = new List<Connection>();

    private float startConnectTime;
    private float canConnectTime;
    private int connectTime;
    private String tempMsg;

    /// <summary>
    /// Lazy singleton; because the constructor subscribes to START_RECONNECT, each extra instance
    /// would register another listener.
    /// </summary>
    public static ConnectionManager getInstace()
    {
        if (_instance == null)
        {
            _instance = new ConnectionManager();
        }
        return _instance;
    }

    public ConnectionManager()
    {
        MsgUtil.addEventListener("START_RECONNECT", startReconnect);
    }

    /// <summary>
    /// Linear search by socket_type where the first match wins; getConnection never adds a second
    /// entry for a type.
    /// </summary>
    private Connection getConnectionInList(int id = 1)
    {
        for (var i = 0; i < list.Count; i++)
        {
            if (list[i].socket_type == id)
            {
                return list[i];
            }
        }
        return null;
    }

    public Connection getConnection(int id = 1)
    {
        Connection connect = getConnectionInList(id);
        if (connect == null)
        {
            // A new connection starts with no server and port 0 until connect is called on it.
            connect = new Connection("", 0, id);
            list.Add(connect);
        }
        return connect;
    }

    public void closeConnenction(int id = 1)
    {
        Connection connect = getConnectionInList(id);

        if (connect != null)
        {
            if (connect != null)
            {
                connect.close();
            }
            // Removing the entry means the next getConnection for this type creates a fresh
            // Connection.
            list.Remove(connect);
        }
    }

    public bool isConnection(int id = 1)
    {
        Connection connect = getConnectionInList(id);
        return connect != null && connect.isConnect();
    }

    public void connectionSocket(int id, string server, int port, bool bShowTips, bool isReConnect)
    {
        // A forced reconnect discards the old connection even if it already targets the same
        // server.
        if (isReConnect)
        {
            closeConnenction(id);
        }

        var connect = getConnection(id);

        if (connect.isConnect() && connect.server == server && port == connect.port)
        {
            return;
        }

        connect.connect(server, port, bShowTips);
    }

    /// <summary>
    /// Forwards the timer tick only to connected sockets.
    /// </summary>
    public void onBagTimer()
    {
        for (var i = 0; i < list.Count; i++)
        {
            if (list[i].isConnect())
            {
                list[i].onBagTimer();
            }
        }
    }

    public void errorAlert(string msg = null, bool needReconnect = false)
    {
        // While a reconnect is running, further drop reports that ask for a reconnect are ignored,
        // so the retry loop is not restarted.
        if (GlobalVar.reconnect == 1)
        {
            if (needReconnect)
            {
                return;
            }
        }



        if (GlobalVar.notReconnect == 0)
        {
            // Automatic reconnect needs all of these: reconnect not disabled by clearConnection, a
            // positive configured retry count, and no offline tips shown yet. The message is kept
            // in tempMsg and connectCount restarts at zero.
            if (needReconnect && CommonConfig.getConnectTime() > 0 && GlobalVar.offlineTips != 1)
            {
                tempMsg = msg;
                GlobalVar.connectCount = 0;
                // 开始重连

                startReconnect(null);
                return;
            }
        }


        // Reaching here means no reconnect. The tips window offers relogin on both buttons,
        // offlineTips is set so later drops skip the reconnect path, and player data and sockets
        // are cleared.
        MsgUtil.callFunc("Socket_Dis");
        //停止重连
        stopReconnect();

        //弹出登录框
        if (!WindowMananger.getInstance().isWindowShowing("TipsWindow"))
        {
            TipsData data = new TipsData();
            data.des = msg;
            data.type = 2;


            if (CommonUtil.lanType == 1)
            {
                data.notHide = 1;
            }

            data.subName = LanUtil.getValue(10008);

            data.onSubClick = doReLogin;
            data.onCancelClick = doReLogin;
            MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("TipsWindow", 1, data));
        }

        //不重连,清空数据
        GlobalVar.offlineTips = 1;
        ContainerUtil.clearAll();
        PlayerData.getInstance().dispose();
        TweenUtil.getInstance().dispose();

        closeAllSocket();
    }

    /// <summary>
    /// Relogs in directly when lanType is not 1 or on the Windows player or editor; otherwise it
    /// goes through the reconnect logout path. onReconnecting applies the same rule when retries
    /// run out.
    /// </summary>
    private void doReLogin(object obj)
    {
        //离线从新登陆
        if(CommonUtil.lanType != 1 || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            LuaUtil.relogin();
        }
        else
        {
            LuaUtil.reconnectLoginOut();
        }
    }

    public void reLogin(object obj)
    {
        clearConnection();
        AudioManager.play("denglubgm");
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("LoginBgWindow"));
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("Lua_StartWindow"));
    }

    public void clearConnection()
    {
        GlobalVar.offlineTips = 0;
        // notReconnect = 1 disables the automatic reconnect branch of errorAlert until something
        // sets it back, and offlineTips = 0 lets the tips window appear again.
        GlobalVar.notReconnect = 1;

        ContainerUtil.clearAll();
        PlayerData.getInstance().dispose();

        MsgUtil.callFunc("RESET_ISRETURNLOGIN");

        TweenUtil.getInstance().dispose();
        AudioManager.removeAllSound(false);
        WindowMananger.getInstance().removeAllWindow();

        stopReconnect();

        if (GlobalVar.gameWorld != null)
        {
            GlobalVar.gameWorld.dispose();
        }

        // The Lua function clearLua is called without a null check, so it must exist.
        LuaFunction fun = LuaManager.getInstance().getFuntion("clearLua");

        fun.Call();

        fun.Dispose();

        CommonUtil.clearMemory();
    }

    //开始重连
    private void startReconnect(object obj = null)
    {
        // Stops auto play, player movement and scene objects before tearing down sockets, then
        // marks the reconnect as running in GlobalVar.reconnect.
        HookControl.getInstance().stop(false);
        HookControl.getInstance().resetControlTime(0);
        MsgUtil.callFunc("PLAYER_STOP_WALK");
        ThingUtil.instance.removeAll(0);

        GlobalVar.reconnect = 1;
        closeAllSocket();

        // Removing any earlier callback first keeps only one onReconnecting loop running; the
        // first attempt is allowed 2 seconds after start.
        FrameTimerManager.getInstance().removeCallback(onReconnecting);
        startConnectTime = Time.time;
        connectTime = 0;
        canConnectTime = Time.time + 2;
        FrameTimerManager.getInstance().add("delayConnect", 0.5f, onReconnecting, -1, null, 10);

        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("Lua_ReconnectingWindow"));
    }

    //停止重连
    public void stopReconnect()
    {
        WindowMananger.getInstance().hideWindow("TipsWindow");
        GlobalVar.reconnect = 0;
        FrameTimerManager.getInstance().removeCallback(onReconnecting);
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("Lua_ReconnectWindow", 2));
        MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("Lua_ReconnectingWindow", 2));
    }

    //正在重连
    private void onReconnecting(float deltaTime = 0)
    {
        // At most 6 attempts, each 3 seconds after the previous one: starting at time t they fire
        // near t+2, t+5, t+8, t+11, t+14 and t+17, depending on tick timing. Each attempt closes
        // every socket and connects only the default type 1 socket to the single server.
        if (Time.time >= canConnectTime && connectTime < 6)
        {
            connectTime++;
            canConnectTime = Time.time + 3;
            closeAllSocket();
            getConnection().connect(ServerConfig.single_server, ServerConfig.single_port, true);
        }
        // Once the configured interval has passed since start, this round counts as failed.
        // startReconnect does not reset connectCount, so rounds add up: with a configured count of
        // 3, rounds one and two show the reconnect window and round three relogs in.
        if (Time.time > startConnectTime + CommonConfig.getConnectInterval())
        {
            GlobalVar.connectCount++;
            if (GlobalVar.connectCount >= CommonConfig.getConnectTime())
            {
                stopReconnect();

                
                if (CommonUtil.lanType != 1 || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
                {
                    LuaUtil.relogin();
                }
                else
                {
                    LuaUtil.reconnectLoginOut();
                }
                
            }
            else
            {
                stopReconnect();

                //弹出重连失败
                MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("Lua_ReconnectWindow"));
            }
        }
    }

    //sdk退出
    private float sttt;
    public void sdkLoginOut()
    {
        // Records real time so _doSdkLoginOut waits at least 0.3 seconds of unscaled time, then
        // logs out once and removes itself.
        sttt = Time.realtimeSinceStartup;
        FrameTimerManager.getInstance().add("sdkLoginOut", 0.6f, _doSdkLoginOut, -1, null, 10);
    }

    private void _doSdkLoginOut(float dt)
    {
        if (Time.realtimeSinceStartup - sttt < 0.3f)
            return;

        FrameTimerManager.getInstance().removeCallback(_doSdkLoginOut);

        loginOut();
    }

    /*
     * 登出
     */

    public void loginOut()
    {
        //关闭所有socket连接
        closeAllSocket();
        //重新登陆
        reLogin(null);
    }

    /// <summary>
    /// Closes types 2, 3, 4 and 1 in that order, then resets the cross-server, chat check, hooking
    /// and acting flags.
    /// </summary>
    public void closeAllSocket()
    {
        closeConnenction(2);
        closeConnenction(3);
        closeConnenction(4);
        closeConnenction(1);
        PlayerData.getInstance().isKuaFuOpen = false;
        MsgUtil.callFunc("ADD_CHECK_CHAT_SOCKET", 0);
        GlobalVar.hooking = false;
        GlobalVar.isActing = false;
    }

    /*
     * 根据 域名 解析出 IP地址
     * 主要用于兼容 IPv6 的网络环境
     */
    public string decodeServerAddresses(string addr)
    {
        // Returns the first resolved address as text, or null for empty input, a SocketException
        // or no result; only SocketException is caught.
        if (string.IsNullOrEmpty(addr))
            return null;

        System.Net.IPAddress[] tAddresses;
        try
        {
            tAddresses = System.Net.Dns.GetHostAddresses(addr);
        }
        catch (System.Net.Sockets.SocketException)
        {
            tAddresses = null;
        }

        if (tAddresses == null || tAddresses.Length == 0)
            return null;

        return tAddresses[0].ToString();
    }

    /*
     * 输入 IP 的字符串,
     * 判断当前是否是 合法的 IPv4地址,
     * 如果是 返回 1
     * 如果是 IPv6地址 返回 0
     * 其余返回 -1
     */
    public int isIPv4(string addr)
    {
        if (string.IsNullOrEmpty(addr))
            return -1;

        System.Net.IPAddress[] tAddresses;
        try
        {
            tAddresses = System.Net.Dns.GetHostAddresses(addr);
        }
        catch (System.Net.Sockets.SocketException)
        {
            tAddresses = null;
        }

        if (tAddresses == null || tAddresses.Length == 0)
            return -1;

        // Any first address that is not IPv6 counts as IPv4 and yields 1.
        if (tAddresses[0].AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
            return 0;
        else
            return 1;

    }
}
