/*
 * Represents an item lying on the ground that, at most every 0.4 seconds, checks whether the
 * player's role is in pickup range and the item's protection time has passed, then asks the server
 * to pick it up. Whether it can be picked up depends on the player being alive, free bag space
 * from a Lua function (not checked for item type 5), the hook-mode quality setting and the item's
 * own flag. After 60 pickup attempts the object removes itself, because no exit message will
 * arrive for it.
 */
using System;
using LuaInterface;
using UnityEngine;

public class DropItemThing : ThingPlayer
{
    #region 数据

    private bool waitDispose; //是否物体已拾取
    private float lastCheckTime; //上次检查时间
    private float lastOperateShowTime; //上次掉落保护时间

    protected override string getLuaTableStr()
    {
        return "DropItemThing";
    }

    #endregion

    public DropItemThing() : base(null)
    {
    }

    //检查是否可以拾取
    public bool isCanPickup
    {
        get
        {
            if (PlayerData.getInstance().data.isDead)
            {
                return false;
            }

            //筹码类掉落不检查背包消耗
            if (itemData.itemType != 5)
            {
                LuaFunction func = LuaManager.getInstance().getFuntion("c_getBagEmptySize");
                if (func != null)
                {
                    // The Lua call returns the number of free bag slots; zero or less blocks
                    // pickup.
                    int size = func.Invoke<bool,int>(true);
                    if (size <= 0)
                    {
                        return false;
                    }

                    func.Dispose();
                }
            }

            if (GlobalVar.hooking)
            {
                //小于等于我的自动拾取的按钮品质才可拾取
                if (PlayerData.getInstance().getSettingValue("PICK_ITEM") > itemData.itemColor)
                {
                    return false;
                }
            }

            return itemData.canPickup && !waitDispose;
        }
    }
    private int pickTime;
    public override void frameScript(float deltaTime = 0)
    {
        if (waitDispose)
        {
            return;
        }

        // With at least 0.4 seconds between checks, the 60 attempts counted at 100 span at least
        // about 24 seconds.
        if (Time.realtimeSinceStartup - lastCheckTime < 0.4f)
            return;
        lastCheckTime = Time.realtimeSinceStartup;

        //检查距离
        Vector3 pos = ThingUtil.instance.getThingById(GlobalVar.roleId).currentPoint;
        // The range is the configured pickup range plus a fairy bonus for this item type; items
        // that are not auto-picked use only the basic range.
        int pickRange = CommonConfig.getPickRange() + ThingUtil.instance.getFairyPickUpRage(itemData.itemType);
        if (!itemData.isAutoPickUp)
            pickRange = CommonConfig.getBasicPickRange();

        if (Vector3.Distance(pos, currentPoint) > pickRange)
            return;

        //存在着保护时间
        if (itemData.protectTime > 0 && itemData.protectTime - GlobalVar.cur_tick > 0)
        {
            if ((Time.realtimeSinceStartup - lastOperateShowTime) * 1000 < CommonConfig.getPickUpTipInterval())
            {
                return;
            }

            lastOperateShowTime = Time.realtimeSinceStartup;
            return;
        }

        //可以被拾取,服务器不会发送 role_exit_msg，需要自行删除
        if (isCanPickup)
        {
            pickup();
            pickTime += 1;
            if (pickTime >= 60)
            {
                ThingUtil.instance.removeThing(data.roleId);
            }
        }
    }

    protected override void checkShieldState()
    {
        callLuaFun("updateNameState");
    }

    //拾取物品
    public void pickup()
    {
        // A roleId of zero gives no id to send with the pickup request.
        if(itemData.roleId == 0)
        {
            return;
        }
        
        //请求拾取物品
        MsgUtil.callFunc("PICK_UP_DROP", itemData.roleId);

    }
    
    public DropItemData itemData
    {
        get { return data as DropItemData; }
    }

    public override void faceToCam()
    {
        if (headContainer == null)
        {
            // Looked up from the Lua table on the first call and kept for later frames.
            headContainer = playerLuaTable["headContainer"] as GameObject;
        }
        if (headContainer != null)
        {
	        headContainer.transform.rotation = GlobalVar.gameWorld.main_camera.transform.rotation;
        }
    }
    
    public override void loadBodyComplete(LoadRequest lr, System.Object obj)
    {
        base.loadBodyComplete(lr, obj);
        // Once the body has loaded, the drop effect plays on this thing.
        if (itemData.dropEffect!=null)
        {
            EffectManager.getInstance().playActionEffect(this, itemData.dropEffect, 0f, 0f, 0f, this);
        }
        
    }
}
