/*
 * Drives the local player character. It turns joystick events and click-to-move targets into local
 * position updates and "PLAYER_MOVE" messages that carry short batches of points, using navmesh
 * cells from Scene3DControl to keep every step on walkable ground. moveTo first asks MapDivider
 * for a chain of jump and teleport links and turns it into a linked list of ArriveActionVo steps.
 * doMove then starts a walk to the first step, and arriveTarget runs the stored step whenever a
 * walk, rush or jump ends. _lastSendPoints and _lastSendPathTime are shared by the joystick path,
 * animalMove, doMove and stopMove, so all of them agree with what the server was last told. The
 * constructor subscribes to MsgUtil events and dispose must remove the same handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using LuaInterface;
using dalvanex.geom;

//角色玩家
public class RolePlayer : UserPlayer
{
    /// <summary>
    /// Static, so each constructor overwrites it for every instance. It is used both as a send
    /// period and as a time multiplier: animalMove sends anData.actSpeed * SEND_PATH_LEN worth of
    /// path.
    /// </summary>
    public static float SEND_PATH_LEN = 0.15f;
    /// <summary>
    /// Minimum seconds between path batches sent by animalMove while FIND_PATH is active.
    /// </summary>
    public float SEND_PATH_INTERVAL = 0.15f;
    /// <summary>
    /// Joystick send throttle in onJoyMove, and the span of time getJoyPath simulates ahead.
    /// </summary>
    public float JOY_SEND_PATH_LEN = 0.15f;
    /// <summary>
    /// Time per simulated step in getJoyPath, and the minimum gap between PLAYER_CHANGE_ROT
    /// messages while the player can only turn.
    /// </summary>
    private const float SEND_PATH_JOY_INTERVAL = 0.05f;

    /// <summary>
    /// The last batch of points sent to the server. It is cleared when the joystick takes over, on
    /// arrival and on an immediate stop. Its last entry is where the server believes the player is
    /// heading.
    /// </summary>
    private List<Vector3> _lastSendPoints = new List<Vector3>();  //已经发送给服务器的点

    /// <summary>
    /// Head of the action chain that arriveTarget runs once the current walk, rush or jump
    /// finishes.
    /// </summary>
    private ArriveActionVo _actionVo;       //走到目标点的回调

    public FightControl fightControl;  //战斗控制器
    /// <summary>
    /// A nonzero value blocks joystick movement for 2 seconds after it, through isMoveLimit.
    /// </summary>
    public float stopMoveTime;  //停止移动的时间
    /// <summary>
    /// Set on an immediate stop; onJoyMove ignores input for 1 second afterwards. The starting
    /// value of -1 lets the first input through.
    /// </summary>
    private float _lastStopTime = -1.0f;

    private string lastMoveSoundStr = null;  //上次播放的移动声音

    /// <summary>
    /// One timestamp shared by joystick sends, animalMove batches and sendCurPointToServer, so a
    /// send through any of them restarts the throttle for all.
    /// </summary>
    private float _lastSendPathTime;

    /// <summary>
    /// Last joystick direction. A nonzero value means a joystick walk is in progress, and
    /// onJoyStopMove only reports a stop in that case.
    /// </summary>
    private float last_touchKey_x = 0;  //上次摇杆触发的方向
    private float last_touchKey_y = 0;

    private float lastJoyRotTime;  //摇杆转动方向的时间限制

    /// <summary>
    /// Position recorded by startKongju. Random wander targets are picked around it, and (-1,-1,-1)
    /// marks it unset.
    /// </summary>
    private Vector3 kongJuStartPos = new Vector3(-1, -1, -1);

    /// <summary>
    /// Scratch vectors reused by onJoyMove; they carry no meaning between calls.
    /// </summary>
    private Vector3 temp;
    private Vector3 temp2;

    private Vector3 tempMoveTargetPos;
    private ArriveActionVo tempArriveActionVo;

    public RolePlayer(GameObject p = null)
        : base(p)
    {
        arriveStop = 1;

        // The config time is in milliseconds. For example, 300 gives SEND_PATH_LEN 0.3,
        // SEND_PATH_INTERVAL 0.3 and JOY_SEND_PATH_LEN 0.15.
        SEND_PATH_LEN = CommonConfig.getMoveTime() * 0.001f;
        SEND_PATH_INTERVAL = SEND_PATH_LEN;
        JOY_SEND_PATH_LEN = SEND_PATH_LEN / 2.0f;

        fightControl = new FightControl(this); //战斗控制类

        //监听摇杆移动
        MsgUtil.addEventListener("JOYSTICK_MOVE", onJoyMove);
        // Every listener added here is removed with the same delegate in dispose; a handler added
        // without a matching removal would keep this object reachable from MsgUtil.
        MsgUtil.addEventListener("JOYSTICK_STOP_MOVE", onJoyStopMove);
        //监听影子分身改变
        MsgUtil.addEventListener("SHADOW_STATE_CHANGE", onShadowChange);
        //停止玩家行动
        MsgUtil.addEventListener("PLAYER_STOP_WALK", onPlayerStopWalk);
        //播放升级的光效
        MsgUtil.addEventListener("PLAYER_LEVEL_UP", onPlayLevelUpEffect);
        //结束采集
        MsgUtil.addEventListener("END_COLLECT", onEndCollect);
        //取消采集
        MsgUtil.addEventListener("CANCEL_COLLECT", onCancelCollect);
        //进出镜像地图
        MsgUtil.addEventListener("ENTER_OR_EXIT_MIRROR_MAP", onPlayMirrorMapEffect);
    }

    public override void loadBodyComplete(LoadRequest lr, object obj)
    {
        // The base load runs first, so the avatar's children exist before their layers and shaders
        // are changed.
        base.loadBodyComplete(lr, obj);

        resetRoleShader();
    }

    public override void dispose()
    {
        base.dispose();

        // Drops any pending deferred move so frameScript cannot start one after disposal.
        delayMoveTarget = null;

        MsgUtil.removeEventListener("JOYSTICK_MOVE", onJoyMove);
        MsgUtil.removeEventListener("JOYSTICK_STOP_MOVE", onJoyStopMove);
        MsgUtil.removeEventListener("SHADOW_STATE_CHANGE", onShadowChange);
        MsgUtil.removeEventListener("PLAYER_STOP_WALK", onPlayerStopWalk);
        MsgUtil.removeEventListener("PLAYER_LEVEL_UP", onPlayLevelUpEffect);
        MsgUtil.removeEventListener("END_COLLECT", onEndCollect);
        MsgUtil.removeEventListener("CANCEL_COLLECT", onCancelCollect);
        MsgUtil.removeEventListener("ENTER_OR_EXIT_MIRROR_MAP", onPlayMirrorMapEffect);
    }

    //分身状态改变
    private void onShadowChange(object o)
    {
        if(shadowSp != null)
        {
            // The shadow sprite is enabled exactly when the shadow manager's state is off.
            shadowSp.setEnable(!ShadowMananger.instance.shadowState);
        }
    }

    /// <summary>
    /// Set by moveTo when ac.getCanDoAction(JUMP) is false and no skill is being released;
    /// frameScript replays it once that check passes.
    /// </summary>
    private DelayMoveTarget delayMoveTarget;  //因为眩晕等状态不能动，而延迟设定目标

    public override void frameScript(float deltaTime = 0)
    {
        //延迟的寻路要求
        if (delayMoveTarget != null)
        {
            // The deferred target is replayed before the base frame update, and it is cleared
            // after moveTo so it fires only once.
            if (ac.getCanDoAction(ActionLockConfig.JUMP))
            {
                moveTo(delayMoveTarget.targetPos, delayMoveTarget.aav);
                delayMoveTarget = null;
            }
        }

        base.frameScript(deltaTime);
    }

    public override void cancelJumpAndRushActions()
    {
        base.cancelJumpAndRushActions();

        // Cancelling also resets the fight controller's jump counter.
        fightControl.clearJumpCount();
    }

    //播放升级的特效
    private void onPlayLevelUpEffect(object o)
    {
        // The Lua function is looked up by name on each event and skipped if it is absent; Dispose
        // releases the reference after the call.
        LuaFunction fn = LuaManager.getInstance().getFuntion("c_showLevelUpEffect");
        if (fn != null)
        {
            fn.Call();
            fn.Dispose();
        }
    }

    //进出镜像地图时播放人物消散光效
    private void onPlayMirrorMapEffect(object obj)
    {
        EffectManager.getInstance().playActionEffect(this, "jingxiang", 0f, -1f, 0f, this);
    }

    //播放被雷劈的指效,只有血月中才会有
    public void onPlayThunderStrikeEffect()
    {
        EffectManager.getInstance().playActionEffect(this, "thunder", 0f, 0f, 0f, this);
    }

    private void onPlayerStopWalk(object o)
    {
        // Not an immediate stop, so stopMove may keep the player walking to the last point already
        // sent.
        stopMove(false);
    }

    //复活
    public override void revive()
    {
        // Resources are cleared before the model reloads, then the Lua revive window is closed.
        clearRes();

        loadBody();//重新加载建模

        LuaFunction fn = LuaManager.getInstance().getFuntion("c_hideReviveWindow");
        if (fn != null)
        {
            fn.Call();
            fn.Dispose();
        }
    }

    private void onJoyStopMove(object o)
    {
        // WALK is disabled on every stop event, even when MOVE is locked and the rest is skipped.
        ac.disableActionState(ActionLockConfig.WALK);
        if (!ac.getCanDoAction(ActionLockConfig.MOVE))
            return;

        // Only a joystick walk that got past the turn-only branch recorded a direction, so a stop
        // is reported just for real movement.
        if (last_touchKey_x != 0 || last_touchKey_y != 0)
        {
            if (ac.getCanDoAction(ActionLockConfig.DO))
            {
                forceUpdate(0);
            }
            // isEnd true bypasses the send throttle, so the final position always reaches the
            // server.
            sendCurPointToServer(currentPoint, true);
            stopMoveSound();

            clearCurTaskIdRecord();
        }
        last_touchKey_x = 0;
        last_touchKey_y = 0;
    }

    //摇杆唤起移动
    private void onJoyMove(object objData)
    {
        //藏宝图
        if(GlobalVar.isActing == true)
        {
            return;
        }

        //防止停下瞬间还移动
        if(Time.realtimeSinceStartup - _lastStopTime < 1)
        {
            ac.disableActionState(ActionLockConfig.WALK);
            return;
        }

        if (!anData.getBuffCanDo(BuffVo.CANNOT_MOVE))
            return;

        HookControl.getInstance().resetControlTime(CommonConfig.getTempHookTime());

        //获取点击的方向
        Vector3 pos = Vector3.zero;
        // Two payload shapes arrive: a LuaTable with "pos" and "deltaTime" keys (deltaTime parsed
        // from its string form), or a JoystickData.
        float deltaTime = 0;
        if (objData is LuaTable)
        {
            pos = (Vector3)((LuaTable)objData)["pos"];
            deltaTime = float.Parse(((LuaTable)objData)["deltaTime"].ToString());
        }
        else
        {
            pos = ((JoystickData)objData).pos;
            deltaTime = ((JoystickData)objData).deltaTime;
        }

        // The stick's 2D y axis maps onto world z.
        float tx = pos.x;
        float tz = pos.y;


        if (Time.realtimeSinceStartup - PlayerData.getInstance().changeSceneTime < 1 || isMoveLimit())  //场景切换时，或者被第三方拉住了都不动
            return;

        if (GlobalVar.isMapLoading)
            return;

        // If the player is more than 10 units from the last point sent, local and server positions
        // have drifted. All actions are cleared and the player stops at once, without setting
        // _lastStopTime and without resetting the act.
        if (_lastSendPoints.Count > 0
            && Vector3.Distance(currentPoint, _lastSendPoints[_lastSendPoints.Count - 1]) > 10f)
        {
            clearAction(false);
            stopMove(true, false, false);
            return;
        }

        // Raised before the MOVE check, so listeners hear about stick use even when the player can
        // only turn.
        MsgUtil.callFunc("PLAYER_JOY_RUN");

        if (!ac.getCanDoAction(ActionLockConfig.MOVE))
            return;

        //不能移动时让人物转向
        if (!ac.getCanDoAction(ActionLockConfig.CHANGE_POS))
        {
            //让人物转向，该位置点不用寻路
            temp.Set(currentPoint.x + 20f * tx, 0, currentPoint.z + 20f * tz);
            // Turn-only branch: aim at a point 20 units along the stick and rotate by at most
            // turnSpeed per event. Every nonzero deltaDir falls into exactly one of the two sign
            // tests below. For example, dir 350 and dir1 10 give -340, which counts as positive,
            // so the player turns up through 0; dir 90 and dir1 60 with speed 10 give 80.
            float dir = _currDir;
            float dir1 = MathUtil.getDirectionByPoint(currentPoint, temp);
            float deltaDir = dir1 - dir;

            float turnSpeed = CommonConfig.getSkillTurnSpeed();

            if ((0.0 < deltaDir && deltaDir < 180.0) || deltaDir < -180.0)
            {
                if (Math.Abs(deltaDir) < turnSpeed)
                {
                    direction = dir1;
                }
                else
                {
                    direction = dir + turnSpeed;
                }
            }
            if ((0.0 > deltaDir && deltaDir >= -180.0) || deltaDir >= 180.0)
            {
                if (Math.Abs(deltaDir) < turnSpeed)
                {
                    direction = dir1;
                }
                else
                {
                    direction = dir - turnSpeed;
                }
            }

            // Rotation is sent to the server at most once per SEND_PATH_JOY_INTERVAL.
            if (Time.realtimeSinceStartup - lastJoyRotTime > SEND_PATH_JOY_INTERVAL)
            {
                lastJoyRotTime = Time.realtimeSinceStartup;
                MsgUtil.callFunc("PLAYER_CHANGE_ROT", direction);
            }

            return;
        }

        last_touchKey_x = tx;
        last_touchKey_y = tz;

        // The joystick overrides click pathing: FIND_PATH ends, and both the walk path and the
        // sent points are discarded.
        ac.disableActionState(ActionLockConfig.FIND_PATH);
        walkingPath.Clear();
        _lastSendPoints.Clear();

        // The step length is speed times frame time, and v rescales the stick vector to that
        // length. For example, speed 300 and deltaTime 0.02 give len 6; a stick of (0.6, 0.8) then
        // moves (3.6, 4.8).
        var len = (float)(anData.actSpeed * deltaTime);
        var v = len / Mathf.Sqrt(tx * tx + tz * tz);

        temp.Set(currentPoint.x + v * tx, 0, currentPoint.z + v * tz);
        faceTarget(temp, false); //先转向

        // A null cell means the step would leave the walkable mesh, and the sliding logic below
        // takes over.
        CrossPlaneData cData = Scene3DControl.getInstance().getCellByPos(temp, 500);

        //如果不能移动，写一个法线反弹机制
        if (cData == null)
        {
            var _v = new Vector3(tx, 0, tz);
            // Finds a cell to cast from: first 2 stick-lengths behind the player, then four
            // diagonal offsets of 2.12 on each axis, then the current point itself.
            var _abc = new Vector3(currentPoint.x - _v.x * 2, currentPoint.y, currentPoint.z - _v.z * 2);

            CrossPlaneData _cData_abc = Scene3DControl.getInstance().getCellByPos(_abc, 500);

            if (_cData_abc == null)
            {
                float[] _v1 = new float[] { 2.12f, 2.12f, -2.12f, -2.12f };
                float[] _v2 = new float[] { 2.12f, -2.12f, 2.12f, -2.12f };

                for (int i = 0; i < 4; i++)
                {
                    _abc.Set(currentPoint.x + _v1[i], currentPoint.y, currentPoint.z + _v2[i]);
                    _cData_abc = Scene3DControl.getInstance().getCellByPos(_abc, 500);

                    if (_cData_abc != null)
                    {
                        break;
                    }
                }
            }

            if (_cData_abc == null)
            {
                _abc = currentPoint;
                _cData_abc = Scene3DControl.getInstance().getCellByPos(_abc, 500);
            }

            if (_cData_abc != null)
            {
                var line_ray = Scene3DControl.getInstance().rayCrossLastLine(_abc, _cData_abc.cell,
                    _v,
                    len);
                var line_ray_right = Scene3DControl.getInstance().rayCrossLastLine(_abc, _cData_abc.cell, _v,
                    len);
                var line_ray_left = Scene3DControl.getInstance().rayCrossLastLine(_abc, _cData_abc.cell, _v,
                    len);

                var lines = new List<Line2D>();
                // addToLineList skips nulls and duplicate edges, so each boundary line is tested
                // once.
                addToLineList(lines, line_ray);
                addToLineList(lines, line_ray_right);
                addToLineList(lines, line_ray_left);

                // For the first crossed edge the step lies outside of (positive dot with its
                // normal), the step is pushed back along the normal by that amount, so it slides
                // along the edge.
                for (int i = 0; i < lines.Count; i++)
                {
                    var normal = MathUtil.getLineNormal(lines[i].pointA, lines[i].pointB);
                    temp2.Set(temp.x - lines[i].pointA.x, 0, temp.z - lines[i].pointA.z);
                    var dot = normal.x * temp2.x + normal.z * temp2.z;
                    if (dot > 0)
                    {
                        temp.x -= normal.x * dot;
                        temp.z -= normal.z * dot;
                        break;
                    }
                }

                // The slide is computed in xz only, so the original height is restored before the
                // cell is looked up again.
                temp.y = currentPoint.y; //还是用原来的高度

                cData = Scene3DControl.getInstance().getCellByPos(temp, 500);
            }
        }


        if (ac.getCanDoAction(ActionLockConfig.DO))
        {
            forceUpdate(1);
        }
        if (cData != null)
        {
            var newP = cData.pos;

            // Blocking walls from the map config clamp the step to the cell at the crossing point,
            // or keep the player in place if no cell is found there.
            var check = checkCrossWall(currentPoint, newP);

            if (check.cWall)
            {
                cData = Scene3DControl.getInstance().getCellByPos(check.wallPoint, 500);

                if (cData == null)
                {
                    newP.Set(currentPoint.x, currentPoint.y, currentPoint.z);
                }
                else
                {
                    newP.Set(cData.pos.x, cData.pos.y, cData.pos.z);
                }
            }

            // The position is applied locally before any server send; setPosPoint also raises the
            // exit, jump and teleport checks.
            setPosPoint(newP.x, newP.y, newP.z);

            // MOVE is checked again after the position update, before WALK is set and a batch is
            // sent.
            if (!ac.getCanDoAction(ActionLockConfig.MOVE))
                return;


            ac.setActionState(ActionLockConfig.WALK, false, true, true, true, true, true, true, -1f);

            // Throttled by JOY_SEND_PATH_LEN on the shared timestamp. If getJoyPath returns no
            // points because its first probe left the mesh, the applied position is sent instead.
            if (Time.realtimeSinceStartup - _lastSendPathTime >= JOY_SEND_PATH_LEN)
            {
                _lastSendPathTime = Time.realtimeSinceStartup;
                var rp = getJoyPath(tx, tz);
                if (rp.pointArr.Count == 0)
                {
                    rp.pointArr.Add(new Vector3(newP.x, newP.y, newP.z));
                }
                MsgUtil.callFunc("PLAYER_MOVE", rp);
            }
        }
    }

    private void addToLineList(List<Line2D> list,Line2D line)
    {
        // Null lines are ignored and lines that isSameLine matches are not added twice.
        if (line != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if(list[i].isSameLine(line))
                {
                    return;
                }
            }
            list.Add(line);
        }
    }

    public void rotateAroundOrigin(float angle, Vector3 p)
    {
        var _x = (float)Math.Cos(angle) * p.x - (float)Math.Sin(angle) * p.z;
        var _z = (float)Math.Sin(angle) * p.x + (float)Math.Cos(angle) * p.z;
        p.x = _x;
        p.z = _z;
        return;
    }

    //获取摇杆移动固定长度点
    private BlockPlayerMove getJoyPath(float tx, float tz)
    {
        // Simulates the stick forward from the current point in SEND_PATH_JOY_INTERVAL steps until
        // JOY_SEND_PATH_LEN seconds are covered; each step is speed × interval long. Only the
        // final point is returned.
        BlockPlayerMove blockData = new BlockPlayerMove();
        blockData.isEnd = false;
        var arr = blockData.pointArr = new List<Vector3>();

        float len = 0f;
        Vector3 p = new Vector3(currentPoint.x, currentPoint.y, currentPoint.z);

        while (len < JOY_SEND_PATH_LEN)
        {
            len += SEND_PATH_JOY_INTERVAL;

            var _len = (float)((anData.actSpeed) * SEND_PATH_JOY_INTERVAL); //寻路长度

            var v = _len / Mathf.Sqrt(tx * tx + tz * tz);

            Vector3 np = new Vector3(p.x + v * tx, p.y, p.z + v * tz);

            var npCData = Scene3DControl.getInstance().getCellByPos(np, 500);
            // If a probe leaves the mesh, the batch is returned empty, because points are only
            // added after the loop.
            if (npCData == null || npCData.cell == null)
            {
                return blockData;
            }

            var points = new Vector2[] { npCData.cell.pointA, npCData.cell.pointB, npCData.cell.pointC };
            Vector2 normal, tv;

            tv = new Vector2();
            for (int i = 0; i < 3; i++)
            {
                // links[i] == -1 marks an edge with no neighbour cell, running from points[i] to
                // points[(i+1)%3]. The first such edge with a negative dot pushes the probe back
                // along its normal.
                if (npCData.cell.links[i] == -1)
                {
                    normal = MathUtil.getLineNormal((Vector3)points[i], (Vector3)points[(i + 1) % 3]);
                    tv.Set(np.x - points[i].x, np.y - points[i].y);
                    float dot = MathUtil.dotVector2(normal, tv);
                    if (dot < 0)
                    {
                        np.x -= normal.x * dot;
                        np.y -= normal.y * dot;
                        break;
                    }
                }
            }

            npCData = Scene3DControl.getInstance().getCellByPos(np, 500);

            // If the corrected probe is still off the mesh, the loop stops and p keeps the last
            // good position.
            if (npCData == null)
                break;

            p = npCData.pos;
        }

        arr.Add(p);

        return blockData;
    }

    public override void setPosPoint(float px, float py, float pz, bool toLand = true)
    {
        base.setPosPoint(px, py, pz, toLand);

        // Safe-area state is an int; each change shows one of four LanUtil texts, chosen by the
        // new state and, when leaving to 0, by the old one.
        int curIsInSafe = Scene3DControl.getInstance().isInSafeArea(_currentPoint);

        if(curIsInSafe != isInSafeArea)
        {
            //浮动提示进入安全区，或者离开安全区
            if (curIsInSafe == 0)
            {
                if(isInSafeArea == 1)
                {
                    OperateAlert.show(LanUtil.getValue(107495));
                }
                else
                {
                    OperateAlert.show(LanUtil.getValue(110043));
                }
            }
            else if (curIsInSafe == 1)
            {
                OperateAlert.show(LanUtil.getValue(107494));
            }
            else
            {
                OperateAlert.show(LanUtil.getValue(110042));
            }

            isInSafeArea = curIsInSafe;
        }

        //更新UI位置
        LuaFunction fun = LuaManager.getInstance().getFuntion("setMyPos");
        // The Lua map position update is throttled to once per 0.5 seconds through setPosTime.
        if (Time.realtimeSinceStartup - setPosTime > 0.5f && fun != null)
        {
            setPosTime = Time.realtimeSinceStartup;
            fun.Call(px, py, pz, data.dir);
            fun.Dispose();
        }

        // Raised on every position update, including each joystick step.
        MsgUtil.callFunc("CheckEixt"); //检查过地图格子
        MsgUtil.callFunc("CheckJump"); //检查过跳点
        MsgUtil.callFunc("CheckTeleport"); //检查过传送点
    }

    //移动到物体位置
    public Vector3 moveTo(ThingPlayer obj, ArriveActionVo actionVo = null)
    {
        // Walks to the thing's position at the time of the call; later movement of the thing is
        // not followed.
        return moveTo(obj.currentPoint, actionVo);
    }

    /// <summary>
    /// The walk to a path link's entry, read from its own kind's table (jump 1, teleport 2).
    /// </summary>
    private static MoveArriveAction moveToLinkEntry(LinkStruct link)
    {
        if (link.type == 1)
        {
            var nextjdata = MapDivider.instance.getJumpPointData(link.jumpPointKey);
            return new MoveArriveAction(nextjdata.posX, nextjdata.posY, nextjdata.posZ);
        }
        // Any link type other than 1 is read as a teleport point.
        var nexttdata = MapDivider.instance.getTeleportPointData(link.jumpPointKey);
        return new MoveArriveAction(nexttdata.posX, nexttdata.posY, nexttdata.posZ);
    }

    //移动到固定位置
    public Vector3 moveTo(Vector3 target, ArriveActionVo actionVo = null)
    {
        // Returns Vector3.zero when no move is started. Otherwise it returns the point the first
        // walk heads for, which with links is the first link's entry, not target.
        if (ac.isDoingAction(ActionLockConfig.JUMP)) //正在跳跃时不能触发寻路
        {
            return Vector3.zero;
        }

        if (!anData.getBuffCanDo(BuffVo.CANNOT_MOVE))
        {
            return Vector3.zero;
        }

        // When ac.getCanDoAction(JUMP) is false, the request is stored for frameScript unless a
        // skill is being released, and target is returned even though nothing moves yet.
        if (!ac.getCanDoAction(ActionLockConfig.JUMP))
        {
            //是否释放技能，不需要纠正
            if (!ac.isDoingAction(ActionLockConfig.RELEASE_SKILL))
            {
                delayMoveTarget = new DelayMoveTarget();
                delayMoveTarget.targetPos = target;
                delayMoveTarget.aav = actionVo;
            }
            return target;
        }

        var checkValue = LuaManager.getInstance().getTable("DataCenter");
        // With the Lua DataCenter.moveTest flag set, the raw target goes to PLAYER_TEST_MOVE and
        // no local pathing runs.
        var moveTest = checkValue["moveTest"] != null && (bool)checkValue["moveTest"];
        checkValue.Dispose();

        //测试 走 目标点纠正 的移动方式
        if (moveTest)
        {
            var rp = new BlockPlayerMove();
            rp.pointArr = new List<Vector3>();
            rp.pointArr.Add(target);
            MsgUtil.callFunc("PLAYER_TEST_MOVE", rp);
            return target;
        }

        var cCData = Scene3DControl.getInstance().getRoundCellByPos(target, 500);
        if (cCData == null)
        {
            //把物体和目标点连成直线，然后从目标点开始寻找，直到找到可以寻路的点
            var dir = target - currentPoint; //临时方向
            dir.Normalize();
            var rayList = Scene3DControl.getInstance().getRayPointList(currentPoint, dir);
            if (rayList == null || rayList.Count <= 1)
            {
                return Vector3.zero;
            }

            var ccData = Scene3DControl.getInstance().getRoundCellByPos(rayList[rayList.Count - 1].p, 500);
            if (ccData == null)
            {
                return Vector3.zero;
            }

            target = ccData.foundPos;//重置 目标点
            cCData = ccData;
        }

        if (cCData.cell == null)
        {
            return Vector3.zero;
        }

        //起始点获取
        var startPos = currentPoint;
        var sCData = Scene3DControl.getInstance().getRoundCellByPos(startPos, 500);
        if (sCData == null)
        {
            return Vector3.zero;
        }

        // MapDivider returns the jump and teleport links between the two areas; an empty result
        // means a plain walk reaches the target.
        var path = MapDivider.instance.findPath(sCData.cell.areaId, cCData.cell.areaId);

        if (path == null || path.Count == 0)
        {
            return doMove(target, actionVo);
        }

        ArriveActionVo nextAvo = null;

        float sx = 0f;
        float sy = 0f;
        float sz = 0f;

        MoveArriveAction mEndAvo = null;

        // Built from the last link back to the first, so each action's next already exists. For
        // path [jump A, teleport B], the result is: walk to A's entry, jump A, walk to B's entry,
        // teleport B, walk to target, then actionVo.
        for (int i = path.Count - 1; i >= 0; i--)
        {
            LinkStruct iterm = path[i];
            ArriveActionVo avo = null;
            if (iterm.type == 1)
            {
                var jumpPData = MapDivider.instance.getJumpPointData(iterm.jumpPointKey);

                avo = new JumpArriveAction(new Vector3(jumpPData.targetX, jumpPData.targetY, jumpPData.targetZ), jumpPData.id);
                avo.range = jumpPData.r;

                //如果是第一个跳，终点不用设置
                if (i == path.Count - 1)
                {
                    mEndAvo = new MoveArriveAction(target.x, target.y, target.z);
                    mEndAvo.next = actionVo;
                }
                else if (nextAvo != null)
                {
                    var link = path[i + 1];
                    // Between links, the walk goes to the following link's entry point, taken from
                    // that link's own table.
                    mEndAvo = moveToLinkEntry(link);
                    mEndAvo.next = nextAvo;
                    nextAvo = null;
                }

                avo.next = mEndAvo;

                //是否有中间跳点
                if(jumpPData.midPoints != null && jumpPData.midPoints.Count > 0)
                {
                    var curAvo = avo as JumpArriveAction;
                    // One JumpArriveAction is wrapped around the current head for each mid point,
                    // working from the last mid point back, so the first mid point is jumped to
                    // first.
                    for (int z = jumpPData.midPoints.Count - 1; z >= 0; z--)
                    {
                        curAvo = new JumpArriveAction(jumpPData.midPoints[z], 0, curAvo, false);
                    }
                    if(curAvo != null)
                    {
                        avo = curAvo;
                    }
                }

                //不用转向
                if (i == 0)
                {
                    sx = jumpPData.posX;
                    sy = jumpPData.posY;
                    sz = jumpPData.posZ;
                }
            }
            else
            {
                var tpPData = MapDivider.instance.getTeleportPointData(iterm.jumpPointKey);

                avo = new TeleportArriveAction(new Vector3(tpPData.targetX, tpPData.targetY, tpPData.targetZ), tpPData.id);
                avo.range = tpPData.r;

                //如果是第一个跳，终点不用设置
                if (i == path.Count - 1)
                {
                    mEndAvo = new MoveArriveAction(target.x, target.y, target.z);
                    mEndAvo.next = actionVo;
                }
                else if (nextAvo != null)
                {
                    var link = path[i + 1];
                    mEndAvo = moveToLinkEntry(link);
                    mEndAvo.next = nextAvo;
                    nextAvo = null;
                }

                avo.next = mEndAvo;

                //不用转向
                if (i == 0)
                {
                    sx = tpPData.posX;
                    sy = tpPData.posY;
                    sz = tpPData.posZ;
                }
            }
            nextAvo = avo;
        }

        //设置起始点
        return doMove(new Vector3(sx, sy, sz), nextAvo);
    }

    //寻路
    private Vector3 doMove(Vector3 t, ArriveActionVo actionVo = null)
    {
        // Within 12 units, no walk is started: the action runs at once through arriveTarget.
        if (Vector3.Distance(currentPoint, t) < 12f)
        {
            _actionVo = actionVo;
            arriveTarget();
            return t;
        }

        List<Vector3> path = null;

        // If the new heading differs from the last sent direction by more than 60 degrees (dot
        // below 0.5), the new path starts at the last sent point and is prefixed with the sent
        // points, so the walk stays consistent with what the server holds; a failed search here
        // returns zero.
        if (_lastSendPoints.Count > 0)  //判断当前方向，寻路
        {
            var tDir = t - currentPoint;
            tDir.y = 0;
            tDir.Normalize();

            var tempDir = _lastSendPoints[_lastSendPoints.Count - 1] - currentPoint;
            tempDir.y = 0;
            tempDir.Normalize();


            if(Vector3.Dot(tDir, tempDir) < 0.5f)
            {
                var tPath = Scene3DControl.getInstance().findPath(_lastSendPoints[_lastSendPoints.Count - 1], t);
                //合并点
                int i = 0;

                path = new List<Vector3>();
                for (i = 0; i < _lastSendPoints.Count; i++)
                {
                    path.Add(_lastSendPoints[i]);
                }

                if (tPath != null)
                {
                    for (i = 0; i < tPath.Count; i++)
                    {
                        path.Add(tPath[i]);
                    }
                }
                else
                {
                    return Vector3.zero;
                }
            }
        }

        if(path == null)
        {
            path = Scene3DControl.getInstance().findPath(currentPoint, t);
        }

        // At least two points are needed; the first is dropped and _actionVo is replaced only when
        // a walk actually starts.
        if (path != null && path.Count > 1)
        {
            _actionVo = actionVo;
            path.RemoveAt(0);
            this.walking(path);
            return t;
        }
        else
        {
            return Vector3.zero;
        }
    }

    /// <summary>
    /// Holds the teleport's action from teleportTo until OnCompleteTeleport puts it back into
    /// _actionVo.
    /// </summary>
    private ArriveActionVo _tempActionVo;

    protected override void PlayDeadEffect(bool showRelive = true)
    {
        base.PlayDeadEffect(showRelive);
        ac.disableActionState(ActionLockConfig.DO);
        // The revive window opens only when showRelive is set and the scene's config does not set
        // noRelive to 1.
        if (MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id).noRelive != 1)  //瞬止点不会弹出复活窗口
        {
            if (showRelive)
            {
                //弹出复活窗口
                LuaFunction fn = LuaManager.getInstance().getFuntion("c_showReviveWindow");
                if (fn != null)
                {
                    fn.Call();
                    fn.Dispose();
                }
            }
        }

        // Death stops the player immediately and drops the whole action chain.
        stopMove(true);
        clearAction(false);
    }

    protected override void animalMove(float deltaTime = 0)
    {

        base.animalMove(deltaTime);

        // While KONGJU is active, each time the player stands still a new target is chosen up to
        // 200 units from kongJuStartPos on x and z, in the current cell's area, with up to 101
        // tries. KONGJU is then set again so the next stop picks another target.
        if(curAction == (int)AceAction.Stand && ac.isDoingAction(ActionLockConfig.KONGJU))
        {
            ac.disableActionState(ActionLockConfig.KONGJU);

            //4米以内随机点
            var _sCData = Scene3DControl.getInstance().getCellByPos(currentPoint, 500);
            CrossPlaneData _cCData = null;
            int tryTimes = 0;
            do {
                Vector3 _target = new Vector3(kongJuStartPos.x + UnityEngine.Random.Range(-200, 200), kongJuStartPos.y, kongJuStartPos.z + UnityEngine.Random.Range(-200, 200));
                _cCData = Scene3DControl.getInstance().getCellByPos(_target, 100, _sCData.cell.areaId);
                tryTimes++;
            }
            while (_cCData == null && tryTimes <= 100);

            if(_cCData != null)
            {
                moveTo(_cCData.pos);
            }

            ac.setActionState(ActionLockConfig.KONGJU, false, false, false, false, true, false, true, -1f);
        }

        if (ac.isDoingAction(ActionLockConfig.FIND_PATH))
        {
            var now = Time.realtimeSinceStartup;  //每隔SEND_PATH_LEN秒寻路
            // Every SEND_PATH_INTERVAL the next slice of walkingPath is sent. For example, speed
            // 300 and SEND_PATH_LEN 0.3 send the next 90 units, and those points become
            // _lastSendPoints.
            if (now - _lastSendPathTime >= SEND_PATH_INTERVAL)
            {
                _lastSendPathTime = now;

                var moveLen = (float)(anData.actSpeed * SEND_PATH_LEN); //寻路长度
                var rp = getPathByLen(moveLen);//寻路结果
                _lastSendPoints.Clear();
                for (int i = 0; i < rp.pointArr.Count; i++)
                {
                    _lastSendPoints.Add(rp.pointArr[i]);
                }

                MsgUtil.callFunc("PLAYER_MOVE", rp);
            }
            CamFollowBackManager.getInstance().onCheckStartCamMove(usData.isFightAct);
        }

        if (ac.isDoingAction(ActionLockConfig.WALK))
        {
            CamFollowBackManager.getInstance().checkStartMove(false);
        }
    }

    protected override void animalMoveToPoint(Vector3 t)
    {
        //测试目标点是否穿墙
        var check = checkCrossWall(currentPoint, t);
        bool cWall = false;

        if (check.cWall)
        {
            CrossPlaneData cData = Scene3DControl.getInstance().getCellByPos(check.wallPoint, 500);

            if (cData == null)
            {
                t.Set(currentPoint.x, currentPoint.y, currentPoint.z);
            }
            else
            {
                t.Set(cData.pos.x, cData.pos.y, cData.pos.z);
            }
            cWall = true;
        }
        else
        {
            CrossPlaneData cData = Scene3DControl.getInstance().getRoundCellByPos(t, 500, -1);
            if (cData != null)
            {
                //调整目标点高度
                t.y = cData.foundPos.y;
            }
        }

        setPosPoint(t.x, t.y, t.z);

        if (cWall)  //穿墙后停止移动
        {
            stopMove(true);
        }
    }

    /// <summary>
    /// Timestamp for the 0.5-second throttle on the Lua position update in setPosPoint.
    /// </summary>
    private float setPosTime = 0;

    //寻找终点
    protected BlockPlayerMove getPathByLen(float moveLen)
    {
        // Walks walkingPath from the current point, using up moveLen. Each waypoint fully reached
        // is added, and the last point is cut short to the leftover length. Expects walkingPath to
        // hold at least one point.
        BlockPlayerMove blockData = new BlockPlayerMove();
        blockData.isEnd = false;
        var arr = blockData.pointArr = new List<Vector3>();

        Vector3 footingPoint = new Vector3(_currentPoint.x, _currentPoint.y, _currentPoint.z);  //目标点

        var index = 0;
        while (moveLen > 0)
        {
            var pt = walkingPath[index];  //锚点
            var v = pt - footingPoint;
            v.y = 0;

            var d = (float)Math.Sqrt(v.x * v.x + v.z * v.z);  //锚点间距离

            // checkArriveTarget tests the path's final point, so an action with a wide enough
            // range ends the batch at once, even at index 0.
            if (checkArriveTarget(walkingPath, footingPoint, index))
            {
                blockData.isEnd = true;
                break;
            }

            //用剩余距离剪
            if (d >= moveLen)
            {
                // Example: from (0,0) with path [(30,0),(100,0)] and moveLen 90, (30,0) is added
                // with 60 left, then 60/70 of the way to (100,0) gives (90,0). v.y is 0, so a cut
                // point keeps the footing height.
                v *= moveLen / d;
                var p = new Vector3(footingPoint.x + v.x, footingPoint.y + v.y, footingPoint.z + v.z);
                arr.Add(p);

                blockData.lsatX = p.x;
                blockData.lsatY = p.y;
                blockData.lsatZ = p.z;
                break;
            }
            moveLen -= d;

            arr.Add(pt);
            footingPoint.Set(pt.x, pt.y, pt.z);

            blockData.lsatX = pt.x;
            blockData.lsatY = pt.y;
            blockData.lsatZ = pt.z;

            index++;

            if (walkingPath.Count == index)
            {
                // Reaching the end of walkingPath marks the batch as final even if length remains.
                blockData.isEnd = true;
                break;
            }
        }

        return blockData;
    }

    //到达终点的处理
    protected override void arriveTarget()
    {
        // The sent points are cleared so a later stopMove or doMove does not treat the old batch
        // as pending.
        _lastSendPoints.Clear();
        //调用动作
        var t = _actionVo;
        // _actionVo is cleared before exce runs, so an action that starts the next move can store
        // its own follow-up without being overwritten.
        _actionVo = null;
        if (t != null)
        {
            t.exce(this);
        }
        else
        {
            MsgUtil.callFunc("MOVE_END");
        }
    }

    public ArriveActionVo actionVo { get { return _actionVo; } }

    public void clearAction(bool notJump = false)
    {
        // The fight controller's queued skill is cleared in every case.
        fightControl.forceClearNextSkill();

        // With notJump false, the whole chain is dropped. With true, a chain that starts with
        // jumps keeps only that leading run; for example, Jump→Jump→Move→Teleport is cut to
        // Jump→Jump. Any other chain is dropped.
        if (!notJump)
        {
            _actionVo = null;
            return;
        }

        if (_actionVo != null)
        {
            //如果是跳跃的回调，不清理
            if(_actionVo is JumpArriveAction)
            {
                var avo = _actionVo as ArriveActionVo;
                while(avo.next != null)
                {
                    if(!(avo.next is JumpArriveAction))
                    {
                        break;
                    }
                    avo = avo.next;
                }

                avo.next = null;
            }
            else
            {
                _actionVo = null;
            }
        }
    }

    protected override bool checkArriveTarget(List<Vector3> arr, Vector3 checkPoint, int index)
    {
        // Without an action, a path never ends early; otherwise it ends within the action's range
        // in xz, and only if a direct walk from the final point to the player is possible.
        if (_actionVo == null) return false;
        float range = _actionVo.range;

        //目标点距离
        if (Vector2.Distance(new Vector2(checkPoint.x, checkPoint.z), new Vector2(arr[arr.Count - 1].x, arr[arr.Count - 1].z)) > range)
        {
            return false;
        }

        if (!Scene3DControl.getInstance().CanWalkThePath(arr[arr.Count - 1], _currentPoint))
        {
            return false;
        }

        return true;
    }

    private bool isMoveLimit()
    {
        // Zero means no limit; otherwise movement stays blocked for 2 seconds after stopMoveTime.
        return stopMoveTime != 0 && (Time.realtimeSinceStartup - stopMoveTime) < 2;
    }

    public struct WallCrossPoint
    {
        /// <summary>
        /// False when the map has no walls or none is crossed; wallPoint is only meaningful when
        /// this is true.
        /// </summary>
        public bool cWall;
        public Vector3 wallPoint;
    }

    //判断是否跨越了碰撞
    public WallCrossPoint checkCrossWall(Vector3 sp,Vector3 ep)
    {
        WallCrossPoint wallPoint = new WallCrossPoint();

        var mapData = MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id);
        var rData = PlayerData.getInstance().data;

        if (mapData != null && mapData.wallList.Count > 0)
        {
            float minD = int.MaxValue;
            bool tCross = false;
            Vector3 tpoint = new Vector3();

            for (int i = 0; i < mapData.wallList.Count; i++)
            {
                // Walls that the player data reports as cleared for their roleId are skipped; of
                // the rest, the crossing closest to sp wins.
                if (!rData.isWallClear(mapData.wallList[i].roleId))
                {
                    Vector3 crossPoint = new Vector3();
                    if(mapData.wallList[i].lineCrossWall(sp,ep,ref crossPoint))
                    {
                        float d = Vector3.Distance(sp, crossPoint);
                        if(d < minD)
                        {
                            tCross = true;
                            minD = d;
                            tpoint = crossPoint;
                        }
                    }
                }
            }

            wallPoint.cWall = tCross;
            wallPoint.wallPoint = tpoint;
        }

        return wallPoint;
    }

    public void rushTo(Vector3 target, int cellIndex, ArriveActionVo actionVo = null, bool showEffect = false)
    {
        // The state goes to IDLE before the rush, and the action stored here runs when
        // OnCompleteRushing calls arriveTarget.
        usData.curState.setState(UserState.IDLE, true);
        setState(usData.curState);

        _actionVo = actionVo;

        Proto10400117 cmd = new Proto10400117();
        cmd.target_id = _data.roleId;

        // Coordinates are truncated to ints for the message.
        cmd.pixel_x = (int)target.x;
        cmd.pixel_y = (int)target.y;
        cmd.pixel_z = (int)target.z;
        cmd.attack_id = PlayerData.getInstance().data.roleId;
        cmd.skill_id = fightControl.curSkill;

        cmd.dart_type = 1;
        cmd.index = cellIndex;

        ConnectionManager.getInstace().getConnection(ConnType.GAME).sendMsg<Proto10400117>(cmd);

        // The local rush starts right after the server message is sent, without waiting for a
        // reply.
        Rush(target, 1, true, showEffect);

        stopMoveSound();
    }

    public void roleJumpTo(Vector3 jumpPoint, int index, int action = -1, ArriveActionVo actionVo = null, bool sendServer = true, int jumpSpeed = 400, int jumpAcc = 1100, bool fromJumpPoint = false)
    {
        // The action runs when OnCompleteJumping calls arriveTarget.
        _actionVo = actionVo;

        if (sendServer)
        {
            var cmd = new Proto10400113();
            cmd.action_type = 1;
            cmd.pixel_x = (int)jumpPoint.x;
            cmd.pixel_y = (int)jumpPoint.y;
            cmd.pixel_z = (int)jumpPoint.z;

            // The cell index is added when a cell is found at the truncated point; the command
            // goes out through the PLAYER_MAP_JUMP event rather than directly.
            var cData = Scene3DControl.getInstance().getRoundCellByPos(cmd.pixel_x, cmd.pixel_y, cmd.pixel_z, 500);
            if (cData != null)
            {
                cmd.cell_index = cData.cell.index;
            }

            MsgUtil.callFunc("PLAYER_MAP_JUMP", cmd);
        }

        jumpTo(jumpPoint, jumpSpeed, jumpAcc, action, false, fromJumpPoint);
    }

    public override void jumpTo(Vector3 jumpPoint, float jumpSpeed = 600f, float jumpAcc = 700f, int action = -1, bool stillJump = false, bool fromJumpPoint = false, bool toLand = true, int jumpEndAct = 0)
    {
        //修改了跳动速度
        base.jumpTo(jumpPoint, jumpSpeed, jumpAcc, action, stillJump, fromJumpPoint, toLand, jumpEndAct);

        //播声音

        AudioManager.play("yidong_2");

        stopMoveSound();
    }

    //获取跳点
    public Vector3 getJumpTargetPoint(float rang = 8f)
    {
        // direction is in degrees and becomes a unit vector of (cos, sin) on x and z.
        double r =  direction * Math.PI / 180;  //dir 的单位是角度
        var dirX = (float)Math.Cos(r);
        var dirZ = (float)Math.Sin(r);  //计算三角的临边 斜边 与对边
        Vector3 target = new Vector3();
        var j = rang;

        CrossPlaneData cData = Scene3DControl.getInstance().getRoundCellByPos(currentPoint, 500);

        int cAreaId = -1;
        if (cData != null)
        {
            cAreaId = cData.cell.areaId;
        }
        // Distances are tried from rang downward in 0.5 steps; with rang 8 that is 8, 7.5, ...,
        // 1.0, fifteen tries. The first point on the mesh is used.
        while (j > 0.5f)
        {
            float dx = j * dirX;
            float dz = j * dirZ;

            target.Set(currentPoint.x + dx, currentPoint.y, currentPoint.z + dz);

            var tcData = Scene3DControl.getInstance().getRoundCellByPos(target, 500);

            if (tcData != null)
            {
                //与玩家在同一宫格
                if(tcData.cell.areaId != cAreaId && cAreaId != -1)
                {
                    //找到离人物近一个的格子
                    Vector3 _cPoint = new Vector3(currentPoint.x + j * 0.7f * dirX, currentPoint.y, currentPoint.z + j * 0.7f * dirZ);
                    var _cCData = Scene3DControl.getInstance().getRoundCellByPos(_cPoint, 500);
                    if(_cCData != null && _cCData.cell.areaId == cAreaId)
                    {
                        Vector3 ep = checkJumpPoint(_cCData.pos);
                        // Ground height is sampled at 0.01 scale and multiplied back by 100.
                        ep.y = (float)MapUtil.GetGroundY(0.01f * ep, 0, 10000, 5) * 100;
                        return ep;
                    }
                }

                //检测穿墙
                var check = checkJumpPoint(tcData.pos);
                check.y = (float)MapUtil.GetGroundY(0.01f * check, 0, 10000, 5) * 100;

                return check;
            }
            j -= 0.5f;
        }
        // With no landing found, the player's own cell position is used after the wall check, and
        // the current point is used if even that cell is missing.
        if(cData != null)
        {
            var cpos = cData.pos;
            return checkJumpPoint(cpos);
        }

        return currentPoint;
    }

    private Vector3 checkJumpPoint(Vector3 v)
    {
        // Same wall clamp as in animalMoveToPoint, except the crossing cell is looked up with
        // getRoundCellByPos.
        var check = checkCrossWall(currentPoint, v);

        if (check.cWall)
        {
            CrossPlaneData cData = Scene3DControl.getInstance().getRoundCellByPos(check.wallPoint, 500);
            if (cData == null)
            {
                v.Set(currentPoint.x, currentPoint.y, currentPoint.z);
            }
            else
            {
                v.Set(cData.pos.x, cData.pos.y, cData.pos.z);
            }
        }

        return v;
    }

    //瞬移
    public override void teleportTo(Vector3 vec,ArriveActionVo actionVo = null)
    {
        _actionVo = actionVo;
        // Kept in a second field until OnCompleteTeleport restores it.
        _tempActionVo = actionVo;

        Proto10400111 cmd = new Proto10400111();
        cmd.scene_id = data.scene_id;
        cmd.pixel_x = (int)vec.x;
        cmd.pixel_y = (int)vec.y;
        cmd.pixel_z = (int)vec.z;
        cmd.client_type = 0;
        cmd.type = 1;

        // The server is told about the teleport before the local base teleport runs.
        ConnectionManager.getInstace().getConnection(ConnType.GAME).sendMsg<Proto10400111>(cmd);

        base.teleportTo(vec, actionVo);
    }

    public override void OnCompleteTeleport()
    {
        // The saved action is restored before the base completion runs.
        _actionVo = _tempActionVo;
        _tempActionVo = null;

        base.OnCompleteTeleport();
    }

    //只能摇杆和鼠标调用，发送当前的点数
    public void sendCurPointToServer(Vector3 p, bool isEnd)
    {
        var now = Time.realtimeSinceStartup;  //每隔SEND_PATH_LEN秒发送
        // isEnd bypasses the SEND_PATH_LEN throttle; either way the shared timestamp is updated.
        if ((now - _lastSendPathTime) >= SEND_PATH_LEN || isEnd)
        {
            _lastSendPathTime = now;
            BlockPlayerMove blockData = new BlockPlayerMove();
            blockData.isEnd = isEnd;
            blockData.pointArr = new List<Vector3>();
            blockData.pointArr.Add(p);
            MsgUtil.callFunc("PLAYER_MOVE", blockData);
        }
    }

    //声音播放优化
    private void stopMoveSound()
    {
        // Stops the walk and swim sound loops and forgets the last move sound.
        AudioManager.stop(3, "yidong_1");
        AudioManager.stop(3, "yidong_4");
        AudioManager.stop(3, "yidong_3");

        //停播游泳声音
        AudioManager.stop(3, "dongzuo_youyong");

        lastMoveSoundStr = null;
    }

    //开始走路
    public override void walking(List<Vector3> paths)
    {
        base.walking(paths);

        // Tells the camera follow manager that movement has started.
        CamFollowBackManager.getInstance().checkStartMove(true);
    }

    //停止走路
    public override void stopMove(bool isNow, bool resetStopTime = true, bool resetAct = true)
    {
        //藏宝图
        if (GlobalVar.isActing == true)
        {
            return;
        }

        //如果摇杆上有点，发给服务器调用停止
        if (isNow)
        {
            // An immediate stop may start the 1-second joystick lockout and drops the sent points,
            // so the base stop below always runs.
            if (resetStopTime)
            {
                _lastStopTime = Time.realtimeSinceStartup;
            }
            _lastSendPoints.Clear();
        }

        if (_lastSendPoints.Count == 0)
        {
            base.stopMove(isNow, resetStopTime, resetAct);
        }
        else
        {
            //如果和蒙版离的很近，直接调用服务器也没问题
            if (MathUtil.getDistanceByTwoPoint(_lastSendPoints[_lastSendPoints.Count - 1].x, _lastSendPoints[_lastSendPoints.Count - 1].z, currentPoint.x, currentPoint.z) < 5f)
            {
                base.stopMove(isNow, resetStopTime, resetAct);
            }
            else
            {
                walkingPath.Clear();

                for (int i = 0; i < _lastSendPoints.Count; i++)
                {
                    walkingPath.Add(_lastSendPoints[i]);
                }
            }
        }

        // The task record, camera and sound are reset on every stop that is not ignored.
        clearCurTaskIdRecord();

        CamFollowBackManager.getInstance().checkStartMove(false);

        stopMoveSound();
    }

    /// <summary>
    /// 由于角色开始走路或者停止走路时，都要执行该函数，因此，我们再次将该函数提取出来。
    /// </summary>
    private void clearCurTaskIdRecord()
    {
        // Does nothing if the Lua function is absent.
        LuaFunction fun = LuaManager.getInstance().getFuntion("c_clearExcutingTaskId");
        if (fun != null)
        {
            fun.Call();
            fun.Dispose();
        }
    }

    public void startCollect(long targetId)
    {
        // A repeat request for the target already being collected is ignored.
        if (targetId.Equals(PlayerData.getInstance().collectId))
        {
            return;
        }

        var obj = ThingUtil.instance.getThingById(targetId) as AnimalPlayer;
        if (obj != null)
        {
            var mData = obj.data as MonsterData;

            // Targets whose data is marked as not collectable are skipped without a message.
            if (mData.canNotBeCollected)   //静止采集的物体
            {
                return;
            }

            //和lua虚拟机交互
            LuaFunction check = LuaManager.getInstance().getFuntion("c_checkCanCollectTarget");
            if (check != null)
            {
                string tip = check.Invoke<string, string, string>(targetId.ToString(), mData.objId.ToString());
                // A non-empty tip from Lua cancels the request and is shown to the player.
                if (tip != null && tip.Length > 0)
                {
                    OperateAlert.show(tip);
                    return;
                }

                check.Dispose();
            }

            // collectId is set before the server replies, so a repeated click on the same target
            // is ignored.
            PlayerData.getInstance().collectId = targetId;
            var cmd = new Proto10400010();
            cmd.id = targetId;

            ConnectionManager.getInstace().getConnection(ConnType.GAME).sendMsg<Proto10400010>(cmd);
        }
    }

    public void serverStartCollect(long targetId)
    {
        // Runs when the server confirms: DO is locked, the collect animation plays, and the
        // collect window opens with mode 1.
        ac.setActionState(ActionLockConfig.DO, true, true, true, true, true, true, true, -1f);
        forceUpdate((int)AceAction.Collect);

        var obj = (AnimalPlayer)ThingUtil.instance.getThingById(targetId);
        int fireworkId = LuaConfigUtil.getConfigInt("common", "firework_collect_id", "value");
        // Only the configured firework object plays its firework.
        if (obj != null && obj.anData.objId == fireworkId)
        {
            obj.playFirework();
        }

        var wData = WinParam.getWinParam("Lua_CollectWindow", 1, targetId);
        MsgUtil.callFunc("WIN_SHOW_HIDE", wData);
    }

    public void onCancelCollect(object o)
    {
        var con = ConnectionManager.getInstace().getConnection(ConnType.GAME);
        // Sends a BaseCmd with no body; the local teardown is in cancelCollect.
        var cmd = new BaseCmd(10400011);
        con.sendMsg<BaseCmd>(cmd);
    }

    public void cancelCollect()
    {
        // Local cancel: the firework stops, collectId resets and the window closes with mode 2.
        var obj = (AnimalPlayer)ThingUtil.instance.getThingById(PlayerData.getInstance().collectId);
        if (obj != null)
        {
            obj.cancelFirework();
        }

        PlayerData.getInstance().collectId = 0;
        cancelCollectState();
        var wData = WinParam.getWinParam("Lua_CollectWindow", 2);
        MsgUtil.callFunc("WIN_SHOW_HIDE", wData);
    }

    public void onEndCollect(object o)
    {
        // The event payload's string form must parse as a long, or long.Parse throws.
        var id = long.Parse(o.ToString());
        var cmd = new Proto10400003();
        cmd.goods_id = id;
        ConnectionManager.getInstace().getConnection(ConnType.GAME).sendMsg<Proto10400003>(cmd);
    }

    protected override void OnCompleteRushing()
    {
        base.OnCompleteRushing();

        // The rush locks are released before arriveTarget runs the next action in the chain.
        ac.disableActionState(ActionLockConfig.RUSH);
        ac.disableActionState(ActionLockConfig.SKILL);

        arriveTarget();
    }

    //角色跳跃结束
    public override void OnCompleteJumping()
    {
        base.OnCompleteJumping();

        // The jump locks and jump count are reset before the chain continues, so a following jump
        // is not blocked.
        ac.disableActionState(ActionLockConfig.JUMP);
        ac.disableActionState(ActionLockConfig.SKILL);

        fightControl.clearJumpCount();

        arriveTarget();
    }

    public bool roleCanMove()
    {
        return ac.getCanDoAction(ActionLockConfig.MOVE);
    }

    private void resetRoleShader()
    {
        // Only direct children of the avatar are changed; each one with a Renderer moves to the
        // shadow layer.
        int count = _avatar.transform.childCount;

        for (int i = 0; i < count; i++)
        {
            Renderer _avatarSMR = _avatar.transform.GetChild(i).GetComponent<Renderer>();

            if (_avatarSMR != null)
            {
                _avatarSMR.gameObject.layer = ShadowMananger.instance.shadowLayerIndex;
            }
        }

        onShaderLoaded();
    }
    private void onShaderLoaded()
    {
        if(_avatar == null)
        {
            return;
        }

        int count = _avatar.transform.childCount;

        for (int i = 0; i < count; i++ )
        {
            SkinnedMeshRenderer _avatarSMR = _avatar.transform.GetChild(i).GetComponent<SkinnedMeshRenderer>();

            if (_avatarSMR != null)
            {
                string _shaderName = _avatarSMR.material.shader.name;

                // Two source shader names map to RoleShader_Hide2 and all others to
                // RoleShader_Hide; Renderer.material gives each renderer its own material
                // instance.
                if(_shaderName.Contains("2Side_Alpha_Cutout_Custom_shader") || _shaderName.Contains("RoleShader2_Spec"))
                {
                    _avatarSMR.material.shader = ShaderMananger.getInstance().getShader("RoleShader_Hide2");
                }
                else
                {
                    _avatarSMR.material.shader = ShaderMananger.getInstance().getShader("RoleShader_Hide");
                }

                _avatarSMR.material.color = Color.white;

                _avatarSMR.material.renderQueue = 2500;
            }
        }
    }

    public override void startKongju(BuffVo buffVo)
    {
        base.startKongju(buffVo);

        // The stop is not immediate, so a pending sent batch can finish before wandering starts.
        stopMove(false);

        var _p = currentPoint;
        kongJuStartPos.Set(_p.x, _p.y, _p.z);
        // Arms KONGJU so animalMove picks a random target around kongJuStartPos each time the
        // player stands.
        ac.setActionState(ActionLockConfig.KONGJU, false, false, false, false, true, false, true, -1f);
    }

    public override void stopKongju()
    {
        base.stopKongju();
        ac.disableActionState(ActionLockConfig.KONGJU);

        //停止跑图
        stopMove(false);

        // Resets the start position to its unset value.
        kongJuStartPos.Set(-1, -1, -1);
    }

    public override void startBianXing(BuffVo buffVo)
    {
        base.startBianXing(buffVo);

        // The BIANXING lock is set after the base call and cleared in stopBianXing.
        ac.setActionState(ActionLockConfig.BIANXING, true, false, false, false, true, true, true, -1f);
    }

    public override void stopBianXing()
    {
        base.stopBianXing();

        ac.disableActionState(ActionLockConfig.BIANXING);
    }

    public float getMoveingLength()
    {
        if(walkingPath == null || walkingPath.Count == 0)
        {
            return 0;
        }

        // Straight-line distance to the final waypoint, not the length along the path; 0 when
        // there is no path.
        return Vector3.Distance(currentPoint, walkingPath[walkingPath.Count - 1]);
    }
}
