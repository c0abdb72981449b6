/*
 * A player character that assembles its visible parts around the avatar model: weapons hung on
 * bones, a mount the avatar sits on, and up to seven accessory types in putOnDic, each a Wing
 * built from the matching mpData field. loadBodyComplete starts this after a body load; each part
 * loads asynchronously and calls back (onWeaponInit, onMountInit, onPutOnInit) to be parented and
 * run checkLoadBodyComplete. getRideState reduces mpData's state flags to one ride constant, which
 * setState and updateMountState use to seat the avatar on the mount or under root, and to skip
 * weapons and accessories while flying. With a nonzero comountConfigId, position and direction
 * come from the CooperateMount found by comountRoleId.
 */
using System;
using UnityEngine;
using LuaInterface;
using System.Collections.Generic;

public class MountPlayer : AnimalPlayer
{
    // Ride states of getRideState, as AnimatorControl (ride type 1 flies), ArriveActionVo (2 rides) and AnimalPlayer (3) read them.
    public const int ACTION_ON_START = 0;
    public const int ACTION_ON_FLY_MOUNT = 1;
    public const int ACTION_ON_MOUNT = 2;
    public const int ACTION_ON_COMOUNT = 3;
    /// <summary>
    /// The current mount, or null when none is built; clearMount disposes it.
    /// </summary>
    protected Mount mount;
    /// <summary>
    /// Null when no weapons exist; initWeapons rebuilds the whole list.
    /// </summary>
    protected List<Weapon> weapons;
    /// <summary>
    /// Realtime seconds of the last spoor effect, used by frameScript to throttle it.
    /// </summary>
    private float lastSpoorTime;
    /// <summary>
    /// While false, setState ignores every state change.
    /// </summary>
    public bool stateCanChange = true;
    /// <summary>
    /// Keyed by accessory type 1 to 7 as mapped in getPutOnData; key 4 is the spoor and key 1 the
    /// wing.
    /// </summary>
    protected Dictionary<int, Wing> putOnDic = new Dictionary<int, Wing>();

    public MountPlayer(GameObject p = null) : base(p)
    {

    }

    public MpData mpData
    {
        get
        {
            return _data as MpData;
        }
    }

    /// <summary>
    /// -100 marks that headContainer's normal x has not been captured; updateMountState records it
    /// on the first ride and restores it on dismounting.
    /// </summary>
    protected float norNamePos = -100;

    protected float rideNamePos = -100;

    /// <summary>
    /// Each action update re-checks whether the spoor model should show.
    /// </summary>
    public override void forceUpdate(int action, bool isForce = false, int playTime = -1, int endAction = 0, bool resetAct = false, int actHash = -1, float actTime = 0)
    {
        base.forceUpdate(action, isForce, playTime, endAction, resetAct, actHash, actTime);
        checkShowSpoor();
    }

    /// <summary>
    /// The spoor accessory is hidden while running or idle and shown for any other action; nothing
    /// happens if it is absent or its object is gone.
    /// </summary>
    private void checkShowSpoor()
    {
        if (curAction == ActionConfig.Ma_Run || ac.isDoingAction(ActionConfig.Ma_Run) || ac.isDoingAction(ActionConfig.Ma_Idle))
        {
            if (putOnDic.ContainsKey(4) && putOnDic[4].gameObject != null)
            {
                putOnDic[4].gameObject.SetActive(false);
            }
        }
        else
        {
            if (putOnDic.ContainsKey(4) && putOnDic[4].gameObject != null)
            {
                putOnDic[4].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// While idle or standing but not running, and a spoor accessory exists, the spoor effect plays
    /// by spoorId at most once per getSpoorTime seconds of real time; with 2, plays are over 2
    /// seconds apart. The timer resets even when ThingUtil hides the role, so hidden periods skip
    /// plays instead of saving them up.
    /// </summary>
    public override void frameScript(float deltaTime = 0)
    {
        base.frameScript(deltaTime);
        if (ac.isDoingAction(ActionConfig.Ma_Idle) || ac.isDoingAction(ActionConfig.Ma_Stand))
        {
            if (!ac.isDoingAction(ActionConfig.Ma_Run))
            {
                if (putOnDic.ContainsKey(4) && ((Time.realtimeSinceStartup - lastSpoorTime) > CommonConfig.getSpoorTime()))
                {
                    lastSpoorTime = Time.realtimeSinceStartup;
                    if (!ThingUtil.instance.isHidingItem(data.roleId))
                    {
                        EffectManager.getInstance().playActionEffect(this, mpData.spoorId.ToString(), 0, -1, 0, this);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The previous avatar object is destroyed and cleared before the base handler processes the
    /// new load.
    /// </summary>
    public override void loadBodyComplete(LoadRequest lr,object paramObj)
    {
        if (_avatar != null)
        {
            UnityEngine.Object.Destroy(_avatar);
            _avatar = null;
        }
        base.loadBodyComplete(lr,paramObj);
        // Parts are attached only when anData.getBuffBianXing() returns null. Not flying, weapons,
        // mount and accessories are built and a following jingling is requested at the player's
        // position; flying, any following jingling is removed. setState is forced so the state
        // applies even if modelState already matches.
        if (anData.getBuffBianXing() == null)
        {
            if (!mpData.curState.getState(ActionState.FLY))
            {
                initWeapons();
                initMount();
                showAllPutOn();

                //精灵主人
				if (mpData.jinglingId != 0)
                {
                    JingLingAddData djd = new JingLingAddData();
                    djd.ownerId = data.roleId;
                    djd.px = data.px;
                    djd.py = data.py;
                    djd.pz = data.pz;
					djd.sharpId = mpData.jinglingId;
                    MsgUtil.callFunc("ADD_FOLLOW_JINGLING", djd);
                }
            }
            else
            {
                JingLingAddData alfrd = new JingLingAddData();
                alfrd.ownerId = (data as MpData).roleId;
                MsgUtil.callFunc("REMOVE_FOLLOW_JINGLING", alfrd);
            }

            initEffects();
            setState(mpData.curState, true);
        }
    }

    //武器初始化
    public void initWeapons()
    {
        // Skipped while flying or without weaponVo. An EquipVO gives per-career lists of bones and
        // offsets; other equipment gives one normal and one fight bone. One Weapon is made per
        // normal bone, so the fight bone list must be at least as long. Missing offsets fall back
        // to zero position, Direction2D.ZERO rotation and unit scale: with two bones and one
        // norPos entry, the second weapon gets Vector3.zero.
        if (_avatar == null || _avatar.transform == null)
        {
            return;
        }	

        if (getRideState() == ACTION_ON_FLY_MOUNT) { return; }    //飞行坐骑时隐藏武器

		IPlayerEqu equipmentData = mpData.weaponVo;
		if (equipmentData == null) { return; }

        clearWeapons();     

        weapons = new List<Weapon>();
        List<string> normalBone = null, fightBone = null;
        List<Vector3> norPos = null;
        List<Vector3> fightPos = null;
        List<Quaternion> norRot = null;
        List<Quaternion> fightRot = null;
        List<Vector3> norSca = null;
        List<Vector3> fightSca = null;

		if (equipmentData is EquipVO)
        {
			normalBone = (equipmentData as EquipVO).getNormalHangPoints(mpData.career);
			fightBone = (equipmentData as EquipVO).getFightHangPoints(mpData.career);

			norPos = (equipmentData as EquipVO).getNormalPos(mpData.career);
			fightPos = (equipmentData as EquipVO).getFightPos(mpData.career);
			norRot = (equipmentData as EquipVO).getNormalRot(mpData.career);
			fightRot = (equipmentData as EquipVO).getFightRot(mpData.career);
			norSca = (equipmentData as EquipVO).getNormalSca(mpData.career);
			fightSca = (equipmentData as EquipVO).getFightSca(mpData.career);
        }
        else
		{
			normalBone = new List<string>();
			fightBone = new List<string>();
			normalBone.Add(equipmentData.getNormalHangPoint(mpData.career));
			fightBone.Add(equipmentData.getFightHangPoint(mpData.career));
		}

        if (weapons != null)
        {
            for (int i = 0; i < normalBone.Count; i++)
            {
                Weapon weapon = new Weapon(equipmentData, _avatar.transform, animationControl);
                weapon.normalBone = normalBone[i];
                weapon.fightBone = fightBone[i];
                weapon.playerType = _data.kind;
                weapon.offsetNorPos = norPos == null || norPos.Count < i + 1 ? Vector3.zero : norPos[i];
                weapon.offsetFightPos = fightPos == null || fightPos.Count < i + 1 ? Vector3.zero : fightPos[i];
                weapon.offsetNorRot = norRot == null || norRot.Count < i + 1 ? Direction2D.ZERO : norRot[i];
                weapon.offsetFightRot = fightRot == null || fightRot.Count < i + 1 ? Direction2D.ZERO : fightRot[i];
                weapon.offsetNorSca = norSca == null || norSca.Count < i + 1 ? Vector3.one : norSca[i];
                weapon.offsetFightSca = fightSca == null || fightSca.Count < i + 1 ? Vector3.one : fightSca[i];
                weapon.index = i;
                weapons.Add(weapon);
                weapon.initCallback = onWeaponInit;
                weapon.init();
            }
        }

    }

    //当有状态改变时
    protected void resetWeaponHange()
    {
        // Each loaded weapon goes to its normal bone outside fight state or its fight bone in it,
        // then updateConfigTrans applies the offsets for that bone. Runs after each weapon loads
        // and at the end of setState.
        if (_avatar != null)
        {
            if (weapons != null)
            {
                for (int i = 0; i < weapons.Count; i++)
                {
                    if (weapons[i] != null && weapons[i].gameObject != null)
                    {
                        if (!mpData.curState.getState(ActionState.FIGHT))
                        {
                            weapons[i].gameObject.transform.parent = ContainerUtil.findBoneTransform(_avatar.gameObject.transform, weapons[i].normalBone);
                            weapons[i].updateConfigTrans(1);
                        }
                        else
                        {
                            weapons[i].gameObject.transform.parent = ContainerUtil.findBoneTransform(_avatar.gameObject.transform, weapons[i].fightBone);
                            weapons[i].updateConfigTrans(2);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Any exception while hanging a weapon discards the whole weapon set.
    /// </summary>
    private void onWeaponInit(int pt)
    {
        try
        {
            if (_avatar != null)
            {
                resetWeaponHange();
                checkLoadBodyComplete();
            }
        }
        catch (Exception)
        {
            clearWeapons();
        }
    }


    //坐骑初始化
    protected void initMount()
    {
        // The mount is created under root, not the avatar; once loaded, updateMountState parents
        // the avatar onto the mount's hang point.
        clearMount();

        //自己 
        if (_avatar == null || _avatar.transform == null)
        {
            return;
        }	
       if (mpData.mountsData != null && root != null && _animationControl != null)
        {
            mount = new Mount(mpData.mountsData, root.transform, _animationControl, 1);
            mount.id = mpData.mount_id;
            mount.ownerPlayer = this;
            mount.playerType = _data.kind;
            mount.initCallback = onMountInit;
            mount.init();
        }
    }

    //设置武器的状态
    protected override void setWeaponState(bool val)
    {
        if (weapons == null)
        {
            return;
        }
        for (int i = 0; i < weapons.Count; i++)
        {
            if (weapons[i] != null && weapons[i].gameObject != null)
            {
                weapons[i].gameObject.SetActive(val);
            }
        }
    }

    /// <summary>
    /// In English language mode the mount's renderers move to the shadow layer before the rider is
    /// attached.
    /// </summary>
    private void onMountInit(int pt)
    {
        if( CommonUtil.lanType == CommonConfig.LANGUAGE_EN )
        {
            setMountShadowshader();
        }

        updateMountState();
        checkLoadBodyComplete();
    }

    /// <summary>
    /// Only direct children of the mount object are checked, not deeper descendants.
    /// </summary>
    private void setMountShadowshader()
    {
        int childCount = mount.gameObject.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Renderer rd = mount.gameObject.transform.GetChild(i).GetComponent<Renderer>();
            if (rd != null)
            {
                rd.gameObject.layer = ShadowMananger.instance.shadowLayerIndex;
            }
        }
    }

    //人物状态改变时重新设置坐骑位置－拔出武器
    public virtual void setState(ActionState curState, bool force = false)
    {
        // Returns early with no avatar, when stateCanChange is false, or when the value is
        // unchanged and force is off. A change in the FLY flag reloads the body through loadBody.
        // The mount is updated here only if FLY stayed off or is now on; when leaving flight, the
        // reload's forced setState does it. The action, effect positions and weapon bones are then
        // reapplied.
        if (_avatar == null)
        {
            return;
        }
        if (!stateCanChange)
        {
            return;
        }

        if (modelState.value == curState.value && !force)
        {
            return;
        }
        bool changed = !(modelState.getState(ActionState.FLY) == curState.getState(ActionState.FLY));
        modelState.value = curState.value;
        if (changed)
        {
            loadBody();
        }

        if (!curState.getState(ActionState.FLY) && !changed)
        {
            updateMountState();
        }

        if (curState.getState(ActionState.FLY))
        {
            updateMountState();
            clearEffectList();
        }

        forceUpdate(_curAction, false, _playTime, 0, false, -1, 0);
        updateEffectPos();

        resetWeaponHange();
    }

    /// <summary>
    /// Mounted, a missing mount or one whose id differs from mount_id sends the avatar back under
    /// root and rebuilds the mount, and onMountInit calls this again. Otherwise the avatar hangs on
    /// the mount's normal hang point with the ZhanQiHanger local transform, and the name plate x
    /// becomes norNamePos plus getNameOffset, e.g. 0 plus 0.5 gives 0.5. In any other state the
    /// avatar returns to root, the mount is hidden but kept, and the name plate x is restored.
    /// </summary>
    private void updateMountState()
    {
        if (avatar == null)
        {
            return;
        }
        if (getRideState() == ACTION_ON_MOUNT)
        {
            // Reads as: mount null, or its object gone, or its id out of date.
            if (mount == null || mount.gameObject == null || mount != null && mount.id != mpData.mount_id)
            {
                avatar.transform.parent = root.transform;
                initAvatarPos();
                clearMount();
                initMount();
                return;
            }
            mount.gameObject.SetActive(true);
            Transform normalPointTransform = ContainerUtil.findBoneTransform(mount.gameObject.transform, mpData.mountsData.getNormalHangPoint(mpData.career));
            // Without the hang bone, the method returns before direction and action are reapplied.
            if (normalPointTransform == null) { return; }
            _avatar.transform.parent = normalPointTransform;
            _avatar.transform.localPosition = (mpData.mountsData as ZhanQiHanger).localposion;
            _avatar.transform.localRotation = (mpData.mountsData as ZhanQiHanger).localrotion;
            _avatar.transform.localScale = (mpData.mountsData as ZhanQiHanger).localscale;

            if (_data.isShowName && headContainer != null)
            {
                if (norNamePos == -100)
                {
                    norNamePos = headContainer.transform.localPosition.x;
                }
                rideNamePos = norNamePos + (mpData.mountsData as ZhanQiHanger).getNameOffset();
                Vector3 headPos = headContainer.transform.localPosition;
                headContainer.transform.localPosition = new Vector3(rideNamePos, headPos.y, headPos.z);
            }
        }
        else
        {
            avatar.transform.parent = root.transform;
            if (mount != null && mount.gameObject != null)
            {
                mount.gameObject.SetActive(false);
            }
            initAvatarPos();

            if (norNamePos != -100 && headContainer != null)
            {
                Vector3 headPos = headContainer.transform.localPosition;
                headContainer.transform.localPosition = new Vector3(norNamePos, headPos.y, headPos.z);
            }
        }

        // Reapplying direction sends the rotation to the mount or the avatar according to the new
        // ride state.
        direction = _data.dir;
        updateEffectPos();
        forceUpdate(_curAction, true, _playTime, 0, false, -1, 0);
    }

    /// <summary>
    /// Types outside 1 to 7 give null, so nothing is built for them.
    /// </summary>
    private IPlayerEqu getPutOnData(int pt)
    {
        IPlayerEqu ptd = null;
        switch (pt)
        {
            case 1:
                ptd = mpData.wingData;
                break;
            case 2:
                ptd = mpData.fairyData;
                break;
            case 3:
                ptd = mpData.faqiData;
                break;
            case 4:
                ptd = mpData.spoorData;
                break;
            case 5:
                ptd = mpData.fashionHeadData;
                break;
            case  6:
                ptd = mpData.longmaiData;
                break;
            case  7:
                ptd = mpData.cloakData;
                break;
        }
        return ptd;
    }

    /// <summary>
    /// Any existing accessory of this type is cleared first, so putOnDic holds at most one per
    /// type; nothing is built while flying or without data.
    /// </summary>
    public void initPutOn(int pt)
    {
        clearPutOn(pt);

        //自己 
        if (_avatar == null || _avatar.transform == null)
        {
            return;
        }

        if (getRideState() == ACTION_ON_FLY_MOUNT)
        {
            return;
        }
        IPlayerEqu ptd = getPutOnData(pt);

        if (ptd != null && root != null && _animationControl != null)
        {
            Wing wing = new Wing(ptd, root.transform, _animationControl);
            putOnDic[pt] = wing;
            wing.playerType = _data.kind;
            wing.initCallback = onPutOnInit;
            wing.ptype = pt;
            wing.init();
        }
    }

    /// <summary>
    /// Callbacks for types cleared during loading are ignored. A hang point of "base" uses root, a
    /// named bone is searched on the avatar, and a null name uses the avatar itself; an unresolved
    /// bone skips re-parenting and every later step.
    /// </summary>
    private void onPutOnInit(int pt)
    {
        if (!putOnDic.ContainsKey(pt))
        {
            return;
        }
        Wing wing = putOnDic[pt];
        IPlayerEqu ptd = getPutOnData(pt);
        if (ptd == null)
        {
            return;
        }
        GameObject go = wing.gameObject;
        string bone = ptd.getNormalHangPoint(mpData.career);
        Transform parent = null;
        if (bone == "base")
        {
            parent = root.transform;
        }
        else if (bone != null)
        {
            parent = ContainerUtil.findBoneTransform(_avatar.transform, bone);
        }
        else
        {
            parent = _avatar.transform != null ? _avatar.transform : root.transform;
        }
        if (parent == null) { return; }
        go.transform.parent = parent;
        wing.updateConfigTrans();
        checkLoadBodyComplete();
        if (pt == 4)
        {
            checkShowSpoor();
        }
        if (CommonUtil.lanType == CommonConfig.LANGUAGE_EN)
        {
            if (pt == 1)
            {
                setWingShadowshader();
            }
        }
    }

    /// <summary>
    /// Only direct children of the wing object are checked.
    /// </summary>
    private void setWingShadowshader()
    {
        Wing wing = putOnDic[1];
        if (wing != null)
        {
            int childCount = wing.gameObject.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                Renderer rd = wing.gameObject.transform.GetChild(i).GetComponent<Renderer>();
                if (rd != null)
                {
                    rd.gameObject.layer = ShadowMananger.instance.shadowLayerIndex;
                }
            }
        }
    }

    public override void dispose()
    {
        base.dispose();

        clearWeapons();
        clearMount();
        clearAllPutOn();
    }

    private void clearWeapons()
    {
        if (weapons != null)
        {
            for (int i = 0; i < weapons.Count; i++)
            {
                weapons[i].dispose();
            }
            weapons = null;
        }
    }

    private void clearMount()
    {
        if (mount != null)
        {
            mount.dispose();
            mount = null;
        }
    }

    /// <summary>
    /// With hideMyEffect set, type 5 is kept and types 1 to 4, 6 and 7 are cleared.
    /// </summary>
    protected void clearAllPutOn( bool hideMyEffect = false )
    {
        for (int i = 1; i <= 7; i++)
        {
            if (!hideMyEffect || i != 5)
            {
                clearPutOn(i);
            }
        }
    }

    /// <summary>
    /// Each initPutOn clears its type first, so repeated calls rebuild rather than duplicate.
    /// </summary>
    protected void showAllPutOn()
    {
        for (int i = 1; i <= 7; i++)
        {
            initPutOn(i);
        }
    }

    private void clearPutOn(int pt)
    {
        if (!putOnDic.ContainsKey(pt))
        {
            return;
        }
        Wing wing = putOnDic[pt];
        if (wing != null)
        {
            wing.dispose();
            wing = null;
        }
        putOnDic.Remove(pt);
    }

    protected void initEffects()
    {
        updateEffectPos();
    }

    protected override void doWhileHideShield()
    {
        base.doWhileHideShield();
        clearWeapons();
        clearMount();
        clearAllPutOn();
    }

    protected override void PlayDeadEffect(bool showRelive = true)
    {
        base.PlayDeadEffect(showRelive);
        clearMount();
        clearWeapons();
        clearAllPutOn();
    }

    /// <summary>
    /// Parts are cleared before the base resources.
    /// </summary>
    protected override void clearRes()
    {
        clearMount();
        clearWeapons();
        clearAllPutOn();
        base.clearRes();
    }

    /// <summary> 获取player的当前骑乘状态 </summary>
    public override int getRideState()
    {
        // Priority is flight, then shared mount, then riding. Riding while running, fighting,
        // during GlobalVar.isActing or with a nonzero transId reports ACTION_ON_START, so
        // updateMountState hides the mount; riding and running gives 0, and after stopping the
        // next call gives 2.
        if (mpData.curState.getState(ActionState.FLY))
        {
            return ACTION_ON_FLY_MOUNT;
        }
        if (mpData.comountConfigId != 0)
        {
            return ACTION_ON_COMOUNT;
        }
        if (mpData.curState.getState(ActionState.RIDE))
        {
            if (ac.isDoingAction(ActionConfig.Ma_Run) || mpData.curState.getState(ActionState.FIGHT) || GlobalVar.isActing || mpData.transId != 0)
            {
                return ACTION_ON_START;
            }
            return ACTION_ON_MOUNT;
        }
        return ACTION_ON_START;
    }

    /// <summary>
    /// The own role follows SHIELD_MYEFFECT and keeps type 5 when shielding; other roles follow
    /// SHIELD_OTHER_PET and clear every type. A value of 1 shields; any other value rebuilds all
    /// accessories.
    /// </summary>
    protected override void checkShieldState()
    {
        if (data.roleId == GlobalVar.roleId)
        {
            if (PlayerData.getInstance().getSettingValue("SHIELD_MYEFFECT") == 1)
            {
                clearAllPutOn(true);
            }
            else
            {
                showAllPutOn();
            }
        }
        else
        {
            if (PlayerData.getInstance().getSettingValue("SHIELD_OTHER_PET") == 1)
            {
                clearAllPutOn();
            }
            else 
            {
                showAllPutOn();  
            }
        }
    }

    public override bool isMountLoaded()
    {
        return mount != null && mount.isLoaded;
    }

    /// <summary>
    /// Jump start and landing both re-run updateMountState so the mount attachment matches the ride
    /// state at that moment.
    /// </summary>
    public override void jumpTo(Vector3 jumpPoint, float jumpSpeed = 600f, float jumpAcc = 700f, int action = -1, bool stillJump = false, bool fromJumpPoint = false, bool toLand = true, int jumpEndAct = 0)
    {
        base.jumpTo(jumpPoint, jumpSpeed, jumpAcc, action, stillJump, fromJumpPoint, toLand,jumpEndAct);
        updateMountState();
    }

    public override void OnCompleteJumping()
    {
        base.OnCompleteJumping();
        updateMountState();
    }

    public override Vector3 currentShowPoint
    {
        get
        {
            // On a shared mount, position comes from the CooperateMount found by comountRoleId;
            // while that mount is absent, the rider's own values are used.
            if ((data as MpData).comountConfigId != 0)
            {
                CooperateMount ct = ThingUtil.instance.getThingById((data as MpData).comountRoleId) as CooperateMount;
                if (ct != null)
                    return ct.currentShowPoint;
            }
            return base.currentShowPoint;
        }
    }

    public override Vector3 currentPoint
    {
        get
        {
            if ((data as MpData).comountConfigId != 0)
            {
                CooperateMount ct = ThingUtil.instance.getThingById((data as MpData).comountRoleId) as CooperateMount;
                if (ct != null)
                    return ct.currentPoint;
            }
            return base.currentPoint;
        }
    }

    public override float direction
    {
        get
        {
            if ((data as MpData).comountConfigId != 0)
            {
                CooperateMount ct = ThingUtil.instance.getThingById((data as MpData).comountRoleId) as CooperateMount;
                if (ct != null)
                    return ct.direction;
            }
            return base.direction;
        }
        set
        {
            // On a shared mount the value goes to the CooperateMount, if found, and the avatar's
            // local rotation is zeroed, with no wrapping and no update of _data.dir. Otherwise the
            // angle is wrapped into -180 to 180, e.g. 450 becomes 90 and -200 becomes 160, and
            // stored in _data.dir. Yaw is -value + 90, so 0 gives 90 degrees; it turns the loaded
            // mount when mounted, else the avatar.
            _currDir = value;
            if ((data as MpData).comountConfigId != 0)
            {
                CooperateMount ct = ThingUtil.instance.getThingById((data as MpData).comountRoleId) as CooperateMount;
                if (ct != null)
                    ct.direction = value;
                if (_avatar != null && _avatar.transform != null)
                {
                    _avatar.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                }
                return;
            }
            while (_currDir > 180)
            {
                _currDir -= 360;
            }
            while (_currDir < -180)
            {
                _currDir += 360;
            }
            _data.dir = _currDir;
            if (getRideState() == ACTION_ON_MOUNT && mount != null && mount.isLoaded)
            {
                mount.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, -value + 90, 0));
            }
            else if (_avatar)
            {
                _avatar.transform.localRotation = Quaternion.Euler(new Vector3(0, -value + 90, 0));
            }

            faceToCam();
        }
    }
    
}
