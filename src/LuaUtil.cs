/*
 * Connects Lua scripts to the C# client through static helpers. It keeps a registry of Lua message
 * handlers keyed by message id: every addLuaMsg overload writes to it and getLusMsgOperate reads
 * it. sendSocket sends whatever ProtolBuffer holds, so ProtolBuffer.msgid, and optionally
 * ProtolBuffer.data, must be set first. Other helpers find UI items under the "uiContainer"
 * object, report their size and position or click them, apply an action state from a Lua table,
 * and set local transform values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;



public class LuaUtil
{
    /// <summary>
    /// Holds the handlers for each message id in registration order, and function-based and
    /// name-based registrations share one list.
    /// </summary>
    static Dictionary<int, List<LuaMsgStruct>> msgDic = new Dictionary<int, List<LuaMsgStruct>>();
    /// <summary>
    /// Returns the live list, so changing it changes the registry. Returns null when nothing was
    /// registered for msgid, and NoToLua keeps this method out of the Lua bindings.
    /// </summary>
    [NoToLua]
    public static List<LuaMsgStruct> getLusMsgOperate(int msgid)
    {
        if (msgDic.ContainsKey(msgid))
        {
            return msgDic[msgid];
        }
        return null;
    }


    public static void addLuaMsg(int msgid, LuaTable table, LuaFunction luaFun)
    {
        addLuaMsg(msgid, table, luaFun, false);
    }

    public static void addLuaMsg(int msgid, LuaTable table, LuaFunction luaFun, bool disCs)
    {
        // A null table or function is only logged, and only in Windows editor or player builds;
        // the entry is still added below.
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.WindowsPlayer)
        {
            if (table == null || luaFun == null)
            {
                UnityEngine.Debug.LogError("add msg empty:" + msgid);
            }
        }
        if (!msgDic.ContainsKey(msgid))
        {
            msgDic[msgid] = new List<LuaMsgStruct>();
        }
        List<LuaMsgStruct> list = msgDic[msgid];
        // Registering the same function again for the same id is ignored, so the first entry's
        // table and disCs stay in effect.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].luaFun == luaFun)
            {
                return;
            }
        }
        LuaMsgStruct lm = new LuaMsgStruct();
        lm.msgid = msgid;
        lm.disCs = disCs;
        lm.luaFun = luaFun;
        lm.ltable = table;
        list.Add(lm);
    }

    public static void addLuaMsg(int msgid, LuaTable table, string luaFun)
    {
        addLuaMsg(msgid, table, luaFun, false);
    }

    public static void addLuaMsg(int msgid, LuaTable table, string luaFun, bool disCs)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor ||
           Application.platform == RuntimePlatform.WindowsPlayer)
        {
            if (table == null || luaFun == null)
            {
                UnityEngine.Debug.LogError("add msg empty:" + msgid);
            }
        }
        if (!msgDic.ContainsKey(msgid))
        {
            msgDic[msgid] = new List<LuaMsgStruct>();
        }
        List<LuaMsgStruct> list = msgDic[msgid];
        for (int i = 0; i < list.Count; i++)
        {
            // Here duplicates are matched by function name, so the same name with a different
            // table is also ignored.
            if (list[i].funName == luaFun)
            {
                return;
            }
        }
        LuaMsgStruct lm = new LuaMsgStruct();
        lm.msgid = msgid;
        lm.disCs = disCs;
        lm.funName = luaFun;
        lm.ltable = table;
        list.Add(lm);
    }


    public static void sendSocket(int socketType)
    {
        // A socketType of zero or less falls back to connection 1.
        Connection con = ConnectionManager.getInstace().getConnection(socketType > 0 ? socketType : 1);

        if (ProtolBuffer.data != null)
        {
            con.sendBytes(ProtolBuffer.msgid, ProtolBuffer.data);
            // The data is cleared after sending, so a later call with no new data sends a bare
            // BaseCmd with only the message id.
            ProtolBuffer.data = null;
        } else
        {
            BaseCmd bs = new BaseCmd(ProtolBuffer.msgid);
            con.sendMsg(bs);
        }
    }

    public static void updateWindowDepth(string windowName)
    {
        WindowMananger.getInstance().resortLayer(windowName);
    }

    /// <summary>
    /// relogin signs out of the SDK before closing the connection, while reconnectLoginOut closes
    /// the connection first and then starts an SDK login.
    /// </summary>
    public static void relogin()
    {
        SDKInterface.CallSDKInterface("LoginOut", "");
        ConnectionManager.getInstace().loginOut();
    }

    public static void reconnectLoginOut()
    {
        ConnectionManager.getInstace().loginOut();

        SDKInterface.CallSDKInterface("Login", "");
    }

    public static void log(string str)
    {
        // Lines are written only while all three flags are set, and each line gets the real time
        // since startup appended.
        if (GlobalVar.no_tips && GlobalVar.walking && GlobalVar.hooking)
        {
            OutLog.Log(str + "   " + UnityEngine.Time.realtimeSinceStartup);
        }
    }

    /// <summary>
    /// Returns "width|height|x|y|z", with the item's origin in uiContainer's local space truncated
    /// to whole units. Width and height are 0 unless the item is pooled and its pool target is a
    /// UIComponent, and a missing item gives all zeros.
    /// </summary>
    public static string getUIItemSize(string str)
    {
        GameObject uiCnt = ContainerUtil.getConainer("uiContainer");
        Transform itemTf = ContainerUtil.findBoneTransform(uiCnt.transform, str);

        if (itemTf == null)
        {
            return "0|0|0|0|0";
        }

        Vector3 pos = new Vector3(0,0,0);

        // The local origin goes to world space and then into the container's space, so the
        // position is relative to uiContainer however deeply the item is nested.
        pos = itemTf.TransformPoint( pos);
        pos = uiCnt.transform.InverseTransformPoint(pos);

        var it_pool = itemTf.GetComponent<PoolConnect>();

        if (it_pool == null || !it_pool .isPool)
        {
            return "0|0|" + (int)pos.x + "|" + (int)pos.y + "|" + (int)pos.z;
        }

        if( it_pool.poolTarget is UIComponent )
        {
            Vector2 vz = Vector2.zero;
            if( it_pool.poolTarget is SimpleComponent )
            {
                // For a SimpleComponent the pivot offset is added to x and y. For example, a Left
                // pivot with width 200 at x 100 reports x as 200.
                vz =  getPivotOffset( it_pool.poolTarget as SimpleComponent);
            }

            return (it_pool.poolTarget as UIComponent).width + "|" + (it_pool.poolTarget as UIComponent).height + "|" + ((int)pos.x + vz.x) + "|" + ((int)pos.y + vz.y) + "|" + (int)pos.z;
        } else
        {
            return "0|0|"+(int)pos.x + "|" + (int)pos.y + "|" + (int)pos.z;
        }
    }

    /// <summary>
    /// Returns half the width and/or half the height, with signs chosen by the pivot. For example,
    /// TopRight with width 100 and height 40 gives (-50, -20). Center, and any pivot not listed,
    /// gives zero.
    /// </summary>
    public static Vector2 getPivotOffset( SimpleComponent ui )
    {
        if (ui.pivot == UIWidget.Pivot.Left)
        {
            return new Vector2(ui.width / 2, 0);
        }
        else if (ui.pivot == UIWidget.Pivot.Right)
        {
            return new Vector2(-ui.width / 2, 0);
        }
        else if (ui.pivot == UIWidget.Pivot.Top)
        {
            return new Vector2(0, -ui.height / 2);
        }
        else if (ui.pivot == UIWidget.Pivot.Bottom)
        {
            return new Vector2(0, ui.height / 2);
        }
        else if (ui.pivot == UIWidget.Pivot.TopLeft)
        {
            return new Vector2(ui.width / 2, -ui.height / 2);
        }
        else if (ui.pivot == UIWidget.Pivot.TopRight)
        {
            return new Vector2(-ui.width / 2, -ui.height / 2);
        }
        else if (ui.pivot == UIWidget.Pivot.BottomLeft)
        {
            return new Vector2(ui.width / 2, ui.height/2);
        } else if (ui.pivot == UIWidget.Pivot.BottomRight)
        {
            return new Vector2(-ui.width / 2, ui.height / 2);
        }
        return new Vector2(0, 0);
    }

    public static void callUIItemClick(string str)
    {
        GameObject uiCnt = ContainerUtil.getConainer("uiContainer");
        Transform itemTf = ContainerUtil.findBoneTransform(uiCnt.transform, str);

        if (itemTf == null)
        {
            return;
        }
        PoolConnect it_pool = itemTf.GetComponent<PoolConnect>();
        // Nothing is clicked unless the item exists, is pooled, and its pool target is a
        // UIComponent.
        if( it_pool == null || !it_pool .isPool )
        {
            return;
        }

        if( it_pool.poolTarget is UIComponent)
        {
            (it_pool.poolTarget as UIComponent).callUIItemClick();
        }
    }

    public static GameObject getUIItem(string str)
    {
        GameObject uiCnt = ContainerUtil.getConainer("uiContainer");
        Transform itemTf = ContainerUtil.findBoneTransform(uiCnt.transform, str);
        if (itemTf == null)
        {
            return null;
        }
        return itemTf.gameObject;
    }

    public static bool isNull( UnityEngine.Object obj )
    {
        // Unity's overloaded == already reports destroyed objects as null, and Equals(null) is
        // checked as well.
        return  obj == null || obj.Equals(null); 
    }

    public static List<Vector3> findPath(Vector3 st, Vector3 et)
    {
        return Scene3DControl.getInstance().findPath(st, et);
    }

    public static Color colorHx16toRGB(String strHxColor)
    {
        try
        {
            if (string.IsNullOrEmpty(strHxColor))
                return Color.white;
            // Each pair of hex digits becomes one channel in 0..1, and alpha stays 1. For example,
            // "FF8000" gives (1, about 0.502, 0). Characters after the sixth are ignored. Strings
            // shorter than six characters or with non-hex digits end in the catch and give white.
            return new Color(int.Parse(strHxColor.Substring(0, 2), System.Globalization.NumberStyles.AllowHexSpecifier) / 255f, int.Parse(strHxColor.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier) / 255f, int.Parse(strHxColor.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier) / 255f);
        }
        catch
        {
            return Color.white;
        }
    }

    public static void setPlayerState(LuaInterface.LuaTable lt)
    {
        RolePlayer thing = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;

        if (thing != null)
        {
            // Values are read through ToString and then parsed. Each needed key must therefore be
            // present, and flags must read as true or false, in any letter case.
            bool isOn = bool.Parse(lt["isOn"].ToString());

            int actionState = int.Parse(lt["state"].ToString());

            if (isOn)
            {
                bool canMove = bool.Parse(lt["canMove"].ToString());
                bool canFight = bool.Parse(lt["canFight"].ToString());
                bool canRush = bool.Parse(lt["canRush"].ToString());
                bool canJump = bool.Parse(lt["canJump"].ToString());
                bool canChangeAction = bool.Parse(lt["canChangeAction"].ToString());//换动作的时候是否能改变当前的状态
                bool canJoyMove = bool.Parse(lt["canJoyMove"].ToString());
                bool noMoveSpeed = bool.Parse(lt["noMoveSpeed"].ToString()); //播放动作时 是否不改变当前正在进行的移动速度
                int lastTime = int.Parse(lt["lastTime"].ToString());
                thing.ac.setActionState(actionState, canMove, canFight, canRush , canJump , canChangeAction , canJoyMove, noMoveSpeed, lastTime);
            }
            else
            {
                // When isOn is false only the state id is used, and the other keys are not read.
                thing.ac.disableActionState(actionState);
            }
        }
        // The table is disposed even when no role is found, so callers must not use it after this
        // call.
        lt.Dispose();
    }

    public static void RefreshLuaFile(string luaFile)
    {
        LuaManager.getInstance().RefreshLuaFile(luaFile);
    }

    public static void checkUpdate()
    {
        AutoUpdateManager.getInstance().checkUpdate();
    }

    /// <summary>
    /// 设置目标对象的位置(目标父节点是AO容器，且不能有缩放)
    /// </summary>
    public static void setObjPos(GameObject obj, float x, float y, float z)
    {
        // The position, scale and rotation setters all write local values, so results are relative
        // to the parent.
        setTfPos(obj.transform, x, y, z);
    }
   
    /// <summary>
    /// 设置目标tf的位置
    /// </summary>
    public static void setTfPos(Transform tf, float x, float y, float z)
    {
        tf.localPosition = new Vector3(x, y, z);
    }

    /// <summary>
    /// 设置目标对象的缩放缩放
    /// </summary>
    public static void setObjScale(GameObject obj, float x, float y, float z)
    {
        setTfScale(obj.transform, x, y, z);
    }

    /// <summary>
    /// 设置目标tf的缩放
    /// </summary>
    public static void setTfScale(Transform tf, float x, float y, float z)
    {
        tf.localScale = new Vector3(x, y, z);
    }

    /// <summary>
    /// 设置目标对象的欧拉旋转
    /// </summary>
    public static void setObjRot(GameObject obj, float x, float y, float z)
    {
        setTfRot(obj.transform, x, y, z);
    }

    /// <summary>
    /// 设置目标tf的欧拉旋转
    /// </summary>
    public static void setTfRot(Transform tf, float x, float y, float z)
    {
        // Angles are Euler degrees, as Quaternion.Euler takes them.
        tf.localRotation = Quaternion.Euler(x, y, z);
    }

}
