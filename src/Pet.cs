/*
 * A follower pet that trails its target on the XZ plane each frame. frameScript measures the
 * distance to the target and then either chases it, walks to a random point near it, or stands
 * idle. curState feeds getRunDis and curSpeed feeds getSpeed, so both the chase threshold and the
 * speed switch with hysteresis. Speeds are derived from anData.spd whenever data is set or a speed
 * fight update arrives.
 */
using System;
using UnityEngine;
using Proto;

public class Pet : Follower
{
	//常量
	const int BASE_SPEED = 1;
	//变量
	int curState = 0; 			//0-站立，1-跑动
	int norSpeed;			//宠物基础移动速度
	int accSpeed;			//宠物基础加速移动速度
	int curSpeed = 600;		//当前速度
	/// <summary>
	/// The constructor overwrites these initial ranges, and setting data overwrites curSpeed.
	/// </summary>
	int rang1 = 350;		//停立半径，大于此就会跑向目标点
	int rang2 = 450;		//超过此距离就加速行跑行
	int rang12;
	int rang22;

    public Pet(int rang1 = 250, int rang2 = 370)
    {
        this.rang1 = rang1;
        this.rang2 = rang2;

        // The doubled ranges are the speed thresholds. With the defaults 250 and 370, getSpeed
        // drops back to normal speed within 500 and speeds up at 740 or more.
        rang12 = rang1*2;
        rang22 = rang2 * 2;
    }

	public override ThingData data 
	{
		set 
		{
			base.data = value;
			norSpeed = anData.spd;
			accSpeed = 2 * anData.spd;
			curSpeed = norSpeed;
		}
		get {return base.data;}
	}

	//战斗数据更新
	public override void fightUpdate(ProtoFightInfo info)
	{
		//更新数据 
		if (info == null) return;
		switch (info.type) 
		{
        case ProtoFightCommand.Pro_DamageState://状态值
			{
				// Flag index 0 of the state is set when the value is nonzero and cleared when it
				// is zero, and the state is then reapplied.
				mpData.curState.setState(0, info.value != 0);
				setState(mpData.curState);
			}
			break;
		case ProtoFightCommand.Pro_DamageSpeed://速度值修改
			{
				anData.spd = (int)info.value;
				norSpeed = anData.spd;
				accSpeed = (int)(2.0f * anData.spd);
				curSpeed = norSpeed;
			}
			break;
		}
	}

	public override void frameScript(float deltaTime = 0)
	{
		base.frameScript();

		if (ac.getCanDoAction(PlayerAction.RUN) == true)
		{
			ThingPlayer mp = getFollowTarget();
			if (mp == null)return;
			float dis = (float)Math.Sqrt(
				((currentPoint.x - mp.currentPoint.x)*(currentPoint.x - mp.currentPoint.x) +
				(currentPoint.z - mp.currentPoint.z)*(currentPoint.z - mp.currentPoint.z))
				);
			if (dis > getRunDis())
			{
				//移动向前 以主角位置为目标
				moveToPoint(dis, mp.currentPoint, deltaTime);
				// A target point of -1 on all three axes means no wander target is set.
				targetPoint.x = -1;
				targetPoint.y = -1;
				targetPoint.z = -1;
			}
			else
			{
				if (targetPoint.x != -1 && targetPoint.y != -1 && targetPoint.z != -1)
				{
					//移动到目标点
					moveToPoint(dis, targetPoint, deltaTime);
					float dis2 = Math.Abs(currentPoint.x - targetPoint.x) + Math.Abs(currentPoint.z - targetPoint.z);
					// Arrival is tested with XZ Manhattan distance, so a point 30 off on x and 20
					// off on z counts as reached.
					if (dis2 <= 50)
					{
						//已经到达目标点
						targetPoint.x = -1;
						targetPoint.y = -1;
						targetPoint.z = -1;
					}
					
				}
				else
				{
					//随机选取目标点
					if (_standState && UnityEngine.Time.time > _standStateTime)
					{
						// Picks a wander point on a ring around the target, between rang1-50 and
						// rang1 away, at a random angle.
						float r = UnityEngine.Random.Range(rang1-50, rang1);
						float yj = UnityEngine.Random.Range(0, (float)3.14*2);
						targetPoint.x = (float)(r*Math.Sin(yj)) + mp.currentPoint.x;
						targetPoint.y = _currentPoint.y;
						targetPoint.z = (float)(r*Math.Cos(yj)) + mp.currentPoint.z;
					}
					else
					{
						//保持站立状态
						forceUpdate(PlayerAction.STAND);
						curState = 0;
						setStandState = true;
					}
				}
			}
		}
		else
		{
			setStandState = false;
		}
	}


	void moveToPoint(float dis, Vector3 tp, float dt)
	{
		//先方向跟人一致
		Vector3 v3 = new Vector3(tp.x - currentPoint.x,0,tp.z - currentPoint.z);
		faceTarget(tp);//朝向目标

		v3	= v3.normalized;
		v3 *= getSpeed(dis) * dt;
		Vector3 pv1 = currentPoint + v3;//当前坐标+速度推进后的坐标
		pv1.y = tp.y;
		// If the scene returns a cell for the new position, the pet is snapped to that cell's
		// position instead of the raw step.
		CrossPlaneData cpd = Scene3DControl.getInstance().getCellByPos(pv1, 500, -1);//最后计算位置
		if (cpd == null) 
		{
			setPosPoint(pv1.x, pv1.y, pv1.z, true);
		}
		else 
		{ 
			setPosPoint(cpd.pos.x, cpd.pos.y, cpd.pos.z, true);
		}
		forceUpdate(PlayerAction.RUN);

		//更新状态值
		curState = 1;	//0-站立，1-跑动
		setStandState = false;

	}

	float getRunDis()
	{
		// A standing pet waits until the target is farther than rang2 before running. Once
		// running, it keeps chasing the target until within rang1, for example 370 and 250 with
		// the defaults.
		if (curState == 0)
		{
			return rang2;
		}
		return rang1;
	}

	float getSpeed(float dis)
	{
		//更新状态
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


}
