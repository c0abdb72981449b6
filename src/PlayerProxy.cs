/*
 * Links the local role with the server. init subscribes two kinds of handlers: numeric ids, whose
 * handlers receive a ByteCode reply, and named client events, whose handlers cast the event
 * payload. Client events become protocol messages sent through con. Server replies update the role
 * found by GlobalVar.roleId and the PlayerData singleton, fire follow-up events through
 * MsgUtil.callFunc, and stamp GlobalVar send and receive times. lastSendPoint records where the
 * latest move request ends.
 */
using System.Collections.Generic;
using Proto;
using UnityEngine;

public class PlayerProxy : BaseProxy
{
    private float lastSendTime;
    /// <summary>
    /// Set by sPlayerMove to the snapped final step of the latest move request.
    /// </summary>
    private Vector3 lastSendPoint;

    public PlayerProxy() { }

    public override string name
    {
        get { return "PlayerProxy"; }
    }

    public override void init()
    {
        // Numeric keys are server replies and their handlers receive a ByteCode; named keys are
        // client events.
        MsgUtil.addEventListener("50400201", rPlayerAttack);
        MsgUtil.addEventListener("50400109", rPlayerMove);
        MsgUtil.addEventListener("50400110", onSceneChange);
        MsgUtil.addEventListener("50400203", rPlayerRevive);
        MsgUtil.addEventListener("50400010", rStartCollect);
        MsgUtil.addEventListener("50400050", onPlayerTestMove);
        MsgUtil.addEventListener("50400117", onRushBack);
        MsgUtil.addEventListener("50600106", onServerTime);
        MsgUtil.addEventListener("50400007", onPlaerNameColor);
        MsgUtil.addEventListener("51401001", rGetHangUpPanelInfo);

        MsgUtil.addEventListener("PLAYER_MOVE", sPlayerMove);
        MsgUtil.addEventListener("PLAYER_TEST_MOVE", sPlayerTestMove);
        MsgUtil.addEventListener("PLAYER_ATTACK", sPlayerAttack);
        MsgUtil.addEventListener("PLAYER_MAP_JUMP", sPlayerMapJump);
        MsgUtil.addEventListener("PLAYER_JUMP_CLICK", onPlayerJumpClick);
        MsgUtil.addEventListener("PICK_UP_DROP", onPickUpDrop);
        MsgUtil.addEventListener("PLAYER_CHANGE_ROT", onPlayerDirChange);
        MsgUtil.addEventListener("ADD_CLEAR_WALL", onAddClearWall);
        MsgUtil.addEventListener("PLAY_MUSIC_CHANGE", pnPlayMusicChange);
        MsgUtil.addEventListener("PLAY_MUSIC_VOLUME_CHANGE", onPlayMusicVolumeChange);
        MsgUtil.addEventListener("PLAYER_STOP",onPlayerStop);
    }

    /// <summary>
    /// Both music events reset the music volume the same way.
    /// </summary>
    private void pnPlayMusicChange(object o)
    {
        AudioManager.resetMosicVolumn();
    }

    private void onPlayMusicVolumeChange(object o)
    {
        AudioManager.resetMosicVolumn();
    }

    private void onRushBack(object evt)
    {
    }

    private void onPlayerStop(object o)
    {
        RolePlayer thing = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;

        // Skipped while collectId is non-zero. Otherwise the fight, the current action and the
        // movement are cancelled, in that order.
        if(thing != null && PlayerData.getInstance().collectId == 0)
        {
            thing.fightControl.cancelFight();
            thing.clearAction(true);
            thing.stopMove(false);
        }
    }

    private void onAddClearWall(object o)
    {
        // The payload is turned into a string and parsed, so anything that is not a whole number
        // throws.
        int wallId = int.Parse(o.ToString());
        PlayerData.getInstance().data.addClearWall(wallId);
    }

    private void onPlayerDirChange(object o)
    {
        int dir = int.Parse(o.ToString());

        // Only facing and scene are filled, so the move message goes out with no steps.
        Proto10400109 msg = new Proto10400109();
        msg.toward = dir;
        msg.scene_id = PlayerData.getInstance().data.scene_id;
        con.sendMsg(msg);
    }

    private void onPlaerNameColor(object evt)
    {
        if (((ByteCode)evt).getErrorCode() == 0)
        {
            GlobalVar.setReciveTime();
        }
    }

    private void onServerTime(object evt)
    {
        if (((ByteCode)evt).getErrorCode() == 0)
        {
            Proto50600106 data = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto50600106)) as Proto50600106;
            // The server's time is kept in GlobalVar.cur_tick.
            GlobalVar.cur_tick = data.time;
        }
    }

    private void rPlayerAttack(object evt)
    {
        int result = ((ByteCode)evt).getErrorCode();

        // The cleanup and the receive stamp happen whatever the error code.
        cancelJumpImmediately(null);

        GlobalVar.setReciveTime();
    }

    private void cancelJumpImmediately(object obj)
    {
        // 如果在跳跃，处理下没有结束的跳跃状态
        RolePlayer thing = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
        if (thing != null && thing.ac.isDoingAction(1))
        {
            thing.ac.disableActionState(1);

            thing.fightControl.clearJumpCount();

            // The rush target is read before OnCompleteJumping and applied after it, so the role
            // ends at that point.
            Vector3 pos = thing.getRushTargetPoint();

            thing.OnCompleteJumping();

            thing.setPosPoint(pos.x, pos.y, pos.z, true);
        }
    }

    private void onPickUpDrop(object obj)
    {
        Proto10400002 msg = new Proto10400002();
        // The unboxing cast needs a boxed long; a boxed int payload throws InvalidCastException.
        msg.drop_id = (long)obj;
        con.sendMsg(msg);
    }

    private void rPlayerRevive(object evt)
    {
        if (((ByteCode)evt).getErrorCode() == 0)
        {
            Proto50400203 data = MsgUtil.unSerialize(((ByteCode)evt).getBody(), typeof(Proto50400203)) as Proto50400203;

            RolePlayer player = (RolePlayer)ThingUtil.instance.getThingById(GlobalVar.roleId);
            // Hit points at or below zero are raised to 1 before the role is refreshed and
            // revived.
            if (player.usData.hp <= 0)
            {
                player.usData.hp = 1;
            }
            player.forceUpdate(0);
            player.revive();
            // The revive point is applied only when it lies in the current scene.
            if (data.scene_id == PlayerData.getInstance().data.scene_id)
            {
                player.setPosPoint(data.coord.pixel_x, data.coord.pixel_y, data.coord.pixel_z, true);
            }
            MapConfigData mapConfig = new MapConfigData( PlayerData.getInstance().data.scene_id );
            if (mapConfig.delayHook != 0)
            {
                // For example, at 100 s with a hook time of 10 and a delayHook of 3, stopTime is
                // 93.
                float stopTime = Time.realtimeSinceStartup - CommonConfig.getHookTime() + mapConfig.delayHook;
                HookControl.getInstance().resetControlTime(stopTime);
            }
        }
    }

    private void rStartCollect(object obj)
    {
        // The body is unpacked before the error check. On failure collectId is reset to 0, the
        // value onPlayerStop checks.
        Proto50400010 msg = MsgUtil.unSerialize(((ByteCode)obj).getBody(), typeof(Proto50400010)) as Proto50400010;
        int result = (obj as ByteCode).getErrorCode();
        if (result == 0)
        {
            RolePlayer rp = (RolePlayer)ThingUtil.instance.getThingById(GlobalVar.roleId);
            if (rp != null)
            {
                rp.serverStartCollect(msg.gather_good_id);
            }
        }
        else
        {
            PlayerData.getInstance().collectId = 0;
        }
    }

    private void onPlayerTestMove(object obj)
    {
        Proto50400050 msg = MsgUtil.unSerialize(((ByteCode)obj).getBody(), typeof(Proto50400050)) as Proto50400050;

        int result = (obj as ByteCode).getErrorCode();
        if (result == 0)
        {
            int count = msg.steps.Count;
            List<Vector3> points = new List<Vector3>();
            for (int i = 0; i < count; i++)
            {
                // The server's steps become points in the same order, and the role walks them.
                points.Add(new Vector3(msg.steps[i].pixel_x, msg.steps[i].pixel_y, msg.steps[i].pixel_z));
            }

            (ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer).walking(points);
        }
    }

    private void sPlayerAttack(object obj)
    {
        AttackVO vo = (AttackVO)obj;

        Proto10400201 msg = new Proto10400201();

        msg.skill_id = vo.skillData.skillID;
        msg.target_id = vo.target;
        msg.skill_coord = new ProtoCoord();
        msg.skill_coord.pixel_x = (int) vo.targetPoint.x;
        msg.skill_coord.pixel_y = (int) vo.targetPoint.y;
        msg.skill_coord.pixel_z = (int) vo.targetPoint.z;
        msg.angle = vo.angle;
        // A null target list adds no targets, and every coordinate is truncated to int.
        int _count1 = vo.targets == null ? 0 : vo.targets.Count;
        for (int i = 0; i < _count1; i++)
        {
            ProtoSkillTarget _proto3 = new ProtoSkillTarget();
            _proto3.target_id = vo.targets[i];
            msg.target_list.Add(_proto3);
        }

        msg.skill_step = vo.skillData.attack_step;

        msg.cur_coord = new ProtoCoord();
        // The sender's current position comes from PlayerData, not from the role object.
        msg.cur_coord.pixel_x = (int)PlayerData.getInstance().data.px;
        msg.cur_coord.pixel_y = (int)PlayerData.getInstance().data.py;
        msg.cur_coord.pixel_z = (int)PlayerData.getInstance().data.pz;


        con.sendMsg(msg);
        GlobalVar.setSendTime();
    }

    private void onPlayerJumpClick(object obj)
    {
        // Ignored while GlobalVar.isActing is set, or when fightControl refuses the jump.
        if (GlobalVar.isActing) return;

        RolePlayer thing = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
        if (thing != null)
        {
            if (thing.fightControl.canJump() == false)
            {
                return;
            }
            Vector3 vPos = thing.getJumpTargetPoint(CommonConfig.getPlayerJumpDis());
            // When a cell near the jump point is found, its position and index are sent. Otherwise
            // the raw point is sent and cell_index is left unset.
            CrossPlaneData gridData = Scene3DControl.getInstance().getRoundCellByPos(vPos, 500, -1);
            JumpVO vo = new JumpVO();
            vo.roleId = thing.data.roleId;
            vo.targetPoint = vPos;
            // The jump count and the local PLAYER_JUMP event happen before the request is sent, so
            // the jump starts without waiting for the server.
            thing.fightControl.actJumpCount();

            MsgUtil.callFunc("PLAYER_JUMP", (object)vo);
            Proto10400113 msg = new Proto10400113();
            msg.action_type = 3;
            if (gridData != null)
            {
                msg.pixel_x = (int) gridData.foundPos.x;
                msg.pixel_y = (int) gridData.foundPos.y;
                msg.pixel_z = (int) gridData.foundPos.z;
                msg.cell_index = (int) gridData.cell.index;
            } else
            {
                msg.pixel_x = (int)vPos.x;
                msg.pixel_y = (int)vPos.y;
                msg.pixel_z = (int)vPos.z;
            }
            sPlayerMapJump(msg);
        }
    }

    private void sPlayerMapJump(object obj)
    {
        // Also the PLAYER_MAP_JUMP listener; a payload that is not a Proto10400113 reaches sendMsg
        // as null.
        Proto10400113 msg = obj as Proto10400113;
        con.sendMsg(msg);
    }

    private void sPlayerTestMove(object obj)
    {
        BlockPlayerMove vo = (BlockPlayerMove)obj;

        // Only the last point is sent, as the goal, and an empty list sends nothing.
        if (vo.pointArr.Count == 0)
        {
            return;
        }

        Proto10400050 msg = new Proto10400050();

        ProtoCoord bcs = new ProtoCoord();
        Vector3 pos = vo.pointArr[vo.pointArr.Count - 1];
        bcs.pixel_x = (int) pos.x;
        bcs.pixel_y = (int)pos.y;
        bcs.pixel_z = (int)pos.z;

        msg.goal = bcs;

        con.sendMsg(msg);
    }

    private void sPlayerMove(object obj)
    {
        if (GlobalVar.isActing) return;
        BlockPlayerMove vo = (BlockPlayerMove)obj;

        if (vo.pointArr.Count == 0)
        {
            return;
        }

        LuaInterface.LuaTable dataCenterLt = LuaManager.getInstance().getTable("DataCenter");
        // When DataCenter.moveTest is true no request is sent, and the Lua table is disposed right
        // after it is read.
        bool isTest = dataCenterLt["moveTest"] != null && (bool)dataCenterLt["moveTest"];
        dataCenterLt.Dispose();

        if (!isTest)
        {
            Proto10400109 msg = new Proto10400109();
            // Starting from (-1,-1,-1) keeps the first point unless it truncates to exactly that.
            Vector3 preV31 = new Vector3(-1, -1, -1);
            Vector3 preV32;

            Vector3 lastPoint = new Vector3(PlayerData.getInstance().data.px, PlayerData.getInstance().data.py,PlayerData.getInstance().data.pz);
            for (int i = 0; i < vo.pointArr.Count; i++)
            {
                ProtoCoord vals = new ProtoCoord();
                preV32 = vo.pointArr[i];
                // Neighbouring points with the same integer coordinates are merged. For example,
                // (10.2,0,5.9), (10.8,0,5.1) and (30,0,5) truncate to (10,0,5), (10,0,5) and
                // (30,0,5), so two steps are sent.
                if ((int)preV31.x != (int)preV32.x || (int)preV31.y != (int)preV32.y || (int)preV31.z != (int)preV32.z)
                {
                    msg.step_list.Add(vals);

                    // If any kept point has no cell nearby, the whole request is dropped: nothing
                    // is sent and lastSendPoint stays as it was.
                    CrossPlaneData gridData = Scene3DControl.getInstance().getRoundCellByPos(preV32, 500, -1);
                    if (gridData == null)
                    {
                        Debug.Log("getCellByPos:" + preV32);
                        return;
                    }
                    msg.step_cell.Add(gridData.cell.index);
                    //预计到达点终点挪动到格子中心
                    vals.pixel_x = (int)gridData.foundPos.x;
                    vals.pixel_y = (int)gridData.foundPos.y;
                    vals.pixel_z = (int)gridData.foundPos.z;

                    lastPoint.Set( vals.pixel_x, vals.pixel_y, vals.pixel_z );
                    preV31.Set(preV32.x, preV32.y, preV32.z);
                }
            }

            //目标为接近移动的最后一个点的原始位置，在此点修改为真正将要到达点
            ProtoCoord pixelTarget = msg.step_list[msg.step_list.Count - 1];
            // lastSendPoint gets the snapped position of the final step, not the raw target.
            lastSendPoint.Set(pixelTarget.pixel_x, pixelTarget.pixel_y, pixelTarget.pixel_z);
            // Facing runs from the role's current point to a lone point, or else from the
            // second-last raw point to the last one, even when those two were merged.
            if (vo.pointArr.Count == 1)
            {
                ThingPlayer player = ThingUtil.instance.getThingById(GlobalVar.roleId);
                msg.toward = MathUtil.getDirectionByPoint(player.currentPoint, vo.pointArr[0]);
            }
            else
            {
                int count = vo.pointArr.Count;
                msg.toward = MathUtil.getDirectionByPoint(vo.pointArr[count - 2], vo.pointArr[count - 1]);
            }
            msg.scene_id = PlayerData.getInstance().data.scene_id;

            con.sendMsg(msg);
            GlobalVar.setSendTime();
        }
    }

    private void onSceneChange(object obj)
    {
        Proto50400110 msg = MsgUtil.unSerialize(((ByteCode)obj).getBody(), typeof(Proto50400110)) as Proto50400110;
        RolePlayer player = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
        // Jump and rush are cancelled before the error check, so a failed reply also stops them.
        player.cancelJumpAndRushActions();

        int result = (obj as ByteCode).getErrorCode();

        if (result == 0)
        {
            // A WaitArriveAction survives the change; any other action is cleared.
            if (!(player.actionVo is WaitArriveAction))
            {
                player.clearAction(false);
            }

            player.cancelJumpAndRushActions();

            MapConfigData preConfig = MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id);
            MapConfigData curConfig = MapConfigData.getConfigData(msg.scene_id);

            if (curConfig.isMirrorMap == 0)
            {

                // A non-mirror target takes the full switch path when the scene id changes or the
                // previous map is marked must_loading. That path stops hooking, records
                // last_scene, sets the position with false and fires SCENE_CHANGE. Leaving a
                // mirror map also fires ENTER_OR_EXIT_MIRROR_MAP.
                if (preConfig.must_loading == 1 || msg.scene_id != PlayerData.getInstance().data.scene_id)
                {
                    HookControl.getInstance().stop(false);
                    PlayerData.getInstance().data.last_scene = PlayerData.getInstance().data.scene_id;
                    PlayerData.getInstance().data.scene_id = msg.scene_id;
                    PlayerData.getInstance().data.px = msg.pixel_x;
                    PlayerData.getInstance().data.py = msg.pixel_y;
                    PlayerData.getInstance().data.pz = msg.pixel_z;
                    PlayerData.getInstance().data.space_id = msg.space_id;

                    player.setPosPoint(PlayerData.getInstance().data.px, PlayerData.getInstance().data.py,
                        PlayerData.getInstance().data.pz, false);
                    player.stopMove(true);
                    player.cancelJumpAndRushActions();
                    if(preConfig != null && preConfig.isMirrorMap == 1)
                    {
                        MsgUtil.callFunc("ENTER_OR_EXIT_MIRROR_MAP");
                    }
                    MsgUtil.callFunc("SCENE_CHANGE");
                    return;
                }
            }

            // Reached for a mirror target, or for a move within the same scene when the previous
            // map has no must_loading. The position is set with true, and the handler ends with
            // SCENE_CHANGE_IN_SAMEMAP.
            player.stopMove(true);
            player.cancelJumpAndRushActions();
            PlayerData.getInstance().data.scene_id = msg.scene_id;
            PlayerData.getInstance().data.space_id = msg.space_id;
            PlayerData.getInstance().data.px = msg.pixel_x;
            PlayerData.getInstance().data.py = msg.pixel_y;
            PlayerData.getInstance().data.pz = msg.pixel_z;
            player.setPosPoint(PlayerData.getInstance().data.px, PlayerData.getInstance().data.py,
                    PlayerData.getInstance().data.pz, true);

            // Entering a mirror map from a non-mirror one calls removeAll(1), fires both mirror
            // events and, when enterAutoHook is set, calls Lua c_start with 0. Every other case
            // calls removeAll(2).
            if (curConfig.isMirrorMap == 1 && (preConfig == null || preConfig.isMirrorMap == 0))
            {
                ThingUtil.instance.removeAll(1);

                MsgUtil.callFunc("ENTER_OR_EXIT_MIRROR_MAP");

                MsgUtil.callFunc("ENTER_MIRROR_MAP");
                if(curConfig.enterAutoHook)
                {
                    LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("c_start");
                    func.Call<int>(0);
                    func.Dispose();
                }
            } else
            {
                ThingUtil.instance.removeAll(2);
            }

            MsgUtil.callFunc("SCENE_CHANGE_IN_SAMEMAP");
        }
    }

    private void rPlayerMove(object bc)
    {
        ByteCode bcs = (bc as ByteCode);

        int result = bcs.getErrorCode();

        // Only a rejected move is handled. A reply for another scene is ignored. Otherwise Lua
        // c_checkMoveBackToExcuTask runs if it is defined, and the role is stopped and put at the
        // server's coordinate.
        if (result != 0)
        {
            Proto50400109 msg = MsgUtil.unSerialize(bcs.getBody(), typeof(Proto50400109)) as Proto50400109;

            if (msg.scene_id != PlayerData.getInstance().data.scene_id)
            {
                return;
            }

            RolePlayer player = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;

            LuaInterface.LuaFunction moveBackFuntion = LuaManager.getInstance().getFuntion("c_checkMoveBackToExcuTask");

            if (moveBackFuntion != null)
            {
                moveBackFuntion.Call();
                moveBackFuntion.Dispose();
            }

            player.anData.scene_id = msg.scene_id;

            player.stopMove(true);

            Debug.Log("rPlayerMove x:" + msg.coord.pixel_x + " , y:" + msg.coord.pixel_y + " , z:" + msg.coord.pixel_z + "  err:" +
                msg.error_coord.pixel_x + "  " + msg.error_coord.pixel_y + "  " + msg.error_coord.pixel_z);
            // This cell lookup at the error coordinate is only logged and does not change where
            // the role is placed.
            CrossPlaneData errorPointData = Scene3DControl.getInstance().getCellByPos(new Vector3(msg.error_coord.pixel_x, msg.error_coord.pixel_y, msg.error_coord.pixel_z), 500, -1);
            Debug.Log("client can move:" + (errorPointData != null));

            player.setPosPoint(msg.coord.pixel_x, msg.coord.pixel_y, msg.coord.pixel_z, true);
        }

        // Accepted and rejected moves both stamp the receive time.
        GlobalVar.setReciveTime();
    }

    private void rGetHangUpPanelInfo(object bc)
    {
        var result = ((ByteCode)bc).getErrorCode();
        if (result == 0)
        {
            var msg = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto51401001)) as Proto51401001;
            // The server's auto_pick_color is stored as the PICK_ITEM setting; a failed reply
            // leaves the setting as it was.
            PlayerData.getInstance().setSettingValue("PICK_ITEM", msg.hook_detail.auto_pick_color);
        }

    }
}
