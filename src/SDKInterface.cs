/*
 * Keeps a single persistent GameObject that bridges the game and the Android activity. Outgoing
 * calls go through CallSDKInterface to the activity's AddMethob method. Incoming text arrives
 * through OnMessage and is forwarded to Lua as SDK_MESSAGE_UPDATE, or is held until Lua is bound
 * and operateWaitSdkMessages replays it. Update and FixedUpdate together handle the Escape and
 * Menu keys.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

public class SDKInterface: MonoBehaviour
{
    /// <summary>
    /// Cooldown counter for back presses; it stays nonzero while presses are being ignored after
    /// one was handled.
    /// </summary>
    private int count = 0;

    private bool backPressed = false;

    private List<string> _waitSdkMessagesList;
    public static SDKInterface Instance
    {
        get { return instance; }
    }

    private static SDKInterface instance;

    private static String sdkConfig;

    public static string SdkConfig
    {
        set { sdkConfig = value; }
        get { return sdkConfig; }
    }

    public static void Create()
    {
        // Repeat calls do nothing. The first call creates the object, keeps it across scene loads
        // and sends Init.
        if (instance == null)
        {
            var go = new GameObject("SDKInterface");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<SDKInterface>();


            CallSDKInterface("Init", "");
        }
    }


    [NoToLua]
    public void OnMessage(string msg)
    {
        LogManager.Log("OnMessage:", msg);

        Debug.Log("isBind,"+LuaManager.getInstance().isBind);
        if (String.IsNullOrEmpty(msg))
        {
            return;
        }

        // Until Lua is bound, messages are queued in arrival order.
        if (!LuaManager.getInstance().isBind)
        {
            if (_waitSdkMessagesList == null)
                _waitSdkMessagesList = new List<string>();
            _waitSdkMessagesList.Add(msg);
            return;
        }

        MsgUtil.callFunc("SDK_MESSAGE_UPDATE", msg);
    }

    [NoToLua]
    public void operateWaitSdkMessages()
    {
        Debug.Log("_waitSdkMessagesList,"+_waitSdkMessagesList);

        if (_waitSdkMessagesList != null)
        {
            Debug.Log("_waitSdkMessagesListNum,"+_waitSdkMessagesList.Count);
            // Replays the queued messages in order, then drops the list. A later OnMessage creates
            // a new list if Lua is still unbound.
            for (int i = 0, len = _waitSdkMessagesList.Count; i < len; i++)
            {
                MsgUtil.callFunc("SDK_MESSAGE_UPDATE", _waitSdkMessagesList[i]);
            }

            _waitSdkMessagesList.Clear();
            _waitSdkMessagesList = null;
        }
    }


    public static void CallSDKInterface(string methobName, string paramJsonStr="")
    {
        try
        {
            LogManager.Log("CallSDKInterface:", methobName, paramJsonStr);
            // A null parameter is sent as an empty string.
            paramJsonStr = paramJsonStr == null ? "" : paramJsonStr;
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("AddMethob", methobName, paramJsonStr);
                }
            }
        }
        catch
        {
            return;
        }
    }

    void Update()
    {
        // Update only records the key press; FixedUpdate consumes it.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
            backPressed = true;
    }

    void FixedUpdate()
    {
        // The flag is cleared on every fixed step, so presses made during the cooldown are
        // dropped.
        bool pressed = backPressed;
        backPressed = false;

        // After a press is handled, count is 1 and the next 10 fixed steps return early: count
        // rises to 2 through 11 and resets to 0 when it passes 10.
        if (count > 0)
        {
            if (++count > 10)
                count = 0;

            return;
        }

        if (pressed)
        {
            count++;
            // The topmost window is closed first. Only when nothing closed do the server select,
            // create role and select role screens get a back message, in that order. If none of
            // them is showing, Exit is sent to the SDK.
            if (WindowMananger.getInstance().closeTopWindow() == false)
            {
                if (WindowMananger.getInstance().isWindowShowing("Lua_ServerSelectWindow"))
                {
                    MsgUtil.callFunc("SERVER_SELECT_BACK");
                    return;
                }

                if (WindowMananger.getInstance().isWindowShowing("Lua_CreateRoleWindow"))
                {
                    MsgUtil.callFunc("CREATE_ROLE_BACK");
                    return;
                }

                if (WindowMananger.getInstance().isWindowShowing("Lua_SelectRoleWindow"))
                {
                    MsgUtil.callFunc("SELECT_ROLE_BACK");
                    return;
                }

                SDKInterface.CallSDKInterface("Exit");
            }
        }
    }

    public static void OpenAlbum()
    {
        CallSDKInterface("OpenAlbum");
    }
}
