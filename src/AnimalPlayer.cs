/*
 * Drives a moving game character each frame: walking along a path, rushing, jumping in an arc,
 * being knocked into the air and short teleports, plus skill attacks, hit reactions, combat
 * numbers, buffs and attached effects. frameScript is the per-frame entry point and runs exactly
 * one motion routine, picked by which ActionControl state is active. Each motion method switches
 * its own state on, and its completion handler switches it off and resets the pose. Attached
 * effects live in effectList and are keyed by an integer type, so adding an effect of a type
 * replaces the one already there. Positions passed to setPosPoint are in units 100 times larger
 * than transform world coordinates.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using Proto;
using UnityEngine;

/// <summary>
/// Positions such as currentPoint and rushTarget are in the scaled units that setPosPoint takes.
/// Transform coordinates are multiplied by 100 before they are compared with them.
/// </summary>
public class AnimalPlayer : ThingPlayer {
    /// <summary>
    /// Rush speed in position units per second, turned into a per-frame step in animalRush. At a
    /// deltaTime of 0.02 the step is 20 units.
    /// </summary>
    public const float RUSH_SPEED = 1000f;

    /// <summary>
    /// Tracks which numbered action states are on. frameScript reads states 3, 1, 7 and 16 to
    /// choose a motion routine and falls back to walking.
    /// </summary>
    public ActionControl ac;
    /// <summary>
    /// Waypoints still ahead. animalMove removes each one from the front as it is reached, and
    /// stopMove clears the list.
    /// </summary>
    public List<Vector3> walkingPath;
    /// <summary>
    /// The waypoint the character last turned to face. stopMove sets it to (-1,-1,0) so the next
    /// waypoint always triggers a turn.
    /// </summary>
    protected Vector3 targetPoint;
    /// <summary>
    /// If 1, reaching the end of the path calls stopMove before arriveTarget. If 0, an empty path
    /// on a character with positive spd calls stopMove on the next frame.
    /// </summary>
    protected int arriveStop;
    /// <summary>
    /// Set by invalidDir to force a turn toward the current waypoint even when it has not changed,
    /// for example after a new body loads.
    /// </summary>
    private bool _dirChange;
    /// <summary>
    /// Time the jump spends in the air, solved in jumpTo from the launch speed, gravity and height
    /// difference.
    /// </summary>
    private float _jumpLastTime;
    private float _jumpAcc;
    private float _jumpStartTime;
    /// <summary>
    /// Vertical launch speed, which grows in jumpTo when the target is too high to reach.
    /// </summary>
    private float _jumpV;
    private bool _toLand;
    private int _jumpEndAct;
    private Vector3 _jumpStartPos;
    /// <summary>
    /// Destination shared by rushes and point jumps. cancelJumpAndRushActions also uses it to snap
    /// the character into place.
    /// </summary>
    private Vector3 rushTarget;
    /// <summary>
    /// Non-null only for a jump onto a moving anchor. In that case the landing point is computed
    /// again every frame from this transform plus _jumpOffsetPos.
    /// </summary>
    private Transform _jumpTf;
    private Vector3 _jumpOffsetPos;
    private Quaternion _jumpOffsetRot;
    private int _jumpFaceDir;
    /// <summary>
    /// Which jump animation set is in use. jumpTo always picks a value different from the previous
    /// one.
    /// </summary>
    private int jumpActIndex;
    private bool fromJumpPoint;

    /// <summary>
    /// Time.time at which the fight action set by doSkillAct expires; frameScript then clears it.
    /// </summary>
    private float celarFightActTime;
    private int setFightAct;
    /// <summary>
    /// The skill action that effect type 3 is tied to, or -1 if none is. The forceUpdate override
    /// drops the effect as soon as another action plays.
    /// </summary>
    private int equEffectAct;

    private float _teleportStartTime;

    /// <summary>
    /// Time.time at which the current teleport ends.
    /// </summary>
    private float _teleportLastTime;

    /// <summary>
    /// Holds Time.realtimeSinceStartup as of the latest frameScript call.
    /// </summary>
    private float lltt;

    /// <summary>
    /// Attached effects, each tagged with an integer type. Type 2 is the selection marker, 3 the
    /// skill effect, 4 and 5 the jump footprints, and buffId + 10000 a buff.
    /// </summary>
    protected List<PlayerEffect> effectList = new List<PlayerEffect>();
    /// <summary>
    /// Real time the current knock-up began, or -1 when none is active. blowFly only sets it while
    /// it is -1, so a repeated hit does not restart the rise.
    /// </summary>
    private float _flyStartTime = -1;
    private const float MIN_FLY_TIME = 0.4f;
    private const float FLY_UP_TIME = 0.2f;
    private const float FLY_DOWN_TIME = 0.2f;
    /// <summary>
    /// Real time when the knock-up ends. A later hit can only push it further out, never earlier.
    /// </summary>
    private float _flyEndTime;
    private float _flyHeight;
    /// <summary>
    /// Each character owns its own ActionControl and an empty path. The base constructor runs first
    /// with the optional GameObject.
    /// </summary>
    public AnimalPlayer(GameObject p = null) : base(p) {
        ac = new ActionControl(this);
        walkingPath = new List<Vector3>();
    }

    protected void invalidDir() {
        _dirChange = true;
    }

    public override void initBody() {
        base.initBody();
        selected = _selected;
    }

    public Vector3 getRushTargetPoint() {
        return rushTarget;
    }

    /// <summary>
    /// After the body loads: mark the facing as stale, show the death pose if already dead, refresh
    /// the collect action, rebuild buff effects, then apply the selection marker. Finally the
    /// effects are re-attached for the current ride state.
    /// </summary>
    public override void loadBodyComplete(LoadRequest lr, object paramObj) {
        base.loadBodyComplete(lr, paramObj);
        invalidDir();
        if(anData.isDead)
        {
            PlayDeadEffect();
        }
        if(anData.isCollect)
        {
            // A gatherable character is put into action 0 with a forced refresh once its body
            // exists.
            forceUpdate(0, true, 1);
        }
        playPlayerBuffList(anData.buffDataList);

        checkSelected();

        updateEffectPos();
    }
    /** 数据 */
    public AnData anData {
        get{ return _data as AnData; }
    }
    /** 行走 */
    public virtual void walking(List<Vector3> paths) {
        if(paths == null) // 不知道是什么情况 先做个保护
        {
            return;
        }
        if(!ac.getCanDoAction(1)) {
            return;
        }
        if(paths.Count > 0 && Vector3.Distance(currentPoint, paths[paths.Count - 1]) < 1.2f) {
            // 跟当前距离太近的话不处理
            return;
        }
        walkingPath = paths;
        if(walkingPath.Count > 0) {
            // Only a non-empty path turns on walking state 0. An empty list is stored, and
            // animalMove stops the character on its next frame.
            ac.setActionState(0, true, true, true, true, true, true, true);
        }
    }

    /// <summary>
    /// Runs once per frame. Expired fight actions are cleared first, then exactly one motion
    /// routine runs, in the priority rush, jump, fly, teleport, then walk.
    /// </summary>
    public override void frameScript(float deltaTime = 0) {
        base.frameScript(deltaTime);
        lltt = Time.realtimeSinceStartup;
        // When the skill action's time is up, a non-monster still showing that action returns to
        // action 0. State 2 is then released in every case.
        if(setFightAct != 0 && Time.time > celarFightActTime) {
            if(setFightAct == curAction && data.kind != AnKind.MONSTER) {
                forceUpdate(0, false);
            }
            setFightAct = 0;
            ac.disableActionState(2);
        }
        if(ac.isDoingAction(3)) {
            animalRush(deltaTime);
        } else if(ac.isDoingAction(1)) {
            animalJump(deltaTime);
        } else if(ac.isDoingAction(7)) {
            animalFly(deltaTime);
        } else if(ac.isDoingAction(16)) {
            animalTeleport(deltaTime);
        } else {
            animalMove(deltaTime);
        }
    }
    /** 移动逻辑 */
    protected virtual void animalMove(float deltaTime = 0) {
        if(_data.isDead) {
            return;
        }
        // An empty path turns walking off. A character that still has speed and has arriveStop 0
        // is also fully stopped.
        if(walkingPath.Count == 0) {
            if(_data.spd > 0 && arriveStop == 0) {
                stopMove(true, false);
            }
            ac.disableActionState(0);
        }
        if(ac.isDoingAction(0)) {

            if(data.kind == AnKind.PLAYER) {
                // A player's step is capped at RolePlayer.SEND_PATH_LEN, so a long frame cannot
                // move it further than that.
                deltaTime = deltaTime > RolePlayer.SEND_PATH_LEN ? RolePlayer.SEND_PATH_LEN : deltaTime;
            }

            float speed = (float)((_data as AnData).actSpeed * deltaTime); // 每秒速度转换为每帧速度
            // Example: speed 5, with the next waypoint 3 away and the one after 4 away. The first
            // is reached and removed, 2 units of speed remain, and the character moves 2 toward
            // the second and returns.
            while(speed > 0) {
                // checkArriveTarget is false in this class, so here only running out of waypoints
                // ends the walk. Subclasses can end it early.
                if(checkArriveTarget(walkingPath)) {
                    if(arriveStop == 1) {
                        stopMove(true, false);
                    }
                    arriveTarget();
                    return;
                }
                Vector3 _tpp = walkingPath[0]; // target path point
                Vector3 pv = _tpp - _currentPoint;
                // Distance is measured on the ground plane only. Height still changes, because
                // animalMoveToPoint receives the full interpolated point.
                pv.y = 0;
                float distance = (float)Math.Sqrt(pv.sqrMagnitude);
                // Switches to action 1 while walking, if it is not already playing and
                // ActionControl allows state 5.
                if(_curAction != 1 && ac.getCanDoAction(5)) {
                    forceUpdate(1);
                }
                if(targetPoint != _tpp || _dirChange) {
                    _dirChange = false;
                    // The character only turns if the waypoint is more than 0.3 units away, which
                    // avoids turning toward a point it is standing on.
                    if(Vector3.Distance(currentPoint, _tpp) > 0.3f) {
                        faceTarget(_tpp);
                    }
                    targetPoint = _tpp;
                }

                if(distance >= speed) {
                    // Scales the flat offset to exactly the remaining speed. The step ends inside
                    // this segment and the frame's movement is complete.
                    pv *= speed / distance;
                    Vector3 tp = _currentPoint + pv;
                    animalMoveToPoint(tp);
                    return;
                } else {
                    speed -= distance;
                    animalMoveToPoint(_tpp);
                    if(walkingPath.Count > 0) {
                        walkingPath.RemoveAt(0);
                    }
                    if(walkingPath.Count == 0) {
                        if(arriveStop == 1) {
                            stopMove(true, false);
                        }
                        arriveTarget();
                        return;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Single point through which walking applies a position, so subclasses can override how a walk
    /// step is placed.
    /// </summary>
    protected virtual void animalMoveToPoint(Vector3 t) {
        setPosPoint(t.x, t.y, t.z);
    }
    protected override bool isJumping() {
        return ac.isDoingAction(1);
    }
    /// <summary>
    /// Setting the same value does nothing. A change adds or removes the selection marker through
    /// checkSelected.
    /// </summary>
    public override bool selected {
        get { return _selected; }
        set {
            if(_selected == value) {
                return;
            }
            _selected = value;
            checkSelected();
        }
    }
     /// <summary>
     /// Selection marker (effect type 2). Monsters and users that isTargetSuit accepts get
     /// "target_2", or "target_3" for a boss monster. Gatherable monsters, NPCs and everything else
     /// that qualifies get "target_1". Any other kind leaves str null, which only removes the old
     /// marker.
     /// </summary>
     private void checkSelected()
    {
        if(_selected)
        {
            string str = null;
            if(data.kind == AnKind.MONSTER)
            {
                if(data.isCollect)
                {
                    str = "target_1";
                }else if(ThingUtil.instance.isTargetSuit(((data as AnData).roleId), false))
                {
                    if((data as MonsterData).isBoss)
                    {
                        str = "target_3";
                    }else
                    {
                        str = "target_2";
                    }
                }else
                {
                    str = "target_1";
                }
            }else  if(data.kind == AnKind.NPC)
            {
                str = "target_1";
            }else if(data.kind == AnKind.USER)
            {
                if(ThingUtil.instance.isTargetSuit(((data as AnData).roleId), false))
                {
                    str = "target_2";
                }else
                {
                    str = "target_1";
                }
            }
            addHangerEffect(2, str);
        }else
        {
            removeEffect(2);
        }
    }
    /// <summary>
    /// Always removes any effect of the same type first, so a null str just clears that slot.
    /// Nothing is added while ride state is 3, or when the effect's first bone is not "base" and
    /// there is no avatar transform to attach it to.
    /// </summary>
    public void addHangerEffect(int type, string str = null) {
        PlayerEffectData effectData = null;
        removeEffect(type);
        if (str != null)
        {
            effectData = new PlayerEffectData(str);
        }
        if(effectData == null) {
            return;
        }
        if(getRideState() == 3 || effectList == null ||
            (effectData.getPosData(0).bone != "base" &&
                (_avatar == null || _avatar.transform == null))) {
            return;
        }
        if(effectData != null) {
            effectData.type = type;
            PlayerEffect playerEffect = null;
            // Without an avatar, the effect is created with only the root transform. That happens
            // only for "base"-bone effects, because of the check above.
            if(_avatar == null || _avatar.transform == null) {
                playerEffect = new PlayerEffect(effectData, root.transform, null);
            } else {
                playerEffect = new PlayerEffect(effectData, root.transform, _avatar.transform);
            }
            playerEffect.init();
            effectList.Add(playerEffect);
            updateEffectPos();
        }
    }
    /// <summary>
    /// Linear scan. playOneBuff uses it so a buff effect that is already shown is not added again.
    /// </summary>
    public bool hasHangerEffect(int type) {
        for(int i = 0; i < effectList.Count; i++) {
            if(effectList[i].data.type == type) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Passes the current ride state to every effect so each can re-attach to the right place after
    /// the body or mount changes.
    /// </summary>
    protected void updateEffectPos() {
        for(int i = 0; i < effectList.Count; i++) {
            int curRideState = getRideState();
            // 显示状态发生变化 需要重新挂在明玉位置
            effectList[i].updateState(curRideState);
        }
    }
    /// <summary>
    /// Removes every effect of the given type. The i-- keeps the loop from skipping the element
    /// that shifts into the freed index.
    /// </summary>
    protected void removeEffect(int type) {
        for(int i = 0; i < effectList.Count; i++) {
            if(effectList[i].data.type == type) {
                effectList[i].dispose();
                effectList.RemoveAt(i);
                i--;
            }
        }
    }
    /// <summary>
    /// Disposes and removes all effects, front first, until the list is empty.
    /// </summary>
    protected void clearEffectList() {
        while(effectList.Count != 0) {
            effectList[0].dispose();
            effectList.RemoveAt(0);
        }
    }
    /// <summary>
    /// Hook for subclasses to end a walk early. This base version never reports arrival.
    /// </summary>
    protected virtual bool checkArriveTarget(List<Vector3> arr, Vector3 checkPoint , int index) {
        // 子类实现逻辑
        return false;
    }
    protected virtual bool checkArriveTarget(List<Vector3> arr) {
        return checkArriveTarget(arr, _currentPoint, 0);
    }
    /// <summary>
    /// Called whenever a walk finishes or a teleport completes. Empty here.
    /// </summary>
    protected virtual void arriveTarget() {
        // 子类实现逻辑
    }

    public virtual void stopMove(bool isNow) {
        stopMove(isNow, true, true);
    }

    public virtual void stopMove(bool isNow, bool resetStopTime) {
        stopMove(isNow, resetStopTime, true);
    }

    /// <summary>
    /// Turns walking off, drops the path, and invalidates targetPoint. The Vector2 is widened to
    /// (-1,-1,0). The character returns to action 0 only when resetAct is true, state 5 is allowed
    /// and it is alive.
    /// </summary>
    public virtual void stopMove(bool isNow, bool resetStopTime, bool resetAct) {
        ac.disableActionState(0);
        walkingPath.Clear();
        targetPoint = new Vector2(-1, -1);
        if(ac.getCanDoAction(5) && !data.isDead && resetAct) {
            forceUpdate(0, false);
        }
    }
    protected override void clearRes() {
        base.clearRes();
        clearEffectList();
    }
    /// <summary>
    /// Stops movement first. A UI character's root is moved to layer 1 before the base dispose, and
    /// the effects are cleared afterwards.
    /// </summary>
    public override void dispose() {
        stopMove(true);
        if(anData.IsUI && root != null)
        {
            EffectUitl.transLayer(root, 1);
        }
        base.dispose();
        clearEffectList();
    }

    /// <summary>
    /// Plays one step of a skill: stop walking, turn toward the target, play the action or jump,
    /// then the attached effect, weapon visibility, camera shake, visual effects and sound.
    /// </summary>
    public virtual void attack(AttackVO vo) {
        ac.disableActionState(0);
        walkingPath.Clear();
        // Turns only when the target is more than 5 units away on the ground plane and the data
        // allows turning. It prefers the live target object and falls back to the target point.
        if(!vo.targetPoint.Equals(currentPoint) &&
            MathUtil.getDistanceByTwoPoint(currentPoint.x, currentPoint.z, vo.targetPoint.x, vo.targetPoint.z) > 5 &&
            anData.faceTarget) // 超远范围转向操作
        {
            ThingPlayer _attacked = ThingUtil.instance.getThingById(vo.target);
            if(_attacked != null) {
                faceTarget(_attacked);
            } else {
                faceTarget(vo.targetPoint);
            }
        }
        int skill_act = 0;
        // For skill type 6 the caster jumps to the target point with the skill's own speed and
        // gravity, so skill_act stays 0.
        if(vo.skillData.data.skill_type == 6) //技能跳跃类型
        {
            jumpTo(new Vector3(vo.targetPoint.x, vo.targetPoint.y, vo.targetPoint.z), (float)vo.skillData.data.jumpSpeed,
                (float)vo.skillData.data.jumpAcc, -1, true);
        } else {
            skill_act = doSkillAct(vo);
        }

        // The previous skill's effect 3 is always dropped. A new one is tied to skill_act, so
        // forceUpdate removes it once a different action plays.
        removeEffect(3);
        if(vo.skillData.data.equEffect != null) {
            equEffectAct = skill_act;
            addHangerEffect(3, vo.skillData.data.equEffect);
        } else {
            equEffectAct = -1;
        }

        if(vo.skillData.data.hideWeapon == 1) {
            setWeaponState(false);
        } else {
            setWeaponState(true);
        }

        // shake
        if(data.roleId == GlobalVar.roleId) {
            string cameraAnimName = vo.skillData.data.getShakeAnimator(vo.skillData.attack_step);
            if(cameraAnimName != null) {
                ShakeUtil.playAnimatorAction(cameraAnimName);
            }
        }

        if(showEffect(vo)) {
            if(vo.skillData.data.getActionEffect(vo.skillData.attack_step) != null)
            {
                playAttackEffect(vo);
            }
            if(vo.skillData.data.getTargetEffect(vo.skillData.attack_step) != null) {
                playTargetEffect(vo);
            }
            if(vo.skillData.data.getEveryEffect(vo.skillData.attack_step) != null) {
                playEveryEffect(vo);
            }
            if(vo.skillData.data.getEveryHurtEffect(vo.skillData.attack_step) != null) {
                playEveryHurtEffect(vo);
            }
        }

        // sound
        string sound = vo.skillData.data.getSound(vo.skillData.attack_step);
        // Sound is skipped for the USER kind.
        if(sound != null && data.kind != AnKind.USER) {
            AudioManager.play(sound);
        }
    }

    /// <summary>
    /// Returns the action for this attack step, or 0 when the step has none. Non-player characters
    /// also hold state 2 for the step's action time, and frameScript releases it when
    /// celarFightActTime passes.
    /// </summary>
    protected virtual int doSkillAct(AttackVO vo) {
        int acts = vo.skillData.data.getAction(vo.skillData.attack_step);
        if(acts != 0) {
            anData.attacking = vo;
            forceUpdate(acts, true, 1, 0, _data.kind == AnKind.PET || _data.kind == AnKind.MONSTER); // （悟空打中班目宝宝之后，宝宝会攻击悟空不动了，悟空会有持剑不放的效果）
            if(data.kind != AnKind.PLAYER) {
                int can_move = vo.skillData.data.can_move;
                int joyRot = vo.skillData.data.joyRot;
                float actionTime = vo.skillData.data.getActionTime(vo.skillData.attack_step);
                // The character may walk during the action only if can_move is 1. It may turn
                // while can_move or joyRot is 1.
                ac.setActionState(2, can_move == 1, true, false, true, false,
                    can_move == 1 || joyRot == 1, !(joyRot == 1), actionTime);
                celarFightActTime = actionTime + Time.time;
                setFightAct = acts;
            }
        }
        return acts;
    }

    protected virtual void setWeaponState(bool val) {
        // 子类实现
    }

    // 技能改变人物位置
    public virtual void jumpFromData(JumpVO jvo) {
        jumpTo(new Vector3(jvo.targetPoint.x, jvo.targetPoint.y, jvo.targetPoint.z),
            CommonConfig.getMapJumpSpeed(), CommonConfig.getMapJumpAcc(), -1, true, false, false);
    }

    /// <summary>
    /// Skill type 2 shows its effects only when the local role cast it. Every other type always
    /// shows them.
    /// </summary>
    protected virtual bool showEffect(AttackVO vo) {
        return vo.skillData.data.skill_type != 2 ||
            (vo.skillData.data.skill_type == 2 &&
                vo.attacker == GlobalVar.roleId);
    }
    /// <summary>
    /// Called when the attack animation reaches its hit. For the local role with shake type 0, it
    /// starts a camera shake if both time and gap are positive. The gap is scaled by 0.01, so 50
    /// becomes 0.5.
    /// </summary>
    public override void OnAttack() {
        if(anData.attacking != null) {
            AttackVO vo = anData.attacking;
            // shake
            if(data.roleId == GlobalVar.roleId && vo.skillData.data.getShakeType(vo.skillData.attack_step) == 0) {
                    float time = vo.skillData.data.getShakeTime(vo.skillData.attack_step);
                    float gapPos = vo.skillData.data.getShakeGapPos(vo.skillData.attack_step);
                    float delay = vo.skillData.data.getShakeDelay(vo.skillData.attack_step);
                    if(time > 0 && gapPos > 0) {
                        ShakeUtil.beginShake(time, gapPos * 0.01f, delay);
                    }
            }
        }
    }

    /// <summary>
    /// Effects are hidden in full-window mode, or by the player's shield settings for the
    /// attacker's kind, or when the attacker reports itself shielded.
    /// </summary>
    protected virtual bool canShowAttackEffect(ThingPlayer attacker) {
        if(GlobalVar.isFullWindow) {
            return false;
        }
        if(attacker.data.kind != AnKind.PLAYER &&
            PlayerData.getInstance().getSettingValue("SHIELD_OTHER_SKILL") == 1) {
            return false;
        }
        if(attacker.data.kind == AnKind.PLAYER &&
            PlayerData.getInstance().getSettingValue("SHIELD_MYEFFECT") == 1) {
            return false;
        }
        if(attacker.checkIsShield()) {
            return false;
        }

        return true;
    }

    // 这个是每个人身上都会有的
    protected virtual void attacked(ThingPlayer attacker, AttackVO vo, bool doHurt = true) {
        attacked(attacker, vo.skillData.data, vo.skillData.attack_step, doHurt);
    }
    /// <summary>
    /// Plays the skill's injury effect on this character, unless it is already at 0 hp or less. It
    /// plays when attack effects are allowed or this is the local role, but never in full-window
    /// mode.
    /// </summary>
    protected virtual void attacked(ThingPlayer attacker, BaseSkill skillData, int attack_step, bool doHurt = true) {
        // 只有被攻击者会调用的
        if(anData.hp <= 0) // 自己挂了么
        {
            return;
        }
        // hurt
        if(canShowAttackEffect(attacker) || _data.roleId == GlobalVar.roleId) {
            string hurt = skillData.getInjuryEffect(attack_step);
            if(hurt != null && !GlobalVar.isFullWindow) {
                EffectManager.getInstance().playActionEffect(this, hurt, 0, 0, 0, attacker);
            }
        }
    }

    // 只有被攻击者会调用的
    protected void showInjuryAction(long attackId, int skillId) {
        if(anData.kind == AnKind.MONSTER && (anData as MonsterData).showFlash) // 怪物掉血闪红光处理
        {
            doFlash((anData as MonsterData).flashColor, (anData as MonsterData).flashWidth, 0.2f);
        }
        if(anData.hurt && curAction == 0) {
            if(anData.kind == AnKind.PLAYER || anData.kind == AnKind.USER ||
                (anData.kind == AnKind.MONSTER && (anData as MonsterData).isBoss)) {
                for(int i = 0, ni = anData.buffDataList.Count; i < ni; i++) {
                    if(anData.buffDataList[i].canShowHurt) {
                        forceUpdate(6, false, 1);
                        break;
                    }
                }
            } else {
                forceUpdate(6, false, 1);
            }
        }
        if(skillId != 0) {
            ThingPlayer _attacker = ThingUtil.instance.getThingById(attackId);
            if(_attacker != null) {
                attacked(_attacker, BaseSkill.getBaseSkill(skillId), 1);
            }
        }
    }

    /// <summary>
    /// Plays the cast effect from the attacker toward the target point and player, if there is an
    /// attacker object.
    /// </summary>
    protected virtual void playAttackEffect(AttackVO vo) {
        if(canShowAttackEffect(this)) {
            string ae = vo.skillData.data.getActionEffect(vo.skillData.attack_step);
            if(ae != null && vo.attackPlayer != null) {
                EffectManager.getInstance().playActionEffect(vo.attackPlayer, ae, vo.targetPoint.x, vo.targetPoint.y, vo.targetPoint.z, (vo.targetPlayer));
            }
        }
    }

    protected virtual void playTargetEffect(AttackVO vo) {
        if(canShowAttackEffect(this)) {
            EffectManager.getInstance().playActionEffect(vo.attackPlayer, vo.skillData.data.getTargetEffect(vo.skillData.attack_step),
                                             vo.targetPoint.x, vo.targetPoint.y, vo.targetPoint.z, vo.targetPlayer);
        }
    }

    /// <summary>
    /// Chains the effect along the target list. With targets [A, B, C] it goes from the attacker to
    /// A, then A to B, then B to C. A missing target is skipped, but the next link still starts
    /// from it.
    /// </summary>
    protected virtual void playEveryEffect(AttackVO vo) {
        if(canShowAttackEffect(this)) {
            string ee = vo.skillData.data.getEveryEffect(vo.skillData.attack_step);
            for(int i = 0; i < vo.targets.Count; i++) {
                long targetId = vo.targets[i];
                AnimalPlayer targetPlayer = (AnimalPlayer)ThingUtil.instance.getThingById(targetId);
                if(targetPlayer != null) {
                    // start at ourself
                    AnimalPlayer attackPlayer;
                    if(i == 0) {
                        attackPlayer = (AnimalPlayer)vo.attackPlayer;
                    } else {
                        attackPlayer = (AnimalPlayer)ThingUtil.instance.getThingById(vo.targets[i - 1]);
                    }
                    EffectManager.getInstance().playActionEffect(attackPlayer, ee, targetPlayer.currentPoint.x, targetPlayer.currentPoint.y, targetPlayer.currentPoint.z, targetPlayer);
                }
            }
        }
    }

    /// <summary>
    /// Plays the per-hit effect on every target that still exists, with this character as the
    /// source.
    /// </summary>
    protected virtual void playEveryHurtEffect(AttackVO vo) {
        if(canShowAttackEffect(this)) {
            string ee = vo.skillData.data.getEveryHurtEffect(vo.skillData.attack_step);
            for(int i = 0; i < vo.targets.Count; i++) {
                long targetId = vo.targets[i];
                AnimalPlayer targetPlayer = (AnimalPlayer)ThingUtil.instance.getThingById(targetId);
                if(targetPlayer != null) {
                    EffectManager.getInstance().playActionEffect(targetPlayer, ee, 0, 0, 0, this);
                }
            }
        }
    }

    /** 冲锋 */
    public virtual void Rush(Vector3 targetPos, int action = -1, bool chageDir = true, bool showEffect = false) {
        PlayRushing(targetPos, action, chageDir, showEffect);
    }

    /// <summary>
    /// Writes the destination into data first, so the stored position already matches where the
    /// rush ends. It then stops walking and jumping and starts state 3.
    /// </summary>
    void PlayRushing(Vector3 pos, int action = -1, bool chageDir = true, bool showEffect = false)
    {
        if(root == null)
            return;
        data.px = pos.x;
        data.py = pos.y;
        data.pz = pos.z;
        ac.disableActionState(0);
        ac.disableActionState(1);
        ac.setActionState(3, false, false, false, false, false, false, true);
        rushTarget = pos;
        if(chageDir) {
            faceTarget(rushTarget);
        }
        if(action != -1) {
            forceUpdate(action);
        }
        if(showEffect) {
            EffectManager.getInstance().playActionEffect(this, "rush1", 0, 0, 0, this);
        }
    }

    /// <summary>
    /// After the base update, a change to any action other than the one tied to effect 3 drops that
    /// effect and shows the weapon again.
    /// </summary>
    public override void forceUpdate(int action, bool isForce = false, int playTime = -1, int endAction = 0 , bool resetAct = false, int actHash = -1, float actTime = 0)
    {
        base.forceUpdate(action, isForce, playTime, endAction, resetAct, actHash, actTime);

        if(equEffectAct != -1 && equEffectAct != action)
        {
            removeEffect(3);
            setWeaponState(true);
            equEffectAct = -1;
        }
    }

    /// <summary>
    /// Ends any rush, jump or knock-up at once. Rushes and point jumps snap to rushTarget. Anchor
    /// jumps snap to the anchor's current scaled point. A knock-up puts the avatar back at zero
    /// height.
    /// </summary>
    public virtual void cancelJumpAndRushActions() {
        if(ac.isDoingAction(3)) {
            ac.disableActionState(3);
            setPosPoint(rushTarget.x, rushTarget.y, rushTarget.z);
        }
        if(ac.isDoingAction(1)) {
            if(_jumpTf == null) {
                setPosPoint(rushTarget.x, rushTarget.y, rushTarget.z);
            } else {
                Vector3 _jumpPoint = _jumpTf.transform.localToWorldMatrix.MultiplyPoint(_jumpOffsetPos) * 100;
                setPosPoint(_jumpPoint.x, _jumpPoint.y, _jumpPoint.z);
            }
            ac.disableActionState(1);
        }
        if(ac.isDoingAction(7)) {
            avatar.transform.localPosition = Vector3.zero;
            ac.disableActionState(7);
        }
    }

    /// <summary>
    /// Ends a rush at a position given by the caller instead of rushTarget.
    /// </summary>
    public void stopRush(float posX, float posY, float posZ) {
        ac.disableActionState(3);
        setPosPoint(posX, posY, posZ);
        OnCompleteRushing();
    }

    /// <summary>
    /// Moves straight toward rushTarget in 3D at RUSH_SPEED. For example, with distance 30 and a
    /// step of 16.7, it moves 16.7. On the next frame the remaining 13.3 is less than the step, so
    /// it snaps to the target and completes.
    /// </summary>
    protected virtual void animalRush(float deltaTime = 0) {
        float speed = (float)(RUSH_SPEED * deltaTime); // 每秒速度转换为每帧速度
        Vector3 pv = rushTarget - _currentPoint;
        float distance = (float)Math.Sqrt(pv.sqrMagnitude);
        if(distance >= speed) {
            pv *= speed / distance;
            setPosPoint(_currentPoint.x + pv.x, _currentPoint.y + pv.y, _currentPoint.z + pv.z);
        } else {
            setPosPoint(rushTarget.x, rushTarget.y, rushTarget.z);
            ac.disableActionState(3);
            OnCompleteRushing();
        }
    }

    /// <summary>
    /// Leaves action 1 if the rush had switched to it.
    /// </summary>
    protected virtual void OnCompleteRushing() {
        if(curAction == 1) {
            forceUpdate(0);
        }
    }
    /// <summary>
    /// Ignored for times under 0.4 seconds, for dead characters, and when there is no avatar.
    /// Otherwise it lifts the avatar by flyHeight while state 7 is on.
    /// </summary>
    public void blowFly(float flyTime, int action, float flyHeight = 1.0f) {
        if(flyTime < MIN_FLY_TIME) {
            return;
        }
        if(anData.isDead) {
            return;
        }
        if(avatar == null) {
            return;
        }
        if(_flyStartTime == -1) {
            _flyStartTime = Time.realtimeSinceStartup;
        }
        float flyEndTime = Time.realtimeSinceStartup + flyTime;
        if(flyEndTime > _flyEndTime) {
            _flyEndTime = flyEndTime;
        }
        if(flyTime == -1) // 无限高度 代表在服务器发送击飞状态为 没有结束击飞状态 
        {
            _flyEndTime = 0;
        }
        _flyHeight = flyHeight;
        if(action != -1) {
            forceUpdate(action);
        }
        ac.setActionState(7, false, false, false, false, false, false, true);
    }
    /// <summary>
    /// Three phases on the avatar's local height. It rises linearly for 0.2 s; for example, at 0.1
    /// s with height 1 it is at 0.5. In the middle it bobs 0.1 around the height with sin(5t). In
    /// the last 0.2 s it falls linearly. After that it is reset, state 7 ends and OnCompleteFly
    /// runs.
    /// </summary>
    protected virtual void animalFly(float deltaTime = 0) {
        if(avatar == null) {
            return;
        }
        float time = Time.realtimeSinceStartup;
        float flyTime = time - _flyStartTime; // 击飞持续时间
        if(time < _flyEndTime) {
            if(flyTime < FLY_UP_TIME) {
                avatar.transform.localPosition = new Vector3(0, (float)(_flyHeight * (flyTime / FLY_UP_TIME)), 0);
            } else if(FLY_DOWN_TIME > (_flyEndTime - time)) {
                float leftTime = _flyEndTime - time;
                avatar.transform.localPosition = new Vector3(0, (float)(_flyHeight * (leftTime / FLY_UP_TIME)), 0);
            } else { // 击飞效果的晃动
                avatar.transform.localPosition = new Vector3(0, (_flyHeight + 0.1f * (float)Math.Sin(flyTime * 5)), 0);
            }
        } else {
            _flyStartTime = -1;
            avatar.transform.localPosition = Vector3.zero;
            ac.disableActionState(7);
            OnCompleteFly();
        }
    }
    protected virtual void OnCompleteFly() {

    }

    /// <summary>
    /// Jump onto a moving anchor. setJumpOffset must run first, because the landing point is
    /// _jumpOffsetPos in the anchor's space. offsetY is added after scaling.
    /// </summary>
    public void jumpTo(Transform jumpTf, int offsetY,float jumpSpeed = 600.0f, float jumpAcc = 700.0f, int action = -1, bool stillJump = false, bool fromJumpPoint = false, bool toLand = true,int jumpEndAct = 0) {
        if(anData.isDead) {
            return;
        }
        this.fromJumpPoint = fromJumpPoint;//特殊稍发跳跃时使用不同的参数
        ac.disableActionState(0);
        ac.disableActionState(3);
        _jumpStartTime = Time.time;
        _jumpStartPos = currentShowPoint * 100;
        _jumpAcc = jumpAcc;
        _toLand = toLand;
        _jumpEndAct = jumpEndAct;
        Vector3 _jumpPoint = _jumpOffsetPos;
        _jumpPoint = jumpTf.transform.localToWorldMatrix.MultiplyPoint(_jumpPoint);
        _jumpPoint *= 100;
        _jumpPoint.y += offsetY;
        if(_jumpPoint.y > currentPoint.y) {
            // If the target is higher, the launch speed is raised to at least sqrt(2 * rise *
            // gravity) + 50. For example, a rise of 100 with gravity 700 gives 374 + 50 = 424, so
            // the default 600 stays.
            float minSpd = (float)Math.Sqrt(2 * (_jumpPoint.y - currentPoint.y) * jumpAcc) + 50;
            jumpSpeed = minSpd > jumpSpeed ? minSpd : jumpSpeed;
        }
        // Solves y0 + v t - g t^2 / 2 = target for the later, descending root, t = (v + sqrt(v^2 -
        // 2 g dy)) / g. With dy 0, v 600 and g 700, the flight lasts 1200 / 700 = 1.71 s.
        float a = 2 * (_jumpPoint.y - _jumpStartPos.y);
        float b = -2 * jumpSpeed;
        float c = (float)Math.Sqrt(b * b - 4 * jumpAcc * a);
        _jumpLastTime = (-b + c) / (2f * jumpAcc);
        _jumpV = jumpSpeed;
        _jumpTf = jumpTf;
        ac.setActionState(1, false, false, false, stillJump, false, false, true);
        // Picks a random animation set from 1 to getJumpActLen(), retrying until it differs from
        // the last one.
        int tmpActIndex = jumpActIndex;
        while(tmpActIndex == jumpActIndex)
        {
            tmpActIndex = 1 + UnityEngine.Random.Range(0, CommonConfig.getJumpActLen());
        }
        jumpActIndex = tmpActIndex;
        int sCareer = 1;
        if(data is UsData)
        {
            sCareer = (data as UsData).career;
        }
        // Footprint effects in slots 4 and 5, named by career (1 for non-UsData characters).
        // OnCompleteJumping removes them.
        addHangerEffect(4, "u" + sCareer + "_jump1_left"); // 添加左右脚印特效
        addHangerEffect(5, "u" + sCareer + "_jump1_right");
        EffectManager.getInstance().playActionEffect(this, "u1_jump", 0, 0, 0, this);
        forceUpdate(CommonConfig.getJumpStartAct(jumpActIndex));
    }

    /// <summary>
    /// Stores the anchor-relative landing offset, the facing and the rotation used while in flight
    /// and on landing.
    /// </summary>
    public void setJumpOffset(int jumpFaceDir, Vector3 jumpOffsetPos, Quaternion jumpOffsetRot) {
        _jumpFaceDir = jumpFaceDir;
        _jumpOffsetPos = jumpOffsetPos;
        _jumpOffsetRot = jumpOffsetRot;
    }
    /// <summary>
    /// Jump to a fixed point. Same arc as the anchor version, but the target is kept in rushTarget
    /// and _jumpTf is cleared. The character turns only when the target is more than 10 units away
    /// on the ground plane.
    /// </summary>
    public virtual void jumpTo(Vector3 jumpPoint, float jumpSpeed = 600.0f, float jumpAcc = 700.0f, int action = -1, bool stillJump = false, bool fromJumpPoint = false, bool toLand = true, int jumpEndAct = 0) {
        if(anData.isDead) {
            return;
        }
        _jumpTf = null;
        this.fromJumpPoint = fromJumpPoint;//特殊稍发跳跃时使用不同的参数
        ac.disableActionState(0);
        ac.disableActionState(3);
        _jumpStartTime = Time.time;
        _jumpStartPos = currentShowPoint * 100;
        _jumpAcc = jumpAcc;
        _toLand = toLand;
        _jumpEndAct = jumpEndAct;
        if(jumpPoint.y > currentPoint.y) {
            float minSpd = (float)Math.Sqrt(2 * (jumpPoint.y - currentPoint.y) * jumpAcc) + 50;
            jumpSpeed = minSpd > jumpSpeed ? minSpd : jumpSpeed;
        }
        float a = 2 * (jumpPoint.y - _jumpStartPos.y);
        float b = -2 * jumpSpeed;
        float c = (float)Math.Sqrt(b * b - 4 * jumpAcc * a);
        _jumpLastTime = (-b + c) / (2f * jumpAcc);
        _jumpV = jumpSpeed;
        rushTarget = jumpPoint;
        ac.setActionState(1, false, false, false, stillJump, false, false, true);
        if(MathUtil.getDistanceByTwoPoint(currentPoint.x, currentPoint.z, rushTarget.x, rushTarget.z) > 10) {
            faceTarget(rushTarget);
        }
        int sCareer = 1;
        if(data is UsData)
        {
            sCareer = (data as UsData).career;
        }
        addHangerEffect(4, "u" + sCareer + "_jump1_left"); // 添加左右脚印特效
        addHangerEffect(5, "u" + sCareer + "_jump1_right");
        EffectManager.getInstance().playActionEffect(this, "u1_jump", 0, 0, 0, this);

		int tmpActIndex = jumpActIndex;
		while (tmpActIndex == jumpActIndex)
		{
			tmpActIndex = 1 + UnityEngine.Random.Range(0, CommonConfig.getJumpActLen());
		}
		jumpActIndex = tmpActIndex;
		forceUpdate(CommonConfig.getJumpStartAct(jumpActIndex));
	}

    /// <summary>
    /// While in the air, height follows the parabola and ground position moves linearly from the
    /// start to the target by the fraction t / _jumpLastTime. The start animation plays until the
    /// configured start time and the loop animation after it. A zero launch speed uses the loop
    /// animation throughout.
    /// </summary>
    protected virtual void animalJump(float deltaTime = 0) {
        float t = Time.time - _jumpStartTime;
        float a = _jumpLastTime - t;
        if(t < _jumpLastTime) {
            float ut1;
            if(fromJumpPoint)
            {
                ut1 = CommonConfig.getJumpPointStartTime();
            }else
            {
                ut1 = CommonConfig.getJumpStartTime();
            }
            if(_jumpV != 0) {
                if(t < ut1) {
                    forceUpdate(CommonConfig.getJumpStartAct(jumpActIndex));
                }else {
                    forceUpdate(CommonConfig.getJumpLoopAct(jumpActIndex));
                }
            }else {
                forceUpdate(CommonConfig.getJumpLoopAct(jumpActIndex));
            }

			float _y = _jumpStartPos.y + _jumpV * t;
            _y = _y - _jumpAcc * t * t / 2;
            if(_jumpTf == null) {
                Vector3 xxy = rushTarget - _jumpStartPos;
                xxy *= t / _jumpLastTime;
                setPosPoint(_jumpStartPos.x + xxy.x, _y, _jumpStartPos.z + xxy.z);
            }else {
                Vector3 _jumpPoint = _jumpOffsetPos;
                _jumpPoint = _jumpTf.transform.localToWorldMatrix.MultiplyPoint(_jumpPoint);
                _jumpPoint *= 100;
                direction = _jumpFaceDir;
                Vector3 xxy = _jumpPoint - _jumpStartPos;
                xxy *= t / _jumpLastTime;
                setPosPoint(_jumpStartPos.x + xxy.x, _y, _jumpStartPos.z + xxy.z);
                float d = Math.Abs(_y - _jumpPoint.y);
                // a is the time left, so this means t > _jumpLastTime / 3 with the height within 5
                // units of the anchor. For a 1.5 s jump, landing can come after 0.5 s.
                if(t > a / 2 && d < 5) {
                    ac.disableActionState(1);
                    OnCompleteJumping();
                }
            }
            // Puts the shadow on the ground under the jumper when a ground hit is found; otherwise
            // it is offset by -_y.
            if(shadowSp != null) {
                float gy = 0;
                if(MapUtil.GetGroundY2(currentShowPoint, ref gy, 0.1f, 10000f, 10f)) {
                    float off = gy - currentShowPoint.y;
                    setPlanePos(off);
                    shadowSp.setLocation(0, off, 0);
                } else {
                    shadowSp.setLocation(0, -_y, 0);
                }
            }
        } else {
            // After the flight time the character is pinned to the landing point and the shadow is
            // reset to full size.
            t -= _jumpLastTime;
            if(_jumpTf == null) {
                setPosPoint(rushTarget.x, rushTarget.y, rushTarget.z, _toLand);
            }else {
                Vector3 _jumpPoint = _jumpOffsetPos;
                _jumpPoint = _jumpTf.transform.localToWorldMatrix.MultiplyPoint(_jumpPoint);
                _jumpPoint *= 100;
                setPosPoint(_jumpPoint.x, _jumpPoint.y, _jumpPoint.z, _toLand);
            }
            if(shadowSp != null) {
                setPlanePos(0);
                shadowSp.setLocation(0, 0, 0);
                shadowSp.SetDimensions(80, 80);
            }
            // Only point jumps keep playing the landing animation for a configured time. Anchor
            // jumps use 0 and complete on the first landed frame.
            float _stopTime = 0;
            if(_jumpTf == null)
            {
                if(fromJumpPoint)
                {
                    _stopTime = CommonConfig.getJumpPointDownTime();
                }else
                {
                    _stopTime = CommonConfig.getJumpDownTime();
                }
            }

            if(t < _stopTime) {
                // A jump started from a jump point completes on its first landed frame instead of
                // holding the landing animation.
                if(fromJumpPoint)
                {
                    ac.disableActionState(1);
                    OnCompleteJumping();
                    return;
                }
                if(_jumpTf == null)
                {
                    forceUpdate(CommonConfig.getJumpDownAct(jumpActIndex));
                }else
                {
                    forceUpdate(CommonConfig.getJumpDownAct(jumpActIndex));
                }
            } else {
                ac.disableActionState(1);
                OnCompleteJumping();
            }
        }
    }

    protected virtual void setPlanePos(float offsetH) {

    }
    /// <summary>
    /// Removes the footprints and plays the end action. A point jump snaps to the stored data
    /// position. An anchor jump re-parents the root to the anchor at the offset, turns on state 13
    /// and hides the shadow.
    /// </summary>
    public virtual void OnCompleteJumping() {
        removeEffect(4);
        removeEffect(5);
        forceUpdate(_jumpEndAct);
        if(_jumpTf == null)
        {
            setPosPoint(_data.px, _data.py, _data.pz, _toLand);
        }else
        {
            resetRoot(_jumpTf, _jumpOffsetPos, _jumpOffsetRot, Vector3.zero, false);
            ac.setActionState(13, false, false, false, true, true, false, false);
            setShadowState(false);
       }
    }

    /// <summary>
    /// Stops all movement and holds state 16 for 0.2 s. When that time passes, animalTeleport calls
    /// OnCompleteTeleport. vec and actionVo are not used here.
    /// </summary>
    public virtual void teleportTo(Vector3 vec, ArriveActionVo actionVo = null) {
        ac.disableActionState(0);
        ac.disableActionState(3);
        ac.setActionState(16, false, false, false, false, false, false, true);
        stopMove(true);
        forceUpdate(0);
        _teleportStartTime = Time.time;
        _teleportLastTime = _teleportStartTime + 0.2f; // 0.2秒后让人物显示
    }

    /// <summary>
    /// Reuses _teleportStartTime as the current time for the end check.
    /// </summary>
    protected virtual void animalTeleport(float deltaTime = 0) {
        _teleportStartTime = Time.time;
        if(_teleportStartTime >= _teleportLastTime) {
            ac.disableActionState(16);
            OnCompleteTeleport();
        }
    }

    /// <summary>
    /// Clears the jump and fight states, then treats the teleport as reaching the destination.
    /// </summary>
    public virtual void OnCompleteTeleport() {
        ac.disableActionState(1);
        ac.disableActionState(2);
        arriveTarget();
    }

    public void setShadowState(bool val) {
        if(shadowSp != null) {
            shadowSp.setEnable(val);
        }
    }
    /// <summary>
    /// Shows or hides every effect of the type, but stops at the first one with no GameObject.
    /// Hiding then removes them all.
    /// </summary>
    public virtual void showHideEffect(int effectType, bool value) {
        for(int i = 0; i < effectList.Count; i++) {
            if(effectList[i].data.type == effectType) {
                if(effectList[i].gameObject == null) {
                    break;
                }
                effectList[i].gameObject.SetActive(value);
            }
        }
        if(!value) {
            removeEffect(effectType);
        }
    }

    /// <summary>
    /// Applies one server combat update. The value is negated for display. Type 1 sets hp, shows
    /// floating text by tips2, may play the hit reaction, then checks for death and refreshes the
    /// hp bar. Types 2, 6, 4, 10 and 12 set mp, speed, fight state, camp and level.
    /// </summary>
    public virtual void fightUpdate(ProtoFightInfo info) {
        if(info == null) {
            return;
        }
        double dvalue = -info.value;
        long attackor_id = info.attackor_id;
        int skill_id = info.skill_id;
        switch(info.type) {
            case 1:
                anData.hp = info.tips1;
                bool showRelive = true;
                if(info.tips2 == 1 || info.tips2 == 16) {
                    showFlyText((int)info.tips2, dvalue, attackor_id);
                    showInjuryAction(attackor_id, skill_id);
                } else if(info.tips2 == 2) {
                    showFlyText(2, dvalue, attackor_id);
                    showInjuryAction(attackor_id, skill_id);
                } else if(info.tips2 == 3) {
                    showFlyText(3, 0, attackor_id);
                } else if(info.tips2 == 10) {
                    showFlyText(2, dvalue, attackor_id, 5);
                    showInjuryAction(attackor_id, skill_id);
                } else if(info.tips2 == 11) {
                    showFlyText(11, dvalue, attackor_id);
                } else if(info.tips2 == 4) {
                    if(dvalue > 0) {
                        addFightText(1, dvalue, 4, this);
                    } else {
                        showFlyText(1, dvalue, attackor_id);
                    }
                } else if(info.tips2 == 12 ||
                    info.tips2 == 5 ||
                    info.tips2 == 6) {
                    addFightText(1, dvalue, 4, this);
                    showInjuryAction(attackor_id, skill_id);
                } else if(info.tips2 == 15) {
                    // tips2 15 means a death from this update does not show the revive prompt.
                    showRelive = false;
                }
                checkDead(attackor_id, skill_id, showRelive);
                refreshHpBar();
                break;
            case 2:
                anData.mp = info.tips1;
                break;
            case 6:
                data.spd = (int)info.value;
                break;
            case 4:
                updateFightState((int)info.value);
                break;
            case 10:
                resetCamp((int)info.value);
                break;
            case 12:
                anData.lvl = (int)info.value;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only monsters flagged to show an hp bar ask Lua to update it.
    /// </summary>
    protected virtual void refreshHpBar()
    {
        if(anData.kind == AnKind.MONSTER && (anData as MonsterData).isShowHpBar)
        {
            callLuaFun("updateHpBar");
        }
    }

    /// <summary>
    /// A camp change refreshes the name and league label. For the local role it also resets the
    /// camera.
    /// </summary>
    protected virtual void resetCamp(int value)
    {
        if(anData.camp_id != value)
        {
            anData.camp_id = value;
            refreshName();
            refreshLeagueName();
            if(anData.roleId.Equals(PlayerData.getInstance().data.roleId))
            {
                CameraControl.Instance.updateToDefault(true);
            }
        }
    }

    protected virtual void updateFightState(int value)
    {

    }

    /// <summary>
    /// A sourceSet other than -1 forces the text style. Otherwise showFlyText(attacker, type) picks
    /// one, and -1 shows nothing.
    /// </summary>
    protected void showFlyText(int type, double value, long attacker, int sourceSet = -1) {

        int soIdx = (sourceSet == -1) ? showFlyText(attacker,type) : sourceSet;
        if(soIdx != -1) {
            ThingPlayer _attacker = ThingUtil.instance.getThingById(attacker);
            addFightText(type, value, soIdx, _attacker);
        }
    }

    /// <summary>
    /// Text source: type 16 gives 1, the local role's own text gives 0, its pet as attacker gives
    /// 3, and the local role as attacker gives 1. Everything else returns -1, so only fights
    /// involving the local player show numbers.
    /// </summary>
    protected virtual int showFlyText(long attacker, int type = -1) {
        if(type == 16) {
            return 1;
        }
        if(data.roleId == GlobalVar.roleId) {
            return 0;
        }
        if(attacker == PlayerData.getInstance().data.pet_id) {
            return 3;
        }
        if(attacker == GlobalVar.roleId) {
            return 1;
        }
        return -1;
    }

    protected void showSkillText(string wa, string wn, long attacker) {
        if(showFlyText(attacker) != -1) {
            ThingPlayer _attacker = ThingUtil.instance.getThingById(attacker);
            addSkillFlyTxt(wa, wn, _attacker);
        }
    }

    /// <summary>
    /// On 0 hp or less: death handling, death effects, walking and jumping off, and the collider
    /// disabled. A character that gets knocked back then rushes away from the attacker with action
    /// 7.
    /// </summary>
    protected void checkDead(long attackId, int skillId,bool showRelive) {
        if(anData.hp <= 0) {
            dead();
            PlayDeadEffect(showRelive);
            ac.disableActionState(0);
            ac.disableActionState(1);
            if(boxCollider != null) {
                boxCollider.enabled = false;
            }
            if(anData.repelled) // 击退
            {
                ThingPlayer attacker = ThingUtil.instance.getThingById(attackId);
                if(attacker != null) {
                    Vector3 targetPosition = new Vector3(currentPoint.x - attacker.currentPoint.x, 0, currentPoint.z - attacker.currentPoint.z);
                    targetPosition = targetPosition.normalized;
                    float distance = 0.0f;
                    int repelDis = CommonConfig.getDeadKickBack();
                    // Integer Random.Range, so a kick-back of 100 gives a distance from 70 to 129
                    // along the direction away from the attacker.
                    distance = UnityEngine.Random.Range(repelDis - 30, repelDis + 30);
                    targetPosition.x *= distance;
                    targetPosition.z *= distance;
                    targetPosition.x += currentPoint.x;
                    targetPosition.y += currentPoint.y;
                    targetPosition.z += currentPoint.z;
                    PlayRushing(targetPosition, 7, true);
                }
            }
        }
    }

    /// <summary>
    /// Adds the death sound, drops all attached effects and forces action 7 after the base death
    /// effect.
    /// </summary>
    protected override void PlayDeadEffect(bool showRelive = true)
    {
        base.PlayDeadEffect(showRelive);
        PlayDeadSound();
        clearEffectList();
        forceUpdate(7);
    }

    void PlayDeadSound() {
        string deadSound = data.deadSound;
        if(data.deadSound != null) {
            AudioManager.play(deadSound);
        }
    }

    /// <summary>
    /// Death removes the selection marker.
    /// </summary>
    protected virtual void dead() {
        selected = false;
    }


    public override bool canBeSelected {
        get {
            if(anData.isDead) {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Clears every attached effect before adding the buffs, so effects from the character that
    /// used this object before are not kept.
    /// </summary>
    public void playPlayerBuffList(List<BuffVo> buffDataList) {
        clearEffectList(); // 清除所有挂件 (换人物问题 防止主角的buff添加到队友身上)
        if(buffDataList == null) {
            return;
        }
        for(int i = 0, ni = buffDataList.Count; i < ni; i++) {
            playOneBuff(buffDataList[i]);
        }
    }

    /// <summary>
    /// Buff effects use type buffId + 10000, so buff 25 uses 10025. A buff already shown is
    /// skipped. Others are shown if the buff is visible to everyone, is on the local role, or was
    /// cast by it.
    /// </summary>
    public void playOneBuff(BuffVo buffData) {
        if(hasHangerEffect(buffData.buffId + 10000)) {
            return;
        }
        if(buffData.effect != null) {
            if(buffData.effectShowEveryOne == 1 || _data.roleId == GlobalVar.roleId || buffData.attackor == GlobalVar.roleId) {
                addHangerEffect(buffData.buffId + 10000, buffData.effect);
            }
        }
    }

    public void removeOneBuff(int buffId) {
        removeEffect(buffId + 10000);
    }

    /// <summary>
    /// Only for characters with sky_hit 1. The knock-up lasts the longest leftTime among buffs
    /// flagged blowFly; with none it stays -1 and blowFly ignores it. The last matching buff of
    /// each of the other two kinds decides whether that state starts or stops.
    /// </summary>
    public void checkBlowFly() {
        if(anData.sky_hit != 1) {
            return;
        }
        if(anData.buffDataList == null)
            return;
            
        int buffNum = anData.buffDataList.Count;
        float flyTime = -1;
        BuffVo kongJuVo = null;
        BuffVo bianxingVo = null;
        for(int i = 0; i < buffNum; i++) {
            if(anData.buffDataList[i].blowFly) {
                if(flyTime < anData.buffDataList[i].leftTime) {
                    flyTime = anData.buffDataList[i].leftTime;
                }
            } else if(anData.buffDataList[i].kongju) {
                kongJuVo = anData.buffDataList[i];
            } else if(anData.buffDataList[i].bianxing) {
                bianxingVo = anData.buffDataList[i];
            }
        }
        blowFly(flyTime, 35, 1);
        if(kongJuVo != null) {
            if(anData.kongjuState == 0) {
                startKongju(kongJuVo);
            }
        } else {
            if(anData.kongjuState == 1) {
                stopKongju();
            }
        }

        if(bianxingVo != null) {
            if(anData.bianXingState == 0) {
                startBianXing(bianxingVo);
            }
        } else {
            if(anData.bianXingState == 1) {
                stopBianXing();
            }
        }
    }
    public virtual void startKongju(BuffVo buffVo) {
        anData.kongjuState = 1;
    }

    public virtual void stopKongju() {
        anData.kongjuState = 0;
    }
    /// <summary>
    /// Both transform state changes reload the body so the other model is shown.
    /// </summary>
    public virtual void startBianXing(BuffVo buffVo) {
        anData.bianXingState = 1;
        loadBody();
    }

    public virtual void stopBianXing() {
        anData.bianXingState = 0;
        loadBody();
    }
    /// <summary>
    /// Schedules doFirework on the frame timer under the name "playFirework" with a 4-second value.
    /// cancelFirework removes the same callback.
    /// </summary>
    public void playFirework() {
        FrameTimerManager.getInstance().add("playFirework", 4f, doFirework);
    }
    public void cancelFirework() {
        FrameTimerManager.getInstance().removeCallback(doFirework);
    }
    /// <summary>
    /// Plays action 1 once with force, sets state 0 and calls the Lua function
    /// "playerFireworkUIEffect" if it exists, releasing the function reference after the call.
    /// </summary>
    public void doFirework(float deltaTime = 0) {
        forceUpdate(1, true, 1);
        ac.setActionState(0, false, false, false, false, true, false, false);
        LuaFunction fun = LuaManager.getInstance().getFuntion("playerFireworkUIEffect");
        if(fun != null) {
            fun.Call();
            fun.Dispose();
            fun = null;
        }
    }
}
