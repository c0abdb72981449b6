/*
 * A mount-based entity that records when it attacks and when it enters a fight, takes its body
 * asset folder from hanger config, and picks the entity it follows from its master's data.
 */
using UnityEngine;





public class Follower : MountPlayer

{

	protected bool _standState;
	protected float _standStateTime;

	protected float fightStartTime = -1;

	protected float _attackEndTime = -1;

	protected bool setStandState{
		set{

			if (_standState != value) {

				if (!_standState) {

					// Entering the stand state schedules a time 2.5 to 5 seconds ahead; leaving
					// it, or setting the same value again, keeps the old time.
					_standStateTime = Time.time + UnityEngine.Random.Range (2.5f, 5f);

				}
			}
			_standState = value;
		}
	}

	public Follower():base(null)
	{
	}

	public override void attack(AttackVO vo)
	{
		base.attack (vo);
		// The attack ends at now plus the action time of the skill's current attack step, measured
		// on the scaled game clock.
		_attackEndTime = Time.time + vo.skillData.data.getActionTime(vo.skillData.attack_step);
		ac.setActionState(2, false, true, false, false, false, false, true);
	}

	public override void setState(ActionState curState, bool force = false)
	{
		base.setState(curState, force);
		if (curState.getState(0))
		{
			fightStartTime = Time.realtimeSinceStartup;
		}
	}

	protected override string getBodyUrl()

	{
		PlayerHangerItem item = PlayerHangerConfig.instance.getHangerItem(data.srcCid);
		if (item == null || item.floder == null)
			return "/mounts/" + UrlManager.fixFileSuffix(data.srcCid);

		return item.floder + "/" + UrlManager.fixFileSuffix(data.srcCid);
	}


	public ThingPlayer getFollowTarget(){
		IFollower _data = data as IFollower;
		//宠物
		if ((_data as PetData).followTarget == 1){
			UserPlayer hero = ThingUtil.instance.getThingById (_data.master_id) as UserPlayer;
			if (hero != null && hero.usData.pet_id != 0) {
				return ThingUtil.instance.getThingById (hero.usData.pet_id);
			} else {
				return hero;
			}
		} else {
			return ThingUtil.instance.getThingById (_data.master_id);
		}
	}
}
