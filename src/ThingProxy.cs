/*
 * Turns server packets about other movers (entering, moving, fighting, buffs, appearance, drops,
 * leaving) and some locally raised events into changes on the client's scene objects. init binds
 * every handler to an event key through MsgUtil. Each packet handler unpacks a ByteCode body into
 * its Proto type, finds the target with ThingUtil.instance by id, then updates that object's data
 * and calls its state, body or attachment methods. Several handlers return early or skip removal
 * when the id is the local player's. The shield handler and a repeating frame timer share
 * isRunning and setUpdateTime so that a burst of shield events leads to one refresh.
 */
using System.Collections.Generic;
using LuaInterface;
using Proto;
using UnityEngine;

/// <summary>
/// Handlers can only run after init has added the MsgUtil listeners, because that is the only place
/// they are bound to event keys.
/// </summary>
public class ThingProxy : BaseProxy
{
    public override string name
    {
        get
        {
            return "ThingProxy";
        }
    }

    /// <summary>
    /// Action id checked on the local player in onUseSkill; while that action is active, skill
    /// requests are logged and dropped.
    /// </summary>
    private const int STATE_JUMP = 1;

    /// <summary>
    /// True while the update_shield timer is registered, so repeated UPDATE_SHIELD events do not
    /// add a second timer.
    /// </summary>
    private bool isRunning;
    /// <summary>
    /// Real time of the last camera shake started by onUpdateFightInfo; a hit within 0.1 s of it
    /// does not shake again.
    /// </summary>
    private float lastShakeTime;
    /// <summary>
    /// Real time of the latest UPDATE_SHIELD event, and -1 before any has arrived; the timer
    /// refreshes shields only once 0.5 s have passed since this value.
    /// </summary>
    private float setUpdateTime = -1.0f;


    /// <summary>
    /// Numeric keys carry ByteCode packets from the server. The upper-case keys receive other
    /// payloads: a LuaTable, a skill id value, a JumpVO or a JingLingAddData.
    /// </summary>
    public override void init()
    {
        MsgUtil.addEventListener("80400102", onOtherPlayerEnterWorld);
        MsgUtil.addEventListener("80400201", activeFightPlay);
        MsgUtil.addEventListener("80400202", onUpdateFightInfo);

        //宠物
        MsgUtil.addEventListener("80400103", onPetEnter);

        //下线，切换场景
        MsgUtil.addEventListener("80400104", thingDisappear);

        //移动
        MsgUtil.addEventListener("80400105", thingMoveHandler);

        //怪物
        MsgUtil.addEventListener("80400111", onMonsterEnter);

        //状态
        MsgUtil.addEventListener("80400208", onUpdatePlayerState);

        //跳跃
        MsgUtil.addEventListener("80400214", rPlayerJump);

        //打击在身体表现上的反馈
        MsgUtil.addEventListener("80400225", onHitBack);

        //掉落物
        MsgUtil.addEventListener("80400112", onDropItem);

        //名字变更
        MsgUtil.addEventListener("81400105", onUpdatePlayerName);

        //变身
        MsgUtil.addEventListener("80405101", onTransfer);

        //Buff变更
        MsgUtil.addEventListener("80400203", onFightBuff);
        MsgUtil.addEventListener("80400205", onRemoveFightBuff);
        MsgUtil.addEventListener("80400207", onAddFightBuff);
        
        //玩家采集状态
        MsgUtil.addEventListener("80400320", onUpdateCollectState);
		
        //技能
        MsgUtil.addEventListener("USE_SKILL", onUseSkill);
        MsgUtil.addEventListener("USE_SKILL_CSHARP", onCSharpUseSkill);

        //场景加载
        MsgUtil.addEventListener("SCENE_LOADED", onSceneLoaded);

        //显示地图mesh
        MsgUtil.addEventListener("SHOW_MAP_MESH", onShowMapMesh);
        
        //跳
        MsgUtil.addEventListener("PLAYER_JUMP", onPlayerJump);

        //护盾
        MsgUtil.addEventListener("UPDATE_SHIELD", onUpdateShieldState);
        
        //精灵添加
        MsgUtil.addEventListener("ADD_FOLLOW_JINGLING", onAddFollowJingLing);
        MsgUtil.addEventListener("REMOVE_FOLLOW_JINGLING", onRemoveFollowJingLing);
    }

    /// <summary>
    /// Spawns an owner's follower as a PetData of kind JINGLING with no shadow, speed 200 and hp
    /// 1/1 at the position in jdata. Its id is jdata.selfId and its master is jdata.ownerId.
    /// onUpdatePlayerState case 31 builds this payload and passes it to callFunc under this
    /// handler's key.
    /// </summary>
    private void onAddFollowJingLing(object o)
    {
        JingLingAddData jdata = o as JingLingAddData;
        PetData data = null;
        data = new PetData(0x02);
        data.showShadow = false;
        data.kind = AnKind.JINGLING;
        data.beast_id = jdata.sharpId;

        data.roleId = jdata.selfId;
        data.spd = 200;
        data.px = jdata.px;
        data.py = jdata.py;
        data.pz = jdata.pz;

        data.maxHp = 1;
        data.hp = 1;

        data.master_id = jdata.ownerId;
        ThingUtil.instance.addPet(data);
    }

    private void onRemoveFollowJingLing(object o)
    {
        // Removes the thing whose id is jdata.selfId, the same id that onAddFollowJingLing gave
        // the follower.
        JingLingAddData jdata = o as JingLingAddData;
        ThingUtil.instance.removeThing(jdata.selfId);
    }

    private void onShowMapMesh(object obj)
    {
        // A missing mapMesh entry counts as false. The flag is copied into bo before the table
        // handle is disposed.
        LuaTable table = LuaManager.getInstance().getTable("DataCenter");
        bool bo = table["mapMesh"] != null && (bool) table["mapMesh"];
        table.Dispose();
        Scene3DControl.getInstance().showSceneMesh(bo);
    }

    /// <summary>
    /// Builds a UsData for another player entering view, adds it through ThingUtil, then restores
    /// that player's seat on a cooperate mount from sun_bath_info. If a thing with role_id already
    /// exists, the whole packet is ignored, including its mount seating.
    /// </summary>
    private void onOtherPlayerEnterWorld(object obj)
    {
        ByteCode bc = (ByteCode) obj;
        Proto80400102 msg = MsgUtil.unSerialize(bc.getBody(), typeof(Proto80400102)) as Proto80400102;
        if (ThingUtil.instance.getThingById(msg.role_id) != null)
        {
            return;
        }
        UsData data = new UsData();
        data.roleId = msg.role_id;
        data.nickname = msg.name;
        data.lvl = msg.level;
        data.gender = msg.sex;
        data.scene_id = msg.scene_id;
        data.dir = msg.toward;
        data.hp = msg.blood;
        data.maxHp = msg.max_blood;
        data.pk_state = msg.pk_state;
        data.spd = msg.speed;
        data.career = msg.career;
        data.fight_state = msg.fight_state;
        // The level comes from VipData.getVipLv applied to vip_type; the raw vip_type is not
        // stored.
        data.vipLv = VipData.getVipLv(msg.vip_type);
        data.force = msg.force;

        data.camp_id = msg.camp_id;
        data.league_id = msg.league_id;
        data.league_name = msg.league_name;
        data.gather_state = msg.gather_state;
        data.ascription_state = msg.ascription_state;

        data.px = msg.coord.pixel_x;
        data.py = msg.coord.pixel_y;
        data.pz = msg.coord.pixel_z;
        
        data.wingId = msg.shape_info.wing;
        data.mount_id = msg.shape_info.mount_shape;
        data.fairyId = msg.shape_info.fairy_shape;
        data.faqiId = msg.shape_info.mw_shape;
        data.spoorId = msg.shape_info.spoor_shape;
        data.fashion_weapon_id = msg.shape_info.fashion_weapon_id;
        data.fashion_clothes_id = msg.shape_info.fashion_clothes_id;
        data.fashionHeadId = msg.shape_info.fashion_headdress_id;
        data.longmaiId = msg.shape_info.longmai_shape;
        data.jinglingId = msg.shape_info.fairy_id;
        data.transId=msg.model_id;

        // Swim state follows the swim_act flag of the local player's current scene config, not
        // msg.scene_id.
        if (MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id).swim_act == 1)
            data.curState.setState(AnState.SWIM, true);
        else
            data.curState.setState(AnState.SWIM, false);


        // RIDE is set when mount_id is non-zero. BATTLE is set for any non-zero fight_state, so
        // fight_state 2 also counts as in battle.
        if (data.mount_id != 0)
            data.curState.setState(AnState.RIDE, true);
        else
            data.curState.setState(AnState.RIDE, false);

        if (data.fight_state == 0)
            data.curState.setState(AnState.BATTLE, false);
        else
            data.curState.setState(AnState.BATTLE, true);

        data.weapon_id = msg.shape_info.weapon;
        data.clothes_id = msg.shape_info.clothes;
        data.kind = AnKind.USER;
        UserPlayer up = ThingUtil.instance.addUser(data);
        
        //太阳浴霸数据
        if (msg.sun_bath_info.value1 != 0)
        {
            // The entering player is in seat 1. The mount is found by object id, or created at the
            // player's position with a generated roleId, and setPlayer links the data to the mount
            // on both paths before the player is seated.
            if (msg.sun_bath_info.value2 == data.roleId)
            {
                //自己
                CooperateMount mount = ThingUtil.instance.getThingByObjId((int) msg.sun_bath_info.value1) as CooperateMount;
                if (mount == null)
                {
                    CooperateMountData mdata = new CooperateMountData();
                    mdata.mustShow = true;
                    mdata.kind = AnKind.CO_MOUNT;
                    mdata.roleId = CooperateMountData.genId();
                    mdata.objId = (int) msg.sun_bath_info.value1;

                    mdata.px = data.px;
                    mdata.py = data.py;
                    mdata.pz = data.pz;

                    mdata.mainId = data.roleId;

                    mount = ThingUtil.instance.addCoMount(mdata);
                    mdata.setPlayer(mount);
                }
                else
                {
                    ((mount.data as CooperateMountData)).px = data.px;
                    ((mount.data as CooperateMountData)).py = data.py;
                    ((mount.data as CooperateMountData)).pz = data.pz;
                    ((mount.data as CooperateMountData)).mainId = data.roleId;
                    ((mount.data as CooperateMountData)).setPlayer(mount);
                }
                mount.addRider(1, up);

                // Seat 2 is filled only if that rider is already in the scene; otherwise nothing
                // more is done here.
                if (msg.sun_bath_info.value3 != 0)
                {
                    UserPlayer up2 = ThingUtil.instance.getThingById(msg.sun_bath_info.value3) as UserPlayer;
                    if (up2 != null)
                    {
                        mount.addRider(2, up2);
                    }
                }
            }
            else if (msg.sun_bath_info.value3 == data.roleId)
            {
                UserPlayer up2 = ThingUtil.instance.getThingById(msg.sun_bath_info.value2) as UserPlayer;
                if (up2 != null)
                {
                    long mountId = ((up2.data as MpData)).comountRoleId;
                    if (mountId != 0)
                    {
                        CooperateMount mount = ThingUtil.instance.getThingById(mountId) as CooperateMount;
                        if (mount != null)
                        {
                            mount.addRider(2, up);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates a MonsterData of kind MONSTER from the packet and adds it as an animal. A packet for
    /// an ai_id that is already present is ignored. maxHp comes from max_blood and current hp from
    /// ai_blood.
    /// </summary>
    private void onMonsterEnter(object obj)
    {
        ByteCode bc = (ByteCode)obj;
        Proto80400111 msg = MsgUtil.unSerialize(bc.getBody(), typeof(Proto80400111)) as Proto80400111;
        if (ThingUtil.instance.getThingById(msg.ai_id) != null)
        {
            return;
        }
        MonsterData data = new MonsterData(msg.ai_id, msg.ai_sort);
        data.kind = AnKind.MONSTER;
        data.px = msg.coord.pixel_x;
        data.py = msg.coord.pixel_y;
        data.pz = msg.coord.pixel_z;
        data.maxHp = msg.max_blood;
        data.hp = msg.ai_blood;
        data.spd = msg.speed;
        data.scene_id = msg.scene_id;
        data.space_id = msg.space_id;
        data.fight_state = msg.fight_state;
        data.dir = msg.toward;
        data.sub_id = msg.sub_id;
        data.reliveSec = msg.relive_sec;
        data.otherLvl = msg.other_lvl;
        data.otherName = msg.other_name;
        ThingUtil.instance.addAnimal(data);
    }

    private void onSceneLoaded(object bc)
    {
    }

    /// <summary>
    /// Applies a server path to a mover other than the local player. Unknown ids and pets or escort
    /// cars are skipped.
    /// </summary>
    private void thingMoveHandler(object bc)
    {
        ByteCode b = (ByteCode)bc;
        Proto80400105 msg = MsgUtil.unSerialize(b.getBody(), typeof(Proto80400105)) as Proto80400105;
        long roleId = msg.mover_id;
        if (roleId.Equals(PlayerData.getInstance().data.roleId))
        {
            return;
        }
        AnimalPlayer up = ThingUtil.instance.getThingById(roleId) as AnimalPlayer;
        if (up == null) return;
        if (up.data.kind == AnKind.PET || up.data.kind == AnKind.CAR) return;//宠物是相对移动
        if (up.data.kind == AnKind.USER || up.data.kind == AnKind.PLAYER)
        {
            // A non-zero comountConfigId marks a player on a cooperate mount. The owner's path is
            // redirected to the mount object through comountRoleId, and a passenger's moves are
            // dropped.
            if ((up.data as MpData).comountConfigId != 0)
            {
                if ((up.data as MpData).isComountOwner)
                {
                    up = ThingUtil.instance.getThingById((up.data as MpData).comountRoleId) as AnimalPlayer;
                }
                else
                {
                    return;
                }
            }
        }
        // Checked again because the mount lookup above can return null.
        if (up == null) return;
        List<ProtoCoord> list = msg.step_list;
        // An empty step list only turns the mover to msg.toward.
        if (msg.step_list.Count == 0)
        {
            up.direction = msg.toward;
            return;
        }
        // Each ProtoCoord becomes one waypoint in the same order; three steps give three Vector3
        // targets for walking.
        List<Vector3> moves = new List<Vector3>();
        for (int i = 0; i < list.Count; i++)
        {
            Vector3 v;
            v.x = list[i].pixel_x;
            v.y = list[i].pixel_y;
            v.z = list[i].pixel_z;
            moves.Add(v);
        }
        up.walking(moves);
    }

    /// <summary>
    /// Handles a skill request from Lua. skillId and targetId must be present; isAuto is optional
    /// and stays false when missing or unparsable. The ids are parsed from their string form, so
    /// non-numeric text throws. Nothing happens while GlobalVar.isActing is set, when the local
    /// player is absent, or while it is doing STATE_JUMP.
    /// </summary>
    private void onUseSkill(object obj)
    {
        if (GlobalVar.isActing) return;
        LuaTable lt = obj as LuaTable;
        if (lt["skillId"] == null || lt["targetId"] == null)
        {
            LuaUtil.log("skill null");
            return;
        }
        bool isAuto = false;
        if (lt["isAuto"] != null)
            bool.TryParse(lt["isAuto"].ToString(), out isAuto);

        int skillId = int.Parse(lt["skillId"].ToString());
        long targetId = long.Parse(lt["targetId"].ToString());

        RolePlayer mp = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
        if (mp == null)
        {
            return;
        }
        if (mp.ac.isDoingAction(STATE_JUMP))
        {
            LuaUtil.log("skill STATE_JUMP");
            return;
        }
        // The current action is cleared before the skill starts.
        mp.clearAction(false);
        // Only manual casts reset the control time with CommonConfig.getTempHookTime; auto casts
        // leave it untouched.
        if (!isAuto)
        {
            HookControl.getInstance().resetControlTime(CommonConfig.getTempHookTime());
        }
        LuaUtil.log("fightControl.useSkil");
        mp.fightControl.useSkill(skillId, targetId, isAuto);
    }

    /// <summary>
    /// Takes the skill id from obj's string form and uses target 0. It always counts as a manual
    /// cast, so the control time is always reset. It checks no jump state before casting.
    /// </summary>
    private void onCSharpUseSkill(object obj)
    {
        if (GlobalVar.isActing) return;
        int skillId = int.Parse(obj.ToString());
        long targetId = 0;
        RolePlayer mp = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
        mp.clearAction(false);
        HookControl.getInstance().resetControlTime(CommonConfig.getTempHookTime());
        mp.fightControl.useSkill(skillId, targetId, false);
    }

    /// <summary>
    /// Applies an hp change to the fighter, then handles extras by type. Hurt can shake the camera
    /// and refresh the role and target hp UI. Cure refreshes only the role hp UI. Change swaps the
    /// model to the object id carried in fight_info.value.
    /// </summary>
    private void onUpdateFightInfo(object obj)
    {
        //战斗血量之类变动
        ByteCode b = (ByteCode)obj;
        Proto80400202 msg = MsgUtil.unSerialize(b.getBody(), typeof(Proto80400202)) as Proto80400202;
        if (msg == null)
        {
            return;
        }
        AnimalPlayer ap = ThingUtil.instance.getThingById(msg.fighter_id) as AnimalPlayer;
        if (ap != null)
        {
            ap.fightUpdate(msg.fight_info);
            if (msg.fight_info.type == FightHpTyp.Hurt)
            {
                //抖动
                if (msg.fight_info.skill_id != 0)
                {
                    BaseSkill bs = BaseSkill.getBaseSkill(msg.fight_info.skill_id);
                    if (msg.fight_info.attackor_id == GlobalVar.roleId)
                    {
                        //只有自己的攻击才会抖动
                        if (Time.realtimeSinceStartup - lastShakeTime > 0.1f)
                        {
                            // Shake settings come from the skill's step 1. A shake starts only if
                            // both time and amplitude are positive, and only then is lastShakeTime
                            // moved. The amplitude is scaled by 0.01, so 50 becomes 0.5. Hits at
                            // 5.00 s and 5.05 s give at most one shake.
                            float sTime = bs.getShakeTime(1);
                            float sPos = bs.getShakeGapPos(1);
                            float sDelay = bs.getShakeDelay(1);
                            if (sTime > 0 && sPos > 0)
                            {
                                lastShakeTime = Time.realtimeSinceStartup;
                                ShakeUtil.beginShake(sTime, sPos * 0.01f, sDelay);
                            }
                            // The animator action is checked separately from the shake settings.
                            // It plays whenever the skill names one and the 0.1 s window has
                            // passed.
                            string animator = bs.getShakeAnimator(1);
                            if (animator != null)
                            {
                                ShakeUtil.playAnimatorAction(animator);
                            }
                        }
                    }
                }
                //刷新界面血条
                if (msg.fighter_id == PlayerData.getInstance().data.roleId)
                {
                    MsgUtil.callFunc("REFRESH_ROLE_HP");
                }

                //刷新目标血条
                if (msg.fighter_id == PlayerData.getInstance().selectedId)
                {
                    // The target hp UI refreshes only when the hurt fighter is the one currently
                    // selected.
                    MsgUtil.callFunc("REFRESH_TARGET_DATA", ap.anData);
                }
            }
            else if (msg.fight_info.type == FightHpTyp.Cure)
            {
                //刷新界面血条
                if (msg.fighter_id == PlayerData.getInstance().data.roleId)
                {
                    MsgUtil.callFunc("REFRESH_ROLE_HP");
                }
            }
            else if (msg.fight_info.type == FightHpTyp.Change)
            {
                //刷新界面怪物皮肤
                ap.data.objId = (int) msg.fight_info.value;
                // After objId changes, a monster's default source is reset. The body url is then
                // reset and the body reloaded from the new id.
                if (ap.data is MonsterData)
                {
                    (ap.data as MonsterData).resetDefaultSrc();
                }
                ap.resetBodyUrl();
                ap.loadBody();
            }
        }
    }


    /// <summary>
    /// Plays an attack by another fighter. When the fighter is the local player, the target ids are
    /// only appended to the attack in progress, if there is one, and nothing is played.
    /// </summary>
    private void activeFightPlay(object obj)
    {
        Proto80400201 msg = MsgUtil.unSerialize(((ByteCode)obj).getBody(), typeof(Proto80400201)) as Proto80400201;

        if (msg.fighter_id == GlobalVar.roleId)
        {
            RoleData role = PlayerData.getInstance().data;
            if (role.attacking != null)
            {
                for (int i = 0; i < msg.target_list.Count; i++)
                {
                    role.attacking.targets.Add(msg.target_list[i]);
                }
            }
            return;
        }

        AttackVO va = new AttackVO();
        va.attacker = msg.fighter_id;
        va.target = msg.target_id;
        // Returns when attackPlayer, read after attacker and target are set, is not an
        // AnimalPlayer.
        AnimalPlayer ap = va.attackPlayer as AnimalPlayer;
        if (ap == null)
        {
            return;
        }
        va.skillData = new SkillListVO();
        va.skillData.skillID = msg.skill_id;
        va.skillData.skillLvl = msg.skill_level;
        // A skill_step of 0 is treated as step 1, so 0 becomes 1 and 3 stays 3.
        va.skillData.attack_step = msg.skill_step == 0 ? 1 : msg.skill_step;
        va.targetPoint = new Vector3();
        va.targetPoint.x = msg.skill_coord.pixel_x;
        va.targetPoint.y = msg.skill_coord.pixel_y;
        va.targetPoint.z = msg.skill_coord.pixel_z;
        va.targets = new List<long>();
        for (int i = 0; i < msg.target_list.Count; i++)
		{
			va.targets.Add(msg.target_list[i]);
		}
        // A pet gets ATTACKING set on its state, and that state is pushed to the follower before
        // the attack plays.
        if (ap.data.kind == AnKind.PET)
        {
            (ap.data as PetData).curState.setState(AnState.ATTACKING, true);
            (ap as Follower).setState((ap.data as PetData).curState, false);
        }
        ap.attack(va);
    }

    /// <summary>
    /// Ignores the local player's own jump. Only action_type 1 or 3 becomes a JumpVO for
    /// onPlayerJump; other types are dropped.
    /// </summary>
    private void rPlayerJump(object obj)
    {
        ByteCode bc = (ByteCode)obj;
        Proto80400214 msg = MsgUtil.unSerialize(bc.getBody(), typeof(Proto80400214)) as Proto80400214;

        if (msg.mover_id == GlobalVar.roleId)
        {
            return;
        }
        if (msg.action_type == 3 || msg.action_type == 1)
        {
            JumpVO jd = new JumpVO();
            jd.roleId = msg.mover_id;
            jd.targetPoint = new Vector3(msg.pixel_x, msg.pixel_y, msg.pixel_z);
            onPlayerJump(jd);
        }
    }

    /// <summary>
    /// Rushes the mover to the packet's point. When attacker and mover are the same, Rush gets 1
    /// and true, and this is skipped for kind PLAYER. Otherwise Rush gets -1. Unknown movers are
    /// ignored.
    /// </summary>
    private void onHitBack(object obj)
    {
        ByteCode bc = (ByteCode)obj;
        Proto80400225 msg = MsgUtil.unSerialize(bc.getBody(), typeof(Proto80400225)) as Proto80400225;

        AnimalPlayer ap = ThingUtil.instance.getThingById(msg.mover_id) as AnimalPlayer;
        Vector3 rTarget = new Vector3(msg.pixel_x, msg.pixel_y, msg.pixel_z);
        if (ap != null)
        {
            if (msg.attack_id == msg.mover_id)
            {
                //自己冲
                if (ap.data.kind != AnKind.PLAYER)
                    ap.Rush(rTarget, 1, true);
            }
            else
            {
                //被击飞
                ap.Rush(rTarget, -1);
            }
        }
    }

    /// <summary>
    /// The first event registers a 0.1 s repeating timer. Every event moves setUpdateTime forward,
    /// so a burst of events leads to a single updateShieldState call.
    /// </summary>
    private void onUpdateShieldState(object obj)
    {
        if (!isRunning)
        {
            isRunning = true;
            FrameTimerManager.getInstance().add("update_shield", 0.1f, onDelayUpdateField, -1 , null , 10);
        }
        setUpdateTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Each tick checks whether more than 0.5 s have passed since the last event. If so, it
    /// refreshes shields, clears isRunning and removes itself, so the next event starts a new
    /// timer. With events at 1.0 s and 1.3 s, ticks before 1.8 s do nothing and the first tick
    /// after 1.8 s refreshes.
    /// </summary>
    private void onDelayUpdateField(float f)
    {
        if (Time.realtimeSinceStartup - setUpdateTime > 0.5f)
        {
            ThingUtil.instance.updateShieldState();
            isRunning = false;
            FrameTimerManager.getInstance().removeCallback(onDelayUpdateField);
        }
    }

    /**
     * 跳跃
     */

    private void onPlayerJump(object obj)
    {
        // Receives a JumpVO from PLAYER_JUMP or rPlayerJump. A RolePlayer's current action is
        // cleared before jumpFromData; other animals jump directly. Unknown ids are ignored.
        JumpVO vo = (JumpVO)obj;
        AnimalPlayer ap = ThingUtil.instance.getThingById(vo.roleId) as AnimalPlayer;
        if (ap != null)
        {
            if (ap is RolePlayer)
            {
                (ap as RolePlayer).clearAction(false);
            }
            ap.jumpFromData(vo);
        }
    }

    /// <summary>
    /// Spawns a pet for type 0 or an escort car for type 1. A beast_id of 0 or any other type is
    /// ignored. If the master is present, it records the id as pet_id or escort_id, which
    /// thingDisappear and onUpdatePlayerState use to find it.
    /// </summary>
    private void onPetEnter(object obj)
    {
        ByteCode bc = (ByteCode)obj;
        Proto80400103 msg = MsgUtil.unSerialize(bc.getBody(), typeof(Proto80400103)) as Proto80400103;
        if (msg.beast_id == 0)
        {
            return;
        }

        PetData data = null;
        if (msg.type == 0)
        {
            data = new PetData(0x01);
            data.showShadow = true;
            data.kind = AnKind.PET;
            data.mount_shape = msg.mount_shape;
        }
        else if (msg.type == 1)
        {
            data = new PetData(0x03);
            data.showShadow = true;
            data.kind = AnKind.CAR;
            data.mount_shape = msg.mount_shape;
        }
        if (data == null)
        {
            return;
        }
        data.weapon_shape = msg.weapon_shape;
        // The spawned id is the packet's beast_id, while PetData.beast_id holds beast_sort.
        data.roleId = msg.beast_id;
        data.master_id = msg.master_id;
        data.beast_id = msg.beast_sort;

        data.wing_shape = msg.beast_wing;
        data.dir = msg.toward;
        data.spd = msg.beast_speed;
        data.px = msg.location.pixel_x;
        data.py = msg.location.pixel_y;
        data.pz = msg.location.pixel_z;

        data.maxHp = 1;
        data.hp = 1;

        data.space_id = msg.space_id;
        UserPlayer mp = ThingUtil.instance.getThingById(data.master_id) as UserPlayer;
        if (mp != null)
        {
            if (msg.type == 0)
            {
                mp.usData.pet_id = msg.beast_id;
            }
            else if (msg.type == 1)
            {
                mp.usData.escort_id = msg.beast_id;
            }
        }
        ThingUtil.instance.addPet(data);
    }

    /// <summary>
    /// Removes a mover that left view, together with what is attached to it. The local player's own
    /// id is never removed here, though its selection and collect checks still run.
    /// </summary>
    private void thingDisappear(object bc)
    {
        Proto80400104 msg = MsgUtil.unSerialize((bc as ByteCode).getBody(), typeof(Proto80400104)) as Proto80400104;
        long roleId = msg.mover_id;
        if (!roleId.Equals(PlayerData.getInstance().data.roleId))
        {
            UserPlayer up1 = ThingUtil.instance.getThingById(roleId) as UserPlayer;
            if (up1 != null)
            {
                // For another player, the pet, escort and follower are removed first, and each
                // stored id is cleared.
                if (up1.usData.pet_id != 0)
                {
                    ThingUtil.instance.removeThing(up1.usData.pet_id);
                    up1.usData.pet_id = 0;
                }
                if (up1.usData.escort_id != 0)
                {
                    ThingUtil.instance.removeThing(up1.usData.escort_id);
                    up1.usData.escort_id = 0;
                }
                if (up1.usData.jinglingId != 0)
                {
                    // The follower is removed by the selfId of a JingLingAddData built from the
                    // owner id, the same kind of payload onRemoveFollowJingLing receives.
                    JingLingAddData data = new JingLingAddData();
                    data.ownerId = up1.usData.roleId;
                    ThingUtil.instance.removeThing(data.selfId);
                }
                // Only the mount owner's departure removes the whole mount; a passenger is
                // unseated further down by removeRider.
                if (up1.usData.comountRoleId > 0 && up1.usData.comountOwner.Equals(up1.usData.roleId))
                {
                    CooperateMount mount = ThingUtil.instance.getThingById(up1.usData.comountRoleId) as CooperateMount;
                    if (mount != null)
                    {
                        ThingUtil.instance.removeThing(mount);
                        mount = null;
                    }
                }
                up1 = null;
            }
        }
        // Looked up again: the block above removed only attachments, so another player is still
        // present at this point.
        ThingPlayer tp = ThingUtil.instance.getThingById(roleId);
        if (tp != null)
        {
            // A departing pet or car clears pet_id or escort_id on its master, so later appearance
            // updates stop targeting it.
            if (tp.data.kind == AnKind.PET || tp.data.kind == AnKind.CAR)
            {
                UserPlayer owner = ThingUtil.instance.getThingById((tp.data as PetData).master_id) as UserPlayer;
                if (owner != null)
                {
                    if (tp.data.kind == AnKind.PET)
                    {
                        owner.usData.pet_id = 0;
                    }
                    if (tp.data.kind == AnKind.CAR)
                    {
                        owner.usData.escort_id = 0;
                    }
                }
            }
            else if (tp.data.kind == AnKind.USER || tp.data.kind == AnKind.PLAYER)
            {
                MpData ud = (tp as UserPlayer).mpData;
                if (ud.comountConfigId != 0)
                {
                    CooperateMount mp = ThingUtil.instance.getThingById(ud.comountRoleId) as CooperateMount;
                    if (mp != null)
                    {
                        mp.removeRider(ud.roleId);
                    }
                }
            }
        }
        // If the departing mover was selected, the Lua function c_hookCurMonsterTarget is called
        // with "0" and false.
        if (PlayerData.getInstance().selectedId != 0)
        {
            if (PlayerData.getInstance().selectedId == roleId)
            {
                LuaFunction lf = LuaManager.getInstance().getFuntion("c_hookCurMonsterTarget");
                lf.Call("0", false);
                lf.Dispose();
            }
        }
        if (PlayerData.getInstance().collectId != 0 && PlayerData.getInstance().collectId.Equals(roleId))
        {
            //被采集玩家下线
            RolePlayer mp = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
            mp.onCancelCollect(null);
        }

        // Removal comes last so the lookups above can still find the mover.
        if (!roleId.Equals(PlayerData.getInstance().data.roleId))
        {
            ThingUtil.instance.removeThing(roleId);
        }
    }


    /// <summary>
    /// Applies one change chosen by update_type. Packets with a non-zero error code, or for ids not
    /// in the scene, are ignored. Most cases store a field and then reload the body or call
    /// initPutOn for one attachment type. Pet cases act on the owner's pet_id and stop when it is 0
    /// or the pet is not found. Unlisted types do nothing.
    /// </summary>
    private void onUpdatePlayerState(object bc)
    {
        ByteCode b = (ByteCode)bc;
        if (b.getErrorCode() != 0)
        {
            return;
        }
        Proto80400208 proto80400208 = MsgUtil.unSerialize(b.getBody(), typeof(Proto80400208)) as Proto80400208;
        ThingPlayer tp = ThingUtil.instance.getThingById(proto80400208.role_id);
        if (tp == null)
        {
            return;
        }
        switch (proto80400208.update_type)
        {
            // mount_id takes the value, and RIDE is set when it is non-zero and cleared when it is
            // 0. The state is then applied to the player.
            case 0x01:
                if (proto80400208.value != 0)
                {
                    (tp.data as UsData).mount_id = proto80400208.value;
                    (tp.data as UsData).curState.setState(AnState.RIDE, true);
                    (tp as UserPlayer).setState((tp.data as UsData).curState, true);
                }
                else
                {
                    (tp.data as UsData).mount_id = proto80400208.value;
                    (tp.data as UsData).curState.setState(AnState.RIDE, false);
                    (tp as UserPlayer).setState((tp.data as UsData).curState, true);

                }
                break;
            case 0x3:
                // With the same clothes, only the weapon id is stored and weapons reinitialised.
                // With different clothes, both ids are stored and the whole body is reloaded.
                if ((tp.data as UsData).clothes_id == proto80400208.clothes_id)
                {
                    (tp.data as UsData).weapon_id = proto80400208.weapon_id;
                        (tp as UserPlayer).initWeapons();
                }
                else
                {
                    (tp.data as UsData).weapon_id = proto80400208.weapon_id;
                    (tp.data as UsData).clothes_id = proto80400208.clothes_id;
                    tp.resetBodyUrl();
                    tp.loadBody();
                };
                break;
            case 0xf://翅膀
                (tp.data as UsData).wingId = proto80400208.wing_id;
                (tp as MountPlayer).initPutOn(WingBuilder.TYPE_WING);
                break;
            case 0x17://召唤兽形象
                // The pet's beast_id takes servant_shape, and the pet body is reloaded.
                if ((tp.data as UsData).pet_id != 0)
                {
                    
                    ThingPlayer pet = ThingUtil.instance.getThingById((tp.data as UsData).pet_id);
                    if (pet == null) break;
                    (pet.data as PetData).beast_id = (int)proto80400208.servant_shape;
                    pet.resetBodyUrl();
                    pet.loadBody();
                }
                break;
            // Cases 27, 13, 28 and 29 each store one shape id and put on the matching attachment
            // type again.
            case 27:
                (tp.data as MpData).fairyId = proto80400208.fairy_shape;
                (tp as MountPlayer).initPutOn(WingBuilder.TYPE_FAIRY);
                break;
            case 13:
                (tp.data as MpData).faqiId = proto80400208.mw_id;
                (tp as MountPlayer).initPutOn(WingBuilder.TYPE_FAQI);
                break;
            case 28:
                (tp.data as MpData).spoorId = proto80400208.spoor_shape;
                (tp as MountPlayer).initPutOn(WingBuilder.TYPE_FOOTHOLD);
                break;
            case 19://时装
                (tp.data as UsData).fashion_clothes_id = proto80400208.fashion_clothes;
                (tp.data as UsData).fashion_weapon_id = proto80400208.fashion_weapon;
                (tp.data as UsData).fashionHeadId = proto80400208.fashion_hat;
                tp.resetBodyUrl();
                tp.loadBody();
                (tp as MountPlayer).initPutOn(WingBuilder.TYPE_FASHION);
                break;
            case 24:    //宠物武器变更
                if ((tp.data as UsData).pet_id != 0)
                {
                    ThingPlayer pet = ThingUtil.instance.getThingById((tp.data as UsData).pet_id);
                    if (pet == null) break;
                    (pet.data as PetData).weapon_shape = proto80400208.ser_weapon;
                    pet.resetBodyUrl();
                    pet.loadBody();
                }
                break;
            case 25://宠物坐骑变更
                if ((tp.data as UsData).pet_id != 0)
                {
                    ThingPlayer pet = ThingUtil.instance.getThingById((tp.data as UsData).pet_id);
                    if (pet == null) break;
                    (pet.data as PetData).mount_shape = proto80400208.ser_mount;
                    (pet as MountPlayer).setState((pet.data as PetData).curState, true);
                }
                break;
            case 26://宠物翅膀变更
                if ((tp.data as UsData).pet_id != 0)
                {
                    ThingPlayer pet = ThingUtil.instance.getThingById((tp.data as UsData).pet_id);
                    if (pet == null) break;
                    (pet.data as PetData).wing_shape = proto80400208.ser_wing;
                    (pet as MountPlayer).initPutOn(WingBuilder.TYPE_WING);
                }
                break;
            case 29: //龙脉变更
                (tp.data as MpData).longmaiId = proto80400208.longmai_exterior;
                (tp as MountPlayer).initPutOn(WingBuilder.TYPE_LONGMAI);
                break;
            // fairy_id is stored. A value of 0, or an owner who is swimming, leads to a callFunc
            // under the key bound to onRemoveFollowJingLing. Any other value leads to a callFunc
            // under the key bound to onAddFollowJingLing, at the owner's position.
            case 31:
                (tp.data as MpData).jinglingId = proto80400208.fairy_id;
                if (proto80400208.fairy_id == 0 || (tp.data as MpData).curState.getState(AnState.SWIM))
                {
                    JingLingAddData removeData = new JingLingAddData();
                    removeData.ownerId = (tp.data as MpData).roleId;
                    MsgUtil.callFunc("REMOVE_FOLLOW_JINGLING", removeData);
                }
                else
                {
                    JingLingAddData data = new JingLingAddData();
                    data.ownerId = (tp.data as MpData).roleId;
                    data.px = (tp.data as MpData).px;
                    data.py = (tp.data as MpData).py;
                    data.pz = (tp.data as MpData).pz;
                    data.sharpId = proto80400208.fairy_id;
                    MsgUtil.callFunc("ADD_FOLLOW_JINGLING", data);
                }
                break;
        }
    }

    /// <summary>
    /// Replaces the fighter's whole buff list. Each ProtoStatus is read into a BuffVo, and the list
    /// is sorted, stored on anData and played before checkBlowFly runs. An empty status_list stores
    /// an empty list.
    /// </summary>
    private void onFightBuff(object bc)
    {
        Proto80400203 msg = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400203)) as Proto80400203;
        long fighter_id = msg.fighter_id;
        ThingPlayer tp = ThingUtil.instance.getThingById(fighter_id);
        if (tp == null)
        {
            return;
        }
        List<ProtoStatus> list = msg.status_list;
        int len = list.Count;

        List<BuffVo> arr = new List<BuffVo>();


        for (int i = 0; i < len; i++)
        {
            BuffVo v = new BuffVo();
            v.readFromServer(list[i]);
            arr.Add(v);
        }
        arr = BuffVo.sort(arr);
        (tp as AnimalPlayer).anData.buffDataList = arr;

        (tp as AnimalPlayer).playPlayerBuffList(arr);
        (tp as AnimalPlayer).checkBlowFly();
    }

    /**
     * 移除Buff
     */

    private void onRemoveFightBuff(object bc)
    {
        // Removes one status from the data list and from the visuals, then checks blow-fly again.
        Proto80400205 msg = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400205)) as Proto80400205;
        ThingPlayer tp = ThingUtil.instance.getThingById(msg.fighter_id);
        if (tp == null)
        {
            return;
        }
        (tp as AnimalPlayer).anData.removeBuffData(msg.status);
        (tp as AnimalPlayer).removeOneBuff(msg.status);
        (tp as AnimalPlayer).checkBlowFly();
    }
    /**
         * 添加Buff
         */

    private void onAddFightBuff(object bc)
    {
        // Adds or refreshes one buff. An entry with the same buffId is replaced in place, and its
        // effect is not played again. Only a new buffId is appended and played.
        Proto80400207 msg = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400207)) as Proto80400207;
        ThingPlayer tp = ThingUtil.instance.getThingById(msg.fighter_id);
        if (tp == null)
        {
            return;
        }

        BuffVo v = new BuffVo();
        v.readFromServer(msg.status_detial);
        bool isNew = true;
        List<BuffVo> arr = (tp as AnimalPlayer).anData.buffDataList;
        // Matching uses buffId only, and the first match wins.
        for (int i = 0; i < arr.Count; i++)
        {
            if (arr[i].buffId == v.buffId)
            {
                arr[i] = v;
                isNew = false;
                break;
            }
        }
        if (isNew)
        {
            arr.Add(v);
            arr = BuffVo.sort(arr);
            (tp as AnimalPlayer).playOneBuff(v);
        }

        (tp as AnimalPlayer).checkBlowFly();

        // Runs for both new and refreshed buffs, after the blow-fly check.
        if (!v.canMove)
        {
            (tp as AnimalPlayer).stopMove(true);
        }
    }
    private void onUpdateCollectState(object bc)
    {
        // For the local player, only a state of 0 or below matters, and it cancels collecting. For
        // other players, state 1 starts the collect display and any other value cancels it;
        // unknown players are ignored.
        Proto80400320 msg = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400320)) as Proto80400320;
        if (PlayerData.getInstance().data.roleId.Equals(msg.role_id))
        {
            //自己
            if(msg.state <= 0)
            {
                (ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer).cancelCollect();
            }
        }
        else
        {
            UserPlayer up = ThingUtil.instance.getThingById(msg.role_id) as UserPlayer;
            if (up != null)
            {
                if (msg.state == 1)
                    up.startCollectState();
                else
                    up.cancelCollectState();
            }
        }
    }
    private void onTransfer(object bc)
    {
        // Stores the model id in transId only; nothing is reloaded here.
        Proto80405101 msg = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80405101)) as Proto80405101;
        AnimalPlayer ap = ThingUtil.instance.getThingById(msg.fighter_id) as AnimalPlayer;
        if (ap != null)
        {
            (ap.data as UsData).transId = msg.model;
        }
    }
    private void onUpdatePlayerName(object bc)
    {
        // Only the local player's nickname is updated; rename packets for other roles change
        // nothing here.
        Proto81400105 msg = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto81400105)) as Proto81400105;
        if (msg.role_id == PlayerData.getInstance().data.roleId)
        {
            PlayerData.getInstance().data.nickname = msg.role_name;
        }
    }
    private void onDropItem(object bc)
    {
        // Filters the drop by its viewer lists, then adds it with a protectTime.
        Proto80400112 msg = MsgUtil.unSerialize(((ByteCode)bc).getBody(), typeof(Proto80400112)) as Proto80400112;
        DropItemData ddata = new DropItemData();

        //去掉排除自己的情况
        if (msg.no_viewer_set.IndexOf(GlobalVar.roleId) >= 0)
        {
            //排除自己
            return;
        }

        //有点自己显示
        if (msg.drop_type == 0 || msg.drop_type == 1 || msg.drop_type == 10)
        {
            //自己独有
            if (msg.viewer_set.IndexOf(GlobalVar.roleId) == -1)
            {
                return;
            }
        }
        
        ddata.itemId = msg.item_id;
        ddata.roleId = msg.drop_id;
        ddata.px = msg.pixel_x;
        ddata.py = msg.pixel_y;
        ddata.pz = msg.pixel_z;
        ddata.type = msg.drop_type;
        ddata.kind = AnKind.DROP_ITEM;
        ddata.amount = msg.amount;
        // A no_auto_pickup of 0 allows auto pickup; any other value disables it.
        ddata.isAutoPickUp = msg.no_auto_pickup == 0;
        // LUN_SHA and KING_KILL_DROP drops get a protectTime one tick past cur_tick, whatever the
        // viewer lists hold.
        if (ddata.type == DropType.LUN_SHA || ddata.type == DropType.KING_KILL_DROP)
        {
            ddata.protectTime = GlobalVar.cur_tick + 1;
            ThingUtil.instance.addDropThing(ddata);
        }
        else
        {
            // -1 means not yet decided. Types 0 and 1 get 0, and other types get 0 when the local
            // player is in viewer_set.
            ddata.protectTime = -1;
            if (msg.drop_type == 0 || msg.drop_type == 1)
            {
                ddata.protectTime = 0;
            }
            else
            {
                int len2 = msg.viewer_set.Count;
                long mr = PlayerData.getInstance().data.roleId;
                for (int j = 0; j < len2; j++)
                {
                    if (msg.viewer_set[j] == mr)
                    {
                        ddata.protectTime = 0;
                        break;
                    }
                }
            }
            // Otherwise protection ends left_protect_sec + 1 after cur_tick; cur_tick 100 with
            // left_protect_sec 30 gives 131.
            if (ddata.protectTime == -1)
            {
                ddata.protectTime = GlobalVar.cur_tick + msg.left_protect_sec + 1;
            }
            ThingUtil.instance.addDropThing(ddata);
        }
    }
}
