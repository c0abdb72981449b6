/*
 * Makes a follower trail its follow target. Each frame it picks a boosted or normal speed from the
 * distance to the target. At most every two seconds, while the target is beyond rang2, it finds a
 * new path, or jumps straight to the target if no path comes back. Arriving within rang2 stops it,
 * and a walk on a pathType 0 path ends early once the car is inside rang1. Both speeds are derived
 * from the data's spd whenever data is set or a move-speed fight update arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using LuaInterface;
/// <summary>
/// 效果类角色
/// </summary>
public class Car:Follower
{
	private const int FIND_PATH_INTERVAL = 2;
	private const int BASE_SPEED = 1;

	private int rang1 = 350;// (-180,180)
	private int rang2 = 450;// (>180)

	private int curState = 0;//0区间2外 1区间1外区间2内

	private float _lastFindPathTime;

	private int rang12;
	private int rang22;
	private int norSpeed;
	private int accSpeed;
	private int curSpeed = 600;

	private int pathType;

	/// <summary>
	/// The default ranges of 150 and 220 replace the field initializers. rang12 and rang22 hold the
	/// doubled values that getSpeed uses.
	/// </summary>
	public Car(int rang1 = 150, int rang2 = 220)
	{
		this.rang1 = rang1;
		this.rang2 = rang2;
		this.rang12 = rang1 * 2;
		this.rang22 = rang2 * 2;
		arriveStop = 0;
	}
	public override ThingData data
	{
		get{return base.data;}
		set{
			base.data = value;
			// norSpeed is spd plus 1 percent, truncated, and accSpeed is double spd; for example,
			// spd 300 gives 303 and 600.
			norSpeed = (int)(anData.spd*1.01f);
			accSpeed = 2 * anData.spd;
			curSpeed = norSpeed;
		}
	}

	public override void fightUpdate(ProtoFightInfo info)
	{
		if (info == null)
		{
			return ;
		}
		if (info.type == (int)FightAttributeType.MOV_SPEED)
		{
			// 当前战斗属性
			anData.spd = (int)info.value;
			norSpeed = (int)(anData.spd*1.01f);
			accSpeed = (int)(2f * anData.spd);
			curSpeed = norSpeed;
		}
	}

	public override void frameScript(float deltaTime = 0)
	{
		//目标点
		ThingPlayer target = getFollowTarget();
		if (target == null)
		{
			return;
		}
		float dis = Vector3.Distance(currentPoint, target.currentPoint);
		// With rang2 at 220, a target beyond 330 units gets accSpeed. The speed is set before
		// base.frameScript so that this frame's movement already uses it.
		if (dis > rang2 * 1.5f)
		{
			data.spd = accSpeed;
		}
		else
		{
			data.spd = norSpeed;
		}
		base.frameScript (deltaTime);
		if (_attackEndTime != -1f && Time.time >= _attackEndTime)//返回状态
		{
			ac.disableActionState(2);
			_attackEndTime = -1f;
		}
		//寻路判断
		if (ac.getCanDoAction((int)AnimationSystem.RUN) && dis > rang2 && Time.realtimeSinceStartup - _lastFindPathTime > FIND_PATH_INTERVAL)
		{
			// The path search runs only when the run action is allowed, the target is beyond rang2
			// and more than FIND_PATH_INTERVAL seconds of real time have passed since the last
			// search.
			_lastFindPathTime = Time.realtimeSinceStartup;
			List<Vector3> path = Scene3DControl.getInstance().findPath (currentPoint, target.currentPoint);
			if (path != null)
			{
				path.RemoveAt (0);
				// pathType 0 lets checkArriveTarget end this walk early once the car is within
				// rang1.
				pathType = 0;
				walking (path);
				return;
			}
			else
			{
				// With no path, the car is placed directly at the target's position.
				setPosPoint(target.currentPoint.x,target.currentPoint.y,target.currentPoint.z,true);
			}
		}
	}

	public override void forceUpdate(int action, bool isForce = false,int playTime = -1,int endAction = 0,bool resetAct = false,int actHash = -1, float actTime = 0)
	{
		base.forceUpdate(action,isForce,playTime,endAction,resetAct,actHash,actTime);
		if (action == (int)AnimationSystem.IDLE)
		{
			// Entering idle starts a random stand timer of 3 to 6 seconds.
			_standStateTime = Time.time + UnityEngine.Random.Range(3f, 6f);
		}
	}
	protected override void arriveTarget ()
	{
		ThingPlayer target = getFollowTarget();
		if (target == null)
		{
			return;
		}
		//检查是否到达目标
		if( Vector3.Distance(currentPoint,target.currentPoint) >= rang2)
		{
			List<Vector3> path = Scene3DControl.getInstance().findPath (currentPoint, target.currentPoint);
			if (path != null)
			{
				path.RemoveAt (0);
				walking (path);
				return;
			}
		}
		else
		{
			stopMove (true,false);
			_lastFindPathTime = 0f;//不走也要查找，下次改变状态可以马上查到
		}
	}
	
	protected override bool checkArriveTarget (List<Vector3> arr, Vector3 checkPoint, int index)
	{
		//如果过程包含障碍点
		if (pathType == 1) 
		{
			// Under pathType 1 the walk never ends early and runs to the end of its path.
			return false;
		}
		ThingPlayer target = getFollowTarget();
		if (target == null)
		{
			// A missing target ends the walk at once.
			return true;
		}
		return Vector3.Distance( currentPoint, target.currentPoint) < rang1;
	}

	private float getRunDis ()
	{
		if ( curState == 0)
		{
			return rang2;
		}

		return rang1;
	}

	/// <summary>
	/// Uses hysteresis: the speed switches to accSpeed at 2×rang2 or more and drops back to
	/// norSpeed at 2×rang1 or less. With 150 and 220, boosting starts at 440 and ends at 300. If
	/// curSpeed matches neither speed, it is returned unchanged.
	/// </summary>
	private float getSpeed(float dis)
	{
		if (curSpeed == accSpeed)
		{
			if (dis <= rang12)
			{
				curSpeed = norSpeed;
			}
			else
			{
				curSpeed = accSpeed;
			}
		}
		else if (curSpeed == norSpeed)
		{
			if (dis >= rang22)
			{
				curSpeed = accSpeed;
			}
			else
			{
				curSpeed = norSpeed;
			}
		}
		
		return curSpeed;
	}
	public override float direction
	{
		get
		{
			return base.direction;
		}
		set
		{
			base.direction = value;
		}
	}
}
