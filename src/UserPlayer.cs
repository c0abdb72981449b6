/*
 * Drives the local player's character on top of MountPlayer by keeping the data-side flags in
 * usData.curState (JUMP, FLY, SWIM, FIGHT) in step with jumps, mounts, swimming and fights. Each
 * flag change is then pushed to the model through setState, unless jumpingToMap is set. The class
 * also revives the player when a dungeon death arrives in fightUpdate, and toggles the collect
 * action. It replays the wing stand animation once the body has loaded, and draws the avatar at a
 * fixed render queue in swim maps.
 */
using UnityEngine;

public class UserPlayer : MountPlayer
{
    /// <summary>
    /// While true, every state handler below still updates usData.curState but skips setState, so
    /// the model keeps its present state.
    /// </summary>
    public bool jumpingToMap = false;
    /// <summary>
    /// Set by setFaQiActionStandState and cleared only in dispose; checkLoadBodyComplete replays
    /// the wing animation while it is true, so a body loaded afterwards still gets it.
    /// </summary>
    private bool bStandStateByFaQiAction = false;
    public UserPlayer(GameObject p = null) : base(p) { }

    public override ThingData data
    {
        get { return base.data; }
        set { base.data = value; }
    }

    protected override void PlayDeadEffect(bool showRelive = true)
    {
        //将模型状态设为和数据状态一致(如果目前在飞软猬甲的模型状态下点击回城复活，模型状态就要无害化了，所以此时要将状态改为数据状态)
        base.PlayDeadEffect(showRelive);
        if (!jumpingToMap) setState(usData.curState, true);
    }

    /**复活后重设各种状态*/
    public virtual void revive()
    {
        // Rebuilds weapons, mount, worn items and name label, in that order, after hp has been
        // restored.
        initWeapons();
        initMount();
        showAllPutOn();
        refreshName();
    }

    public override void frameScript(float deltaTime = 0)
    {
        base.frameScript(deltaTime);

        // The character turns toward the camera while jumping or while GlobalVar.isActing is set.
        if (getRideState() == PlayerState.JUMP || GlobalVar.isActing)
        {
            faceToCam();
        }
    }

    public UsData usData
    {
        get
        {
            return data as UsData;
        }
    }

    public void setFaQiActionStandState()
    {
        this.bStandStateByFaQiAction = true;
        // Slot 3 of putOnDic holds the wing; if it is absent the flag stays set, so a later body
        // load tries again.
        if (!putOnDic.ContainsKey(3))
            return;
        Wing wing = putOnDic[3];
        if (wing != null && wing.gameObject != null)
        {
            Animator animator = wing.gameObject.GetComponent<Animator>();
            if (animator != null)
            {
                // Root motion is turned off so the animation does not move the wing's transform.
                animator.applyRootMotion = false;
                animator.SetInteger("action", 1);
            }
        }
    }

    /**加载角色身体部分的资源完毕*/
    public override void loadBodyComplete(LoadRequest lr, object paramObj = null)
    {
        base.loadBodyComplete(lr, paramObj);
        //在深海(渤海)特殊玩法的地图里，自己的角色要显示在鱼群的前面
        if (MapConfigData.getConfigData(PlayerData.getInstance().data.scene_id).swim_act == 1
            && _avatar != null)
        {
            // Reading renderer.material gives each renderer its own material instance, so only
            // this avatar's renderers are changed.
            SkinnedMeshRenderer[] rs = _avatar.GetComponentsInChildren<SkinnedMeshRenderer>();
            for (int i = 0; i < rs.Length; i++)
            {
                rs[i].material.renderQueue = 2500;
            }
        }
    }

    protected override void checkLoadBodyComplete()
    {
        base.checkLoadBodyComplete();
        if (bStandStateByFaQiAction)
            setFaQiActionStandState();
    }

    protected override void updateFightState(int value)
    {
        base.updateFightState(value);
        // Any nonzero value counts as being in a fight.
        usData.curState.setState(PlayerState.FIGHT, value != 0);
        //jumpingToMap 表示此时人物数据状态改变了(跳跃到npc续话所在位置)，不需要根据数据变化模型状态，所以在此禁止状态更新
        if (!jumpingToMap) setState(usData.curState, false);
    }

    public override void OnCompleteJumping()
    {
        base.OnCompleteJumping();
        usData.curState.setState(PlayerState.JUMP, false);
        if (!jumpingToMap) setState(usData.curState, false);
    }

    public override void jumpTo(Vector3 jumpPoint
            , float jumpSpeed = 600
            , float jumpAcc = 700
            , int action = -1
            , bool stillJump = false
            , bool fromJumpPoint = false
            , bool toLand = true
            , int jumpEndAct = 0)
    {
        // JUMP is raised before base.jumpTo runs, so the state is already true during the base
        // jump setup.
        usData.curState.setState(PlayerState.JUMP, true);
        if (!jumpingToMap) setState(usData.curState, false);
        base.jumpTo(jumpPoint, jumpSpeed, jumpAcc, action, stillJump, fromJumpPoint, toLand, jumpEndAct);
    }

    protected override void setFlyMountState(bool value)
    {
        usData.curState.setState(PlayerState.FLY, value);
        if (!jumpingToMap) setState(usData.curState, false);
    }

    protected override void setSwimState(bool value)
    {
        // SWIM is not set while action 1 is running, so passing true mid-jump clears the
        // flag.
        bool bJumping = ac.isDoingAction(1);
        // For example, value true while action 1 is running stores SWIM as false.
        usData.curState.setState(PlayerState.SWIM, value && !bJumping);
        if (!jumpingToMap) setState(usData.curState, false);
    }

    //跳跃
    public bool canJump()
    {
        if (null != usData.clothVo && usData.clothVo.noJump)
        {
            return false;
        }
        return true;
    }

    //怒气攻击
    public bool canAngry()
    {
        if (null != usData.clothVo && usData.clothVo.noAngry)
            return false;
        return true;
    }

    protected override void setPlanePos(float offsetH)
    {
        // For example, offsetH 0.5 puts the avatar at local y -0.5 and the mount at y 0.5; nothing
        // moves unless the character is flying on a loaded mount.
        if (getRideState() == PlayerState.FLY && mount != null && mount.isLoaded)
        {
            avatar.gameObject.transform.localPosition = new Vector3(0, -offsetH, 0);
            mount.gameObject.transform.localPosition = new Vector3(0, offsetH, 0);
        }
    }
    /**
	 * 采集状态相关
	 */
    public void startCollectState()
    {
        // Enables action state 5 and forces action 8; cancelCollectState undoes both.
        ac.setActionState(5, false, false, false, false, false, false, false, -1);
        forceUpdate(8);
    }
    public override void cancelJumpAndRushActions()
    {
        bool isJumping = false;
        // The jump is recorded before the base call, because after it action 1 may no longer be
        // running.
        if (ac.isDoingAction(1))
        {
            isJumping = true;
        }
        base.cancelJumpAndRushActions();
        if (isJumping)
        {
            usData.curState.setState(PlayerState.JUMP, false);
            if (!jumpingToMap) setState(usData.curState, false);
        }
    }
    public void cancelCollectState()
    {
        ac.disableActionState(5);
        // The action is reset only if the character is still in the collect action, leaving any
        // other current action untouched.
        if (curAction == 8)
        {
            forceUpdate(0);//重置状态，否则当前的原地攻击动作会被锁住
        }
    }

    public override void dispose()
    {
        base.dispose();
        this.bStandStateByFaQiAction = false;
    }

    public override void fightUpdate(global::Proto.ProtoFightInfo info)
    {
        /**
         * 副本死亡实现复活功能
         * tips1=1, 表示有点复活，tips1=0,表示免费复活
         */
        if (info.type == 1 && anData.hp == 0 && info.tips1 != 0)
        {
            anData.hp = 1;
            forceUpdate(0);
            revive();
        }
        base.fightUpdate(info);
    }
}
