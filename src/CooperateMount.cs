/// <summary>
/// Keeps up to two riders, a main rider and a cooperating rider, attached to a shared mount and in
/// step with it. Riders are looked up by role id through ThingUtil each time they are needed, so
/// the ids in CooperateMountData are the only link kept. addRider records an id and calls
/// updateRiderState, which parents each rider to the mount's root or to avatar bones, and loading
/// the body reruns that layout. removeRider undoes one rider; removing the main rider disposes the
/// whole mount, and that dispose clears any rider still left.
/// </summary>
public class CooperateMount : AnimalPlayer {
    public CooperateMount() : base(null) {
    }

    /// <summary>
    /// After the base move, each rider's data position is overwritten with the mount's own
    /// coordinates, so riders report where the mount is; an id with no thing found is skipped.
    /// </summary>
    public override void setPosPoint(float px, float py, float pz, bool toLand = true) {
        base.setPosPoint(px,py,pz,toLand);
        if ((this.data as CooperateMountData).mainId!=0) {
            MountPlayer   mp = ThingUtil.instance.getThingById((this.data as CooperateMountData).mainId) as MountPlayer;
            if (mp != null) {
                mp.data.px = this.data.px;
                mp.data.py = this.data.py;
                mp.data.pz = this.data.pz;
            }
        }
        if ((this.data as CooperateMountData).cooperId != 0) {
            MountPlayer   mp = ThingUtil.instance.getThingById((this.data as CooperateMountData).cooperId) as MountPlayer;
            if (mp != null) {
                mp.data.px = this.data.px;
                mp.data.py = this.data.py;
                mp.data.pz = this.data.pz;
            }
        }
    }

    /// <summary>
    /// type 1 makes the rider the main one, owned by its own role id; any other type makes it the
    /// cooperating rider, owned by the current mainId, which is 0 if no main rider is set yet.
    /// comountRoleId gets the mount's role id either way.
    /// </summary>
    public void addRider(int type,MountPlayer mp) {
        MpData mpData = mp.data as MpData;
        mpData.comountConfigId = data.objId;
        if (type == 1) {
            mpData.comountOwner = mpData.roleId;
            mpData.comountRoleId = data.roleId;
            (this.data as CooperateMountData).mainId = mpData.roleId;
        }
        else {
            mpData.comountOwner = (this.data as CooperateMountData).mainId;
            mpData.comountRoleId = data.roleId;
            (this.data as CooperateMountData).cooperId = mpData.roleId;
        }
        updateRiderState();
    }

    /// <summary>
    /// Rider layout depends on whether _avatar exists, so it is redone once the body has loaded;
    /// riders added before that were hung on _root.
    /// </summary>
    public override void loadBodyComplete(LoadRequest lr, object paramObj) {
        base.loadBodyComplete(lr, paramObj);
        updateRiderState();
    }

    /// <summary>
    /// Without an avatar, both riders hang on _root using the slot one and slot two offsets. With
    /// an avatar, the main rider uses bone hang while riding alone and bone hang1 once a
    /// cooperating rider exists, and the cooperating rider uses hang2, so adding or removing the
    /// cooperator moves the main rider.
    /// </summary>
    private void updateRiderState() {
        long mainId = (this.data as CooperateMountData).mainId;
        MountPlayer mainMp = null;
        if (mainId!=0) {//武将
            mainMp = ThingUtil.instance.getThingById(mainId) as MountPlayer;
        }
        long cooperId = (this.data as CooperateMountData).cooperId;
        MountPlayer cooperMp = null;
        if (cooperId != 0) {
            cooperMp = ThingUtil.instance.getThingById(cooperId) as MountPlayer;
        }
        CooperateMountData cmData = this.data as CooperateMountData;
        if (_avatar == null) {
            if (mainMp != null) {
                mainMp.resetRoot(this._root.transform, cmData.wing_pos, cmData.wing_rot, cmData.wing_sca, false);
                mainMp.forceUpdate(mainMp.curAction, true);
                mainMp.faceToCam();
                mainMp.ac.setActionState(14, true, false, false, false, false, true, true);
            }
            if (cooperMp != null) {
                cooperMp.resetRoot(this._root.transform, cmData.wing_pos2, cmData.wing_rot2, cmData.wing_sca2, false);
                cooperMp.forceUpdate(cooperMp.curAction, true);
                cooperMp.faceToCam();
                cooperMp.ac.setActionState(15, false, false, false, false, false, false, false);
            }
        }
        else {
            if (mainMp != null) {
                if (cooperId == 0) {
                    mainMp.resetRoot(ContainerUtil.findBoneTransform(_avatar.transform, cmData.hang), cmData.wing_pos, cmData.wing_rot, cmData.wing_sca, false);
                }
                else {
                    mainMp.resetRoot(ContainerUtil.findBoneTransform(_avatar.transform, cmData.hang1), cmData.wing_pos1, cmData.wing_rot1, cmData.wing_sca1, false);
                }
                mainMp.setShadowState(false);
                mainMp.forceUpdate(mainMp.curAction, true);
                mainMp.faceToCam();
                mainMp.ac.setActionState(14, true, false, false, false, false, true, true);
            }
            if (cooperMp != null) {
                cooperMp.resetRoot(ContainerUtil.findBoneTransform(_avatar.transform, cmData.hang2), cmData.wing_pos2, cmData.wing_rot2, cmData.wing_sca2, false);
                cooperMp.setShadowState(false);
                cooperMp.forceUpdate(cooperMp.curAction, true);
                cooperMp.faceToCam();
                cooperMp.ac.setActionState(15, false, false, false, false, false, false, false);
            }
        }
    }

    public void removeRider(long roleId) {
        // 0 marks an empty slot, which lets clearRider pass both ids without checking them first.
        if (roleId == 0) {
            return;
        }
        CooperateMountData cmData = this.data as CooperateMountData;
        // Ids belonging to neither slot are ignored, so removing a rider again after its slot was
        // cleared does nothing.
        if (roleId != cmData.mainId && roleId != cmData.cooperId) {
            return;
        }
        MountPlayer curMp = null;
        if (roleId != 0) {
            curMp = ThingUtil.instance.getThingById(roleId) as MountPlayer;
            // When no thing exists for the id and it is the local player's, only the player's
            // RoleData is reset and state 4 turned off; the slot id in the mount data keeps its
            // value.
            if (curMp == null) {//当前玩家
                if (roleId == PlayerData.getInstance().data.roleId) {
                    RoleData rd = PlayerData.getInstance().data;
                    rd.comountConfigId = 0;
                    rd.comountOwner = 0;
                    rd.comountRoleId = 0;
                    rd.curState.setState(4, false);
                }
            }
        }
        if (curMp != null) {
            MpData mpData = curMp.data as MpData;
            mpData.comountConfigId = 0;
            mpData.comountOwner = 0;
            mpData.comountRoleId = 0;
            // Detaching with a null parent, zero offset and unit scale, then placing the rider at
            // the mount's coordinates, leaves the rider standing where the mount is.
            curMp.resetRoot(null, new UnityEngine.Vector3(0, 0, 0), Direction2D.ZERO, new UnityEngine.Vector3(1, 1, 1),true);
            curMp.setPosPoint(data.px, data.py, data.pz, true);
            mpData.curState.setState(4, false);
            curMp.forceUpdate(curMp.curAction, true);
            // mainId is cleared before dispose, so the clearRider inside dispose skips the main
            // slot and then removes the cooperating rider. Removing only the cooperating rider
            // instead reruns the layout, moving the main rider back onto bone hang.
            if (roleId == cmData.mainId) {
                curMp.ac.disableActionState(14);
                (this.data as CooperateMountData).mainId = 0;
                dispose();
            }
            else {
                curMp.ac.disableActionState(15);
                (this.data as CooperateMountData).cooperId = 0;
                updateRiderState();
            }
        }
    }

    /// <summary>
    /// After the base value turns the mount, each rider that is found is turned toward the camera
    /// again.
    /// </summary>
    public override float direction {
        get {
            return base.direction;
        }
        set {
            base.direction = value;
            CooperateMountData cmData = this.data as CooperateMountData;
            MountPlayer mp = null;
            if (cmData.mainId != 0){
                mp = ThingUtil.instance.getThingById(cmData.mainId) as MountPlayer;
                if (mp != null) {
                    mp.faceToCam();
                }
            }
            if (cmData.cooperId != 0) {
                mp = ThingUtil.instance.getThingById(cmData.cooperId) as MountPlayer;
                if (mp != null) {
                    mp.faceToCam();
                }
            }
        }
    }

    /// <summary>
    /// Set for the length of dispose, so the nested dispose that removeRider calls while clearRider
    /// removes the main rider returns at once.
    /// </summary>
    private bool _disposing;

    public override void dispose() {
        if (_disposing) {
            return;
        }
        _disposing = true;
        clearRider();
        base.dispose();
        _disposing = false;
    }

    /// <summary>
    /// The main slot goes first; removing it calls dispose, which returns immediately when already
    /// disposing and otherwise runs the full teardown.
    /// </summary>
    public void clearRider() {
        CooperateMountData cmData = this.data as CooperateMountData;
        removeRider(cmData.mainId);
        removeRider(cmData.cooperId);
    }

	
}
