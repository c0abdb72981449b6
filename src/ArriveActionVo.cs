/*
 * Defines the actions a role runs when it arrives somewhere, as subclasses of one base whose exce
 * does nothing by itself. An action can hold another in next. Movement-style actions hand next to
 * the actor's moveTo, roleJumpTo or teleportTo. Pass-through actions call next.exce themselves
 * straight away, so chains of several steps can be built. The remaining actions end a chain by
 * acting on a target, sending a server message, or calling into Lua or the message system.
 */
using LuaInterface;

/// <summary>
/// 到达目标后将执行
/// </summary>
public class ArriveActionVo
{

    /// <summary>
    /// Distance set by the talk action (200) and the collect action (150); the other subclasses
    /// leave it at 0.
    /// </summary>
    public float range;

    //执行的操作。
    public ArriveActionVo next;


    public ArriveActionVo()
    {
    }

    /// <summary>
    /// The base version does nothing; subclasses either call it first or skip it.
    /// </summary>
    public virtual void exce(RolePlayer actor)
    {
    }
}

class TalkArriveAction : ArriveActionVo
{
    public long targetId;

    public TalkArriveAction(long npcId)
    {
        this.targetId = npcId;
        this.range = 200;
    }

    public override void exce(RolePlayer actor)
    {
        base.exce(actor);
        ThingPlayer target = ThingUtil.instance.getThingById(this.targetId);
        if (target == null)
        {
            return;
        }
        // Facing and the talk window use the main role, not the actor passed in.
        ThingPlayer role = ThingUtil.instance.getThingById(GlobalVar.roleId);

        /********************1.走向npc后转头一次**********************************/
        if (target.data.talkFaceTarget)
        {
            target.faceTarget(role);
        }
        // The role always turns to the target, while the target turns back only when its data sets
        // talkFaceTarget.
        role.faceTarget(target);

        if (target.data.kind == AnKind.NPC)
        {
            ((NpcPlayer)target).playSelectedSound();
        }
        this.showNpcTalk();
    }

    private void showNpcTalk()
    {
        // The target id is sent as a string.
        MsgUtil.callFunc("SHOW_NPC_TALK", this.targetId.ToString());
    }
}

class CollectArriveAction : ArriveActionVo
{
    public long targetId;

    public CollectArriveAction(long collectionId)
    {
        this.targetId = collectionId;
        this.range = 150;
    }

    public override void exce(RolePlayer actor)
    {
        base.exce(actor);
        actor.startCollect(this.targetId);
    }
}


class FightArriveAction : ArriveActionVo
{
    public long targetId;

    /// <summary>
    /// Must be set before exce runs, because its skillID is read whenever the target still exists.
    /// </summary>
    public SkillListVO skill;

    public FightArriveAction(long targetId)
    {
        this.targetId = targetId;
    }

    public override void exce(RolePlayer actor)
    {
        base.exce(actor);
        // If the target has vanished, the action does nothing.
        if (ThingUtil.instance.getThingById(this.targetId) != null)
        {
            actor.fightControl.useSkill(this.skill.skillID, this.targetId, false, true);
        }
    }
}

class JumpArriveAction : ArriveActionVo
{
    public UnityEngine.Vector3 jumpPoint;
    public int index;
    public bool fromJumpPoint;

    /// <summary>
    /// Read from CommonConfig when each instance is created; callers may overwrite them before
    /// exce.
    /// </summary>
    public int jumpSpeed = CommonConfig.getMapJumpSpeed();
    public int jumpAcc = CommonConfig.getMapJumpAcc();
    public bool toServer = true;

    public JumpArriveAction(UnityEngine.Vector3 jumpPoint, int index, ArriveActionVo next = null, bool toServer = true, bool fromJumpPoint = false)
    {
        this.jumpPoint = jumpPoint;
        this.index = index;
        this.next = next;
        this.toServer = toServer;
        this.fromJumpPoint = fromJumpPoint;
    }

    public override void exce(RolePlayer actor)
    {
        RolePlayer roleMainPlayer = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;

        // The escort check is on the main role, not the actor. While escort_id is nonzero an alert
        // is shown and neither the jump nor next runs.
        if (roleMainPlayer.usData.escort_id != 0)
        {
            OperateAlert.show(LanUtil.getValue(110638));
            return;
        }

        actor.roleJumpTo(this.jumpPoint, index, -1, this.next, this.toServer,
        this.jumpSpeed, this.jumpAcc, this.fromJumpPoint);
    }
}

class MoveArriveAction : ArriveActionVo
{
    public float posX;
    public float posY;
    public float posZ;

    public MoveArriveAction(float posX, float posY, float posZ, ArriveActionVo next = null)
    {
        this.posX = posX;
        this.posY = posY;
        this.posZ = posZ;
        this.next = next;
    }

    public override void exce(RolePlayer actor)
    {
        // next is handed to moveTo rather than run here.
        actor.moveTo(new UnityEngine.Vector3(this.posX, this.posY, this.posZ), next);
    }
}

class WaitArriveAction : ArriveActionVo
{
    int waitScene;
    public WaitArriveAction(int sceneid, ArriveActionVo next = null)
    {
        this.waitScene = sceneid;
        this.next = next;
    }

    public override void exce(RolePlayer actor)
    {
        base.exce(actor);
        if (next != null)
        {
            // next runs only when waitScene is 0 or equals the current scene id; otherwise the
            // chain stops here.
            if (waitScene == 0 || waitScene == PlayerData.getInstance().data.scene_id)
                next.exce(actor);
        }
    }
}
class MoveToNpcAction : ArriveActionVo
{
    long targetId;
    public MoveToNpcAction(long npcId, ArriveActionVo next = null)
    {
        targetId = npcId;
        this.next = next;
    }

    public override void exce(RolePlayer actor)
    {
        base.exce(actor);
        ThingPlayer target = ThingUtil.instance.getThingById(targetId);
        if (target != null)
        {
            // The npc's position is copied when exce runs, so a target that moves later is not
            // followed.
            actor.moveTo(new UnityEngine.Vector3(target.currentPoint.x, target.currentPoint.y, target.currentPoint.z), this.next);
        }
    }
}

class HookMonsterAction : ArriveActionVo
{
    int targetId;
    int dailytask;
    public HookMonsterAction(int monsterId, int dailytask = 0)
    {
        targetId = monsterId;
        this.dailytask = dailytask;
    }

    public override void exce(RolePlayer actor)
    {
        base.exce(actor);
        // A monster id of 0 skips setting a specific target. After that, hooking is started with
        // the daily task value and its control time is reset, in that order.
        if (targetId != 0)
        {
            //指定的杀怪挂机
            HookControl.getInstance().setMonsterTarget(targetId);
        }
        //开启挂机
        HookControl.getInstance().start(dailytask);
        //开启挂机逻辑
        HookControl.getInstance().resetControlTime();
    }
}

class EnterMirrorMapAction : ArriveActionVo
{
	private int taskId;
	public EnterMirrorMapAction(int taskId)
	{
		this.taskId = taskId;
	}

	public override void exce(RolePlayer actor)
	{
		base.exce(actor);
		// Sends the task id on connection 1; no next is run.
		Proto.Proto11404101 msg = new Proto.Proto11404101();
		msg.task_id = taskId;
		ConnectionManager.getInstace().getConnection(1).sendMsg(msg);
	}
}

class JumpPointDoneAction : ArriveActionVo
{
	public JumpPointDoneAction(ArriveActionVo nextVo = null)
	{
		next = nextVo;
	}
	public override void exce(RolePlayer actor)
	{
		base.exce(actor);
		// With no next, the "CheckJump" message is raised instead.
		if (next != null)
		{
			next.exce(actor);
		}
		else
		{
			MsgUtil.callFunc("CheckJump");
		}
    }
}

class MoveCompleteCallBackAction : ArriveActionVo
{
    private long targetId;
    public MoveCompleteCallBackAction(long _targetId)
    {
        targetId = _targetId;
    }

    public override void exce(RolePlayer actor)
    {
        base.exce(actor);

        MsgUtil.callFunc("MoveCompleteCallBack", targetId.ToString());
    }
}

class RideFloatingAction : ArriveActionVo
{
    public RideFloatingAction(ArriveActionVo next = null)
    {
        this.next = next;
    }

    public override void exce(RolePlayer actor)
    {
        base.exce(actor);
        // Calls the Lua c_rideOn only when the ride state is not 2, then runs next in either case.
        if (actor.getRideState() != 2)
        {
            LuaFunction fun = LuaManager.getInstance().getFuntion("c_rideOn");
            if (fun != null)
            {
                fun.Call();
                fun.Dispose();
            }
        }

        if (next != null)
            next.exce(actor);
    }
}

class ExcuTaskAction : ArriveActionVo
{
    private int _taskId;
    public ExcuTaskAction(int taskId)
    {
        this._taskId = taskId;
    }

    public override void exce(RolePlayer actor)
    {
        base.exce(actor);
        // The Lua function is looked up on each run and disposed after the call; nothing happens
        // if it is absent.
        LuaFunction fun = LuaManager.getInstance().getFuntion("c_excuTask");
        if (fun != null)
        {
            fun.Call(_taskId);
            fun.Dispose();
        }
    }
}

class TeleportArriveAction : ArriveActionVo
{
    public TeleportArriveAction(UnityEngine.Vector3 startPos, int index, ArriveActionVo next = null)
    {
        this.startPos = startPos;
        this.index = index;
        this.next = next;
    }

    public UnityEngine.Vector3 startPos;

    public int index;

    public override void exce(RolePlayer actor)
    {
        // Passes next on to teleportTo instead of running it here.
        actor.teleportTo(startPos, next);
    }
}
