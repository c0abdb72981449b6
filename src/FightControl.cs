/*
 * Runs the local player's skill use, from the input check to a sent attack. useSkill checks fight
 * permission, action state and safe-area rules, or queues the skill while an attack is still
 * playing. _useSkill then throttles the call, finds the skill record and a target, and either
 * casts at once, starts a collection or hands off to doAttack, which casts in range or walks or
 * rushes toward the target. actSkill builds an AttackVO, picks the hit list by circle, fan or
 * line, sends it and plays it locally, then calls setAttackTime. That starts the repeating
 * onAttackTimer, which replays the queued skill when the next attack window opens and clears the
 * attack state once the action time has passed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class FightControl
{
    /// <summary>
    /// Length in seconds of the current attack action; isFighting stays true until _attackTime plus
    /// this value. setAttackTime sets it from the skill's action time, or to 0.1 for jump skills.
    /// </summary>
    private float lastTime = 0;
    /// <summary>
    /// Realtime of the last cast; -1 until the first cast, and both timing properties return false
    /// while it is -1.
    /// </summary>
    private float _attackTime = -1;
    /// <summary>
    /// Offset after _attackTime when another attack may start. It keeps the full action time even
    /// when lastTime is cut to 0.1 for jumps.
    /// </summary>
    private float nextAttackTime = -1;
    /// <summary>
    /// Combo step for base skills, kept between 1 and the skill's max_step by genActStep.
    /// </summary>
    private int _attack_step = 1;
    private RolePlayer _player;
    private float _lastClickTime = 0f;
    /// <summary>
    /// -1 until the first base skill; genActStep measures the gap from this value to decide whether
    /// the combo goes on.
    /// </summary>
    private float _lastBaseAttack = -1f;
    /// <summary>
    /// Filled by useSkill while an attack plays, replayed by endAction, and cleared by cancelFight
    /// and forceClearNextSkill.
    /// </summary>
    private int _nextSkill = 0; //临时储存，用于下一个技能
    public int curSkill = 0;
    /// <summary>
    /// _useSkill drops calls that come within 0.3 s of this time.
    /// </summary>
    private float _lastSendTime = -1; //上一次的攻击时间
    /// <summary>
    /// Stops onAttackTimer from being registered twice; onAttackTimer resets it when it removes
    /// itself.
    /// </summary>
    private bool isRunning = false;
    /// <summary>
    /// Thing kinds that the target searches accept; actSkill passes this list to all three search
    /// methods.
    /// </summary>
    protected List<int> _attackTypes;
    /// <summary>
    /// Raised by each jump-skill cast and by actJumpCount; canJump compares it with the configured
    /// maximum.
    /// </summary>
    private int _jumpCount = 0;
    
    public FightControl(RolePlayer player)
    {
        this._player=player;
        this._attackTypes = new List<int>() {AnKind.MONSTER,AnKind.USER};
    }

    /// <summary>
    /// Returns the live list, not a copy, so a caller that changes it changes which kinds actSkill
    /// can hit.
    /// </summary>
    public List<int> attackTypes
    {
        get
        {
            return this._attackTypes;
        }
    }

    public void resetStep()
    {
        _attack_step = 1;
    }

    bool canUseSkill()
    {
        return true;
    }
    /// <summary>
    /// Example: _attackTime 10.0 and lastTime 0.8 give true at realtime 10.5 and false from 10.8
    /// on.
    /// </summary>
    public bool isFighting
    {
        get
        {
            float t = Time.realtimeSinceStartup;
            if (_attackTime == -1) return false;
            if (t < _attackTime + lastTime) return true;
            return false;
        }
    }
    /// <summary>
    /// Example: _attackTime 10.0 and nextAttackTime 0.8 give false at 10.5 and true from 10.8 on;
    /// it stays true after that until the next cast.
    /// </summary>
    private bool canNextAttack
    {
        get
        {
            float t = Time.realtimeSinceStartup;
            if (nextAttackTime == -1) return false;
            if(t >= _attackTime + nextAttackTime) return true;
            return false;
        }
    }

    /// <summary>
    /// Set from the skill's time_stop flag in setAttackTime and cleared when onAttackTimer ends the
    /// fight.
    /// </summary>
    private bool timeToStop = false;

    // 使用技能
    public void useSkill(int id, long setTarget, bool isAuto, bool findWhenOutRange = true)
    {
        if (!canUseSkill())
        {
            LuaUtil.log("! canUseSkill");
            return;
        }
        if (!_player.anData.getBuffCanDo(AnState.CAN_FIGHT))
        {
            LuaUtil.log("! getBuffCanDo CAN_FIGHT");
            return;
        }
        if (!_player.ac.getCanDoAction(ActionState.ATTACK))
        {
            LuaUtil.log("! getCanDoAction CAN_FIGHT");
            return;
        }
        if (this.isFighting)
        {
            LuaUtil.log("isFighting true");
            _nextSkill = id;
            _lastClickTime = Time.realtimeSinceStartup;
            return;
        }

        //1.手动点击确定攻击目标 2.寻找一个可攻击目标
        long _selectId = ThingUtil.instance.findTarget(isAuto);
        ThingPlayer target = ThingUtil.instance.getThingById(_selectId);
        if (target != null)
        {
            int selfIsInSafe = Scene3DControl.getInstance().isInSafeArea(this._player.currentPoint);
            int targetIsInSafe = Scene3DControl.getInstance().isInSafeArea(target.currentPoint);
            if (MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id).no_select_safe_area == 0)
            {
                // A player standing in a safe area may not hit other players; a player outside may
                // not hit a player who stands inside.
                if (selfIsInSafe != 0 && target.data.kind == AnKind.USER)
                {
                    OperateAlert.show(LanUtil.getValue(107492));
                    return;
                }
                else if (selfIsInSafe == 0 && targetIsInSafe != 0 && target.data.kind == AnKind.USER)
                {
                    OperateAlert.show(LanUtil.getValue(107493));
                    return;
                }
            }
        }
        LuaUtil.log("_useSkill");
        _useSkill(id, setTarget, isAuto, findWhenOutRange);
    }

    //攻击主方法
    void _useSkill(int id, long setTarget, bool isAuto, bool findWhenOutRange = true , bool needShowTip = true)
    {
        if (Time.realtimeSinceStartup - _lastSendTime < 0.3 && _lastSendTime != -1)
        {
        LuaUtil.log("time limit");
            return;
        }

        SkillListVO vo = PlayerData.getInstance().skillData.getSkillData(id);
        if (vo == null || !vo.canUse)
        {
        LuaUtil.log("no SkillListVO");
            return;
        }

        // Manual use of an aoeType 6 skill or a skill with noObjectLimit 1 casts at the player's
        // own position at once. aoeType 6 passes the player as its own target. Auto use falls
        // through to the normal target search.
        int aoeType = vo.data.aoeType;
        if (aoeType == 6 || vo.data.noObjectLimit == 1)
        {
            if (!isAuto)
            {
                genActStep(vo);
                // currentShowPoint is scaled by 100 before actSkill compares it with currentPoint
                // coordinates to get a facing.
                Vector3 currentPoint = _player.currentShowPoint * 100;
                Vector2 curGridPoint = _player.currentPoint;
        LuaUtil.log("no 以自身目标");
                this.actSkill(vo, currentPoint, aoeType == 6 ? _player : null, isAuto, false);
                return;
            }
        }


        long selectId = ThingUtil.instance.findTarget(isAuto);
        LuaUtil.log("no 需要另外寻找目标");

        // Tells the Lua side the chosen id as a string, then disposes the function handle at once.
        LuaFunction hookCurMonsterTarget = LuaManager.getInstance().getFuntion("c_hookCurMonsterTarget");
        hookCurMonsterTarget.Call(selectId.ToString(),false);
        hookCurMonsterTarget.Dispose();

        ThingPlayer target = ThingUtil.instance.getThingById(selectId);
        // With no resolvable target, a noTarget skill is cast on the player's own spot. Otherwise
        // another target is requested, but only when findTarget returned an id other than 0.
        if (target == null)
        {
            LuaUtil.log("target: null");
            if (vo.data.noTarget == 1)
            {
                //主角自己点技能。
                Vector3 currentPoint = _player.currentShowPoint * 100;
                Vector2 curGridPoint = _player.currentPoint;
                this.actSkill(vo, currentPoint, null, isAuto, false);
            }
            else
            {
                if (selectId != 0)
                {
                    //切换攻击目标
                    this.switchTarget();
                }
            }
        }
        else
        {
            // Collectable monsters are walked to for collection and not attacked. Nothing is done
            // when this id is already the one being collected.
            if (target.data.kind == AnKind.MONSTER && target.data.isCollect)
            {
                if (selectId > 0 && selectId.Equals(PlayerData.getInstance().collectId))
                {
                    LuaUtil.log("setTarget. collectId");
                    return;
                }
                LuaUtil.log("target: doCollection");
                this.doCollection(target);
            }
            else if (MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id).no_level_protected == 0 //没开启无保护区
                     && target.data.kind == AnKind.USER //目标为玩家
                     && ((UsData) target.data).lvl < CommonConfig.getProtectedLevel()) //玩家等级小于保护等级
            {
                OperateAlert.show(LanUtil.getValue(110641));
                this.switchTarget();
            }
            else
            {
                // The team check runs only when the Lua function exists. If it is absent, the
                // attack goes on.
                LuaFunction checkTeamState = LuaManager.getInstance().getFuntion("c_checkFightTargetTeamState");
                if (checkTeamState != null)
                {
                    bool canFight = checkTeamState.Invoke<long, bool>(target.data.roleId);
                    checkTeamState.Dispose();
                    if (!canFight)
                    {
                        OperateAlert.show(LanUtil.getValue(110651));
                        this.switchTarget();
                        return;
                    }
                }
                LuaUtil.log("doAttack");
                this.doAttack(id, vo, target, findWhenOutRange ,true, false);
            }
        }
    }

    /// <summary>
    /// Asks the Lua side to pick another target; nothing happens when c_switchTarget is not
    /// defined.
    /// </summary>
    private void switchTarget()
    {
        LuaFunction c_switchTarget = LuaManager.getInstance().getFuntion("c_switchTarget");
        if (c_switchTarget != null)
        {
            c_switchTarget.Call();
            c_switchTarget.Dispose();
        }
    }

    /// <summary>
    /// Walks to within 150 of the target; the CollectArriveAction holding the target's roleId
    /// handles arrival.
    /// </summary>
    private void doCollection(ThingPlayer target)
    {
        var tempVO = new CollectArriveAction(target.data.roleId);
        tempVO.range = 150;
        _player.moveTo(target, tempVO);
    }

    //genActStep
    private void genActStep(SkillListVO vo)
    {
        if (vo.data.isBaseSkill)
        {
            float delayTime = Time.realtimeSinceStartup - this._lastBaseAttack;
            if (_lastBaseAttack == -1)
            {
                _attack_step = 1;
            }
            else if (delayTime > CommonConfig.getBaseAttackInterval()) //用来控制最大的连击间隔
            {
                _attack_step = 1;
            }
            else
            {
                _attack_step++;
                if (_attack_step > vo.data.max_step)
                {
                    _attack_step = 1;
                }
            }
            _lastBaseAttack = Time.realtimeSinceStartup;
            vo.attack_step = _attack_step;
        }
        else
        {
            vo.attack_step = 1;
        }
    }

    /**
     * 攻击
     * <br1>skillDis 通过配置表计算出来的作用距离
     * <br2>moveDis  移动距离
     */
    private void doAttack(int id, SkillListVO vo, ThingPlayer target, bool isAuto, bool findWhenOutRange = true, bool needShowTip = true)
    {
        long _selectId = PlayerData.getInstance().selectedId;
        if (_selectId == 0 && vo.data.noObjectLimit == 0)
        {
        LuaUtil.log("doAttack--" + _selectId+ "    noObjectLimit:" + vo.data.noObjectLimit);
            if (!isAuto)
            {
                OperateAlert.show(LanUtil.getValue(110329));
            }
            return;
        }
        if (target != null && Scene3DControl.getInstance().isInSafeArea(target.currentPoint) != 0 && target.data.kind != AnKind.MONSTER) return;
        if (nextAttackTime != -1 && !canNextAttack) {
            LuaUtil.log("doAttack-- " + nextAttackTime+ "    canNextAttack:" + canNextAttack);
            return;
        }
        curSkill = id;
        float dis=0;
        // Distance on the ground plane, x and z only; it stays 0 with no target, so a targetless
        // call always casts in place.
        if (target != null) dis = (float)MathUtil.getDistanceByTwoPoint(_player.currentPoint.x, _player.currentPoint.z, target.currentPoint.x, target.currentPoint.z);
        int skillDis=0;
        if (target != null)
        {
            skillDis = vo.data.attackDis + _player.data.volume + target.data.volume;
        }
        else
        {
            skillDis = vo.data.attackDis + _player.data.volume;
        }
        skillDis -= 10;
        if(skillDis<0) skillDis=0;

        LuaUtil.log("skillDis-- dis:" + dis + "    skillDis:" + skillDis);
        // The condition holds when the target is in reach or findWhenOutRange allows chasing. Out
        // of reach with chasing off does nothing.
        if ((dis > skillDis && findWhenOutRange != false) || dis <= skillDis)
        {
            //在攻击范围内
            if (dis == 0 || dis <= skillDis)
            {
                genActStep(vo);
                Vector3 currentPoint = _player.currentShowPoint * 100;
                Vector2 curGridPoint = _player.currentPoint;
                LuaUtil.log("actSkill:");
                this.actSkill(vo, currentPoint, target, isAuto, false);
            }
            else
            {
                // While an action still plays, the player does not move toward the target.
                if (isFighting) return;
                //主角移动
                if (vo.data.minRushRange > 0 && vo.data.maxRushRange > 0)
                {
                    float minRange = vo.data.minRushRange;
                    float maxRange = vo.data.maxRushRange;
                    Vector3 dir = _player.currentPoint - target.currentPoint;
                    dir = dir.normalized;
                    dir *= (skillDis - 20);
                    Vector3 point = target.currentPoint + dir;

                    CrossPlaneData Cell = Scene3DControl.getInstance().getRoundCellByPos(point, 500, -1);
                    bool CanWalkThePath = false;
                    float dirdis = 0;
                    int cellIndex = 0;
                    if (Cell == null)
                    {
                        dirdis = 0;
                        CanWalkThePath = false;
                        cellIndex = 0;
                    }
                    else
                    {
                        point = Cell.pos;
                        cellIndex = Cell.cell.index;
                        dirdis = (float)MathUtil.getDistanceByTwoPoint(_player.currentPoint.x, _player.currentPoint.z, point.x, point.z);
                        CanWalkThePath = Scene3DControl.getInstance().CanWalkThePath(_player.currentPoint, point);
                    }

                    //判定目标距离是否位于 角色可冲刺最近距离和最远距离之间
                    if (dirdis >= minRange && dirdis <= maxRange)
                    {
                        //若满足 则执行冲刺 满足条件为可直接到达 灰色地带无冲刺
                        if (CanWalkThePath)
                        {
                            var tempVONew = new FightArriveAction(_selectId);
                            tempVONew.skill = vo;
                            tempVONew.range = skillDis - 50;
                            LuaUtil.log("rushTo:" + point.x + "  " + point.y + "  " + point.z);
                            this._player.rushTo(point, cellIndex, tempVONew);
                            return;
                        }
                    }

                    // With an unwalkable path or a distance at or below minRange, the arrival
                    // range is skillDis - 50. Otherwise the point lies beyond maxRange, and the
                    // move stops maxRange further out.
                    if (!CanWalkThePath || dirdis <= minRange)
                    {
                        var tempVO = new FightArriveAction(_selectId);
                        tempVO.skill = vo;
                        tempVO.range = skillDis - 50;
                        LuaUtil.log("moveTo11:" + target.currentPoint.x + "  " + target.currentPoint.y + "  " + target.currentPoint.z);
                        Vector3 vp = _player.moveTo(target, tempVO);
                        // The target is given up on a zero result only while GlobalVar.hooking is
                        // set; in manual play the player stays on it.
                        if (vp.x == 0 && vp.y == 0 && vp.z == 0 && GlobalVar.hooking)
                        {
                            //说明此目标不可达，切换目标
                            this.switchTarget();
                            return;
                        }
                    }
                    else
                    {
                        var tempVO = new FightArriveAction(_selectId);
                        tempVO.skill = vo;
                        tempVO.range = (int)maxRange + skillDis - 50;
                        LuaUtil.log("moveTo22:" + target.currentPoint.x + "  " + target.currentPoint.y + "  " + target.currentPoint.z);
                        Vector3 vp = _player.moveTo(target, tempVO);
                        if (vp.x == 0 && vp.y == 0 && vp.z == 0 && GlobalVar.hooking)
                        {
                            //说明此目标不可达，切换目标
                            this.switchTarget();
                            return;
                        }
                    }
                }

                else
                {
                    var tempVO = new FightArriveAction(_selectId);
                    tempVO.skill = vo;
                    tempVO.range = skillDis - 50;
                    LuaUtil.log("moveTo33:" + target.currentPoint.x + "  " + target.currentPoint.y + "  " + target.currentPoint.z);
                    // Non-rush moves are sent at most once per 0.03 s, tracked in
                    // lastFightMoveTime.
                    if (Time.realtimeSinceStartup - lastFightMoveTime > 0.03f)
                    {
                        lastFightMoveTime = Time.realtimeSinceStartup;
                        Vector3 vp = _player.moveTo(target, tempVO);
                        if (vp.x == 0 && vp.y == 0 && vp.z == 0 && GlobalVar.hooking)
                        {
                            //说明此目标不可达，切换目标
                            this.switchTarget();
                        }
                    }
                }
            }
        }
    }

    private float lastFightMoveTime = 0f;

    //取消战斗
    public void cancelFight()
    {
        if (_player.curAction == ACTION.FIGHT || _player.curAction == ACTION.MOVE || _player.curAction == ACTION.RUSH)
        {
            _player.forceUpdate(ACTION.WAIT);
            _nextSkill = 0;
            _player.ac.disableActionState(ActionState.ATTACK);
        }
    }

    public void forceClearNextSkill()
    {
        _nextSkill = 0;
    }

    /// <summary>
    /// Called from onAttackTimer once the next attack window opens. The queued skill is replayed
    /// with needShowTip false and goes through the same throttle and target checks as a click.
    /// </summary>
    public void endAction()
    {
        //强制将动作去除
        _player.forceUpdate(ACTION.WAIT);
        if (_nextSkill != 0)
        {
            this._useSkill(_nextSkill, 0, false, true , false);
            _nextSkill = 0;
        }

    }

    //执行技能
    void actSkill(SkillListVO skillData, Vector3 startPoint, ThingPlayer target, bool isAuto, bool isRush = false)
    {
        GameObject parentObj = GameObject.Find("uiContainer").transform.gameObject;

        AttackVO attackVo = new AttackVO();
        attackVo.targets = new List<long>();
        attackVo.attacker = _player.data.roleId;
        attackVo.target = target != null ? target.data.roleId : 0;
        attackVo.skillData = skillData;
        float dir = 0;
        //1: attackVo.angle   2:direction  3.faceToPoint

        if (target == null || target.data.roleId == this._player.data.roleId)
        {
            dir = this._player.direction;
        }
        else
        {
            dir = MathUtil
                .getDirectionByXY(startPoint.x, startPoint.z,
                    target.currentPoint.x,
                    target.currentPoint.z);
        }
        attackVo.angle = (dir * Mathf.PI / 180);

        if (skillData.data.skill_type == TYPE.JUMP)
        {
            //连续跳
            _jumpCount++;
            attackVo.targetPoint = _player.getJumpTargetPoint(skillData.data.attackDis);

        }
        else if (skillData.data.aoeType == 15)
        {
            //找无障碍点
            this._player.direction = dir;
            double r = this._player.direction * Math.PI / 180;
            float a = (float)(skillData.data.attackDis * Math.Cos(r));
            float c = (float)(skillData.data.attackDis * Math.Sin(r));
            attackVo.targetPoint = new Vector3(a + startPoint.x, startPoint.y, c + startPoint.z);
        }
        else if (target != null)
        {
            //设置目标位置
            Vector3 point = target.currentShowPoint*100;
            attackVo.targetPoint = point;
        }
        else
        {
            attackVo.targetPoint = startPoint;
        }

        //aoeType  以自身为中心的圆形范围
        if (skillData.data.object_from_server == 0)
        {
            
            if (skillData.data.aoeType == 2)
            {
                attackVo.targets = getAttacksByRange(new Vector2(startPoint.x, startPoint.z), skillData.data.radius + this._player.data.volume,
                    skillData.data.object_num,
                    isAuto,
                    this._attackTypes);
            }
            else if (skillData.data.aoeType == 1)
            {
                if (target != null)
                {
                    attackVo.targets = getAttacksByRange(new Vector2(target.currentPoint.x, target.currentPoint.z),
                        skillData.data.radius + this._player.data.volume,
                        skillData.data.object_num,
                        isAuto,
                        this._attackTypes);
                }
                else
                {
                    attackVo.targets = new List<long>();
                }
            }
            else if (skillData.data.aoeType == 3)
            {
                if (target != null) this._player.faceTarget(attackVo.targetPoint, false);
                attackVo.targets = getAttacksByFan(new Vector2(startPoint.x, startPoint.z), this._player.direction
                    , skillData.data.radius + this._player.data.volume
                    , 45
                    , skillData.data.object_num
                    , isAuto
                    , this._attackTypes);
            }
            else if (skillData.data.aoeType == 16)
            {
                if (target != null) this._player.faceTarget(attackVo.targetPoint, false);
                attackVo.targets = getAttacksByLine(_player,100,500
                    , skillData.data.object_num
                    , isAuto
                    , this._attackTypes);
            }
            else if (target != null)
            {
                // The fallback case takes the target; a skill used with none is sent with no targets.
                attackVo.targets.Add(target.data.roleId); //默认
            }
        }



        //发送技能
        _lastSendTime = Time.realtimeSinceStartup;
        // The server message goes out before the local animation.
        MsgUtil.callFunc("PLAYER_ATTACK", attackVo);

        //本地表现
        _player.attack(attackVo);

        // Uses Time.time, which follows time scale, while the rest of this class uses
        // realtimeSinceStartup.
        if (attackVo.skillData.data.skill_type == TYPE.ACTIVE)
        {
            PlayerData.getInstance().skillData.lastSkillTime = Time.time;
        }
        // If the record cannot be found again, cooldown, anger reset and setAttackTime are all
        // skipped, so no attack timer starts for this cast.
        SkillListVO svo = PlayerData.getInstance().skillData.getSkillData(attackVo.skillData.skillID);

        if (svo == null)
        {
        LuaUtil.log("actSkill:SkillListVO");
            return;
        }

        svo.updateUseTime(Time.realtimeSinceStartup);

        MsgUtil.callFunc("SKILL_COOLDOWN", attackVo.skillData.skillID);

        if (skillData.data.skill_type == TYPE.ACTIVE_ANGRY)
        {
            PlayerData.getInstance().data.angry = 0;
            MsgUtil.callFunc("ANGRY_CHANGE");
        }

        setAttackTime(Time.realtimeSinceStartup, attackVo.skillData.skillID, attackVo.skillData.attack_step);
    }

    /// <summary>
    /// Both time windows come from the skill's action time for this step. For jump skills lastTime
    /// is then cut to 0.1, so isFighting ends early while canNextAttack still waits the full time.
    /// The timer is registered once with a 0.01 s interval and -1 as its repeat count. The fight
    /// state is sent to the player only when it changes.
    /// </summary>
    public void setAttackTime(float value, int skillId, int step)
    {
        SkillListVO svo = PlayerData.getInstance().skillData.getSkillData(skillId);
        _attackTime = value;
        svo.attack_step = step;
        lastTime = svo.data.getActionTime(step);
        nextAttackTime =  lastTime;

        int canmove = svo.data.can_move;
        int joyRot = svo.data.joyRot;

        curSkill = skillId;
        // Flags come from the skill's config: can_move 1 sets the second one, can_move or joyRot
        // equal to 1 sets the seventh, and any joyRot other than 1 sets the eighth.
        _player.ac.setActionState(ActionState.ATTACK,
            canmove == 1,
            true,
            false,
            false,
            false,
            canmove == 1 || joyRot == 1,
            (joyRot != 1),
            -1);
        this.timeToStop = svo.data.time_stop == 1;
        if (svo.data.skill_type == TYPE.JUMP)
        {
            //连续跳
            lastTime = 0.1f;
        }
        if (isRunning == false)
        {
            isRunning = true;
            FrameTimerManager.getInstance().add("onAttackTimer", 0.01f, onAttackTimer, -1,null,10);
        }
        if (!_player.usData.curState.getState(StateType.FIGHT_STATE))
        {
            _player.usData.curState.setState(StateType.FIGHT_STATE, true);
            _player.setState(_player.usData.curState, false);
        }
    }

    /// <summary>
    /// Both checks wait while the player is moving. When lastTime equals nextAttackTime, the queued
    /// skill is replayed and the timer removed in the same tick.
    /// </summary>
    private void onAttackTimer(float deltaTime = 0)
    {
        if (canNextAttack && !_player.ac.isDoingAction(ActionState.MOVE))
        {
            this.endAction();
        }

        if (!this.isFighting && !_player.ac.isDoingAction(ActionState.MOVE)) //不在移动中
        {
            //停止播放。
            _player.ac.disableActionState(ActionState.ATTACK);
            FrameTimerManager.getInstance().removeCallback(onAttackTimer);
            this.isRunning = false;
            if (this.timeToStop)
            {
                this.timeToStop = false;
            }
        }
    }

    #region 跳跃

    public void actJumpCount()
    {
        this._jumpCount++;
    }

    /**
     * 是否可以跳跃
     */
    public bool canJump()
    {
        if (_jumpCount >= CommonConfig.getMaxJumpTime()) return false;
        if (!this._player.ac.getCanDoAction(ActionState.JUMP)) return false;
        if (!this._player.anData.getBuffCanDo(AnState.CAN_JUMP)) return false;
        if (this._player.anData.kongjuState == 1) return false;
        return true;
    }

    public void clearJumpCount()
    {
        _jumpCount = 0;
    }

    #endregion


    #region 寻找可攻击目标列表
    /**
     * 以当前目标点为中心点
     * @param target 目标点（一般为目标的位置）, on the ground: x and z
     * @param dis 攻击距离
     * @param maxNum 最大攻击数量
     * @param isAuto 挂机攻击
     * @param incl 可攻击的类型
     * */
    public List<long> getAttacksByRange(Vector2 target, float dis, int maxNum, bool isAuto, List<int> incl)
    {
        List<long> rst = new List<long>();
        List<long> ids = ThingUtil.instance.getThingIds();
        int l = ids.Count;
        for (int i = 0; i < l; i++)
        {
            ThingPlayer _temp = ThingUtil.instance.getThingById(ids[i]);
            if (_temp == null) continue;
            if (!(_temp is AnimalPlayer)) continue;
            AnimalPlayer tp = (AnimalPlayer)_temp;
            int _i = incl.IndexOf(tp.data.kind);
            if (_i == -1) continue;
            if (!ThingUtil.instance.isTargetSuit(tp.anData.roleId, isAuto)) continue;//可攻击目标状态判断。
            int _dis = (int)Vector2.Distance(new Vector2(tp.currentPoint.x, tp.currentPoint.z), target);
            if (_dis <= (dis + tp.data.volume))
            {
                rst.Add(tp.data.roleId);
                if (rst.Count >= maxNum)
                {
                    break;
                }
            }
        }
        return rst;
    }

    /**
     * 以玩家对象为中心点的扇形区间取值
     * @param curPoint 当前点（一般为玩家当前的位置）, on the ground: x and z
     * @param dir 朝向
     * @param dis 攻击距离
     * @param angle 扇形角度
     * @param maxNum 最大攻击数量
     * @param isAuto 挂机攻击
     * @param incl 可攻击的类型
     * */
    public List<long> getAttacksByFan(Vector2 curPoint, float dir, int dis, float angle, int maxNum, bool isAuto, List<int> incl)
    {
        List<long> rst = new List<long>();
        List<long> ids = ThingUtil.instance.getThingIds();
        int len = ids.Count;
        double _dir = dir * Math.PI / 180;
        int dx = (int)((float)Math.Cos(_dir) * 1000f);
        int dy = (int)((float)Math.Sin(_dir) * 1000f);
        float limitCos = (float)Math.Cos(angle * Math.PI / 180);
        for (int i = 0; i < len; i++)
        {
            ThingPlayer _temp = ThingUtil.instance.getThingById(ids[i]);
            if (_temp == null) continue;
            if (!(_temp is AnimalPlayer)) continue;
            AnimalPlayer tp = (AnimalPlayer)_temp;
            int _i = incl.IndexOf(tp.data.kind);
            if (_i == -1) continue;
            if (!ThingUtil.instance.isTargetSuit(tp.anData.roleId, isAuto)) continue;//可攻击目标状态判断。
            int pdx = (int)(tp.currentPoint.x - curPoint.x);
            int pdy = (int)(tp.currentPoint.z - curPoint.y);
            int mdis = (dis + tp.data.volume); //增加模型的体积判定
            if (pdx > mdis || pdy >= mdis) continue;
            int d_2 = pdx * pdx + pdy * pdy;
            if (d_2 < mdis * mdis)
            {
                float _dis = (float)Math.Sqrt(d_2);
                // Things with a squared distance under 8, about 2.8 units, are kept whatever their
                // angle. The dot product is cut by integer division by 1000 before the cosine
                // compare.
                if (d_2 >= 8 && ((pdx * dx + pdy * dy) / 1000) / _dis < limitCos) continue;
                rst.Add(tp.data.roleId);
                if (rst.Count >= maxNum) break;
            }
        }
        return rst;
    }

    /**
    * 以玩家对象为中心的矩形取值
    * @param player 玩家
    * @param width 攻击距离
    * @param height 矩形宽度
    * @param maxNum 最大攻击数量
    * @param isAuto 挂机攻击
    * @param incl 可攻击的类型
    * */
    public List<long> getAttacksByLine(ThingPlayer player, int width , int height , int maxNum, bool isAuto, List<int> incl)
    {
        List<long> rst = new List<long>();
        List<long> ids = ThingUtil.instance.getThingIds();
        int len = ids.Count;
        double _dir = player.direction * Math.PI / 180;
        Vector2 v1 = new Vector2((float) Math.Cos(_dir),(float) Math.Sin(_dir));
        Vector2 v2 = new Vector2();
        // Integer division, so an odd height loses its half unit; 501 gives 250.
        float halfH = height/2;

        for (int i = 0; i < len; i++)
        {
            ThingPlayer _temp = ThingUtil.instance.getThingById(ids[i]);
            if (_temp == null) continue;
            if (!(_temp is AnimalPlayer)) continue;
            AnimalPlayer tp = (AnimalPlayer)_temp;
            int _i = incl.IndexOf(tp.data.kind);
            if (_i == -1) continue;
            if (!ThingUtil.instance.isTargetSuit(tp.anData.roleId, isAuto)) continue;//可攻击目标状态判断。

           
            v2.Set(tp.currentPoint.x - player.currentPoint.x , tp.currentPoint.z - player.currentPoint.z);

            float dot = v2.x * v1.x + v2.y * v1.y;
            if (dot > width) continue;
            // If rounding makes the value under the root negative, Sqrt returns NaN, the test
            // fails, and the thing is skipped.
            if (!((float)Math.Sqrt(v2.x * v2.x + v2.y * v2.y - dot * dot) <= halfH)) continue;
            rst.Add(tp.data.roleId);
            if (rst.Count >= maxNum) break;
        }
        return rst;
    }
    #endregion
}
