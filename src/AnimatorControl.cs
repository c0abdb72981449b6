/*
 * Drives the Animator integer parameter "action" on a player's body, mount, wing and weapon
 * animators. SetAction turns a logical action into a body state code that depends on the player's
 * ride state. Mount and wing animators receive the raw action, and only for actions 0 and 1. The
 * last sent values are cached so repeat calls cost nothing unless isForce is set. Each Set* method
 * for a part clears its cache so the next SetAction resends. SetMount and SetWing also replay the
 * current action at once.
 */
using UnityEngine;
using System.Collections.Generic;
public class AnimatorControl
{
	private Animator playerAnimator;
	private Animator mountAnimator;
	private Animator wingAnimator;

	private Dictionary<int, Animator> weaponAnimators = new Dictionary<int, Animator>();

	private ThingPlayer _p;
	/// <summary>
	/// Last logical action passed to SetAction; SetMount and SetWing replay it for a newly attached
	/// part.
	/// </summary>
	private int _curAction;

	// action进行混合时改变的位置
	private int _mountActOffset = 1;

	/// <summary>
	/// Last values sent to each animator; -1 means nothing sent yet, so the next SetAction always
	/// writes.
	/// </summary>
	private int mountAction = -1;
	private int wingAction = -1;
	private int roleAction = -1;

	public AnimatorControl(GameObject obj, ThingPlayer p)
	{
		playerAnimator = GetAnimator(obj);
		_p = p;
	}

	public void SetPlayer(GameObject player)
	{
		roleAction = -1;
		playerAnimator = GetAnimator(player);
	}

	public float getMainAnimatorPlayRate()
	{
		if (playerAnimator == null)
		{
			return 0;
		}
		return playerAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;
	}

	public int getMainAnimatorPlayPath()
	{
		if (playerAnimator == null)
		{
			return 0;
		}
		return playerAnimator.GetCurrentAnimatorStateInfo(0).fullPathHash;
	}
	
	public void SetMount(GameObject mount)
	{
		mountAction = -1;
		mountAnimator = GetAnimator(mount);
		SetAction(_curAction);
	}

	// 需要传到Mount动作id
	public void setMountActOffset(int val)
	{
		_mountActOffset = val;
	}

	public void SetWing(GameObject wing)
	{
		wingAction = -1;
		wingAnimator = GetAnimator(wing);
		SetAction(_curAction);
	}

	public void SetWeapon(int index, GameObject go)
	{
		weaponAnimators[index] = GetAnimator(go);
	}


	private Animator GetAnimator(GameObject obj)
	{
		if (obj == null)
		{
			return null;
		}
		var animator = obj.GetComponent<Animator>();
		if (animator == null)
		{
			return null;
		}
		return animator;
	}

	// 参数actNameHash传入actionState专用状态动画的hash名字
	// actTime：[0~1]
	public void SetAction(int action, bool isForce = false, bool resetAct = false,int actNameHash = -1, float actTime = 0)
	{
		_curAction = action;
		int actionState = action;
		// The ride state picks how action becomes actionState; any other value sends action
		// unchanged.
		int rideType = _p.getRideState();

		if (rideType == 0)
		{
			actionState = action;
			if ((actionState==0 || actionState==1) && (_p.data.kind == AnKind.USER || _p.data.kind == AnKind.PLAYER)&& ((object)_p.data is AnData && ((object)_p.data as AnData).isFightAct))
			{
				// Fight stance for users or players: action 1 becomes (1+1)*1000 = 2000.
				actionState = (action+1) * 1000;
			}
		}
		else if (rideType == 1)
		{
			if (action == 1)
			{
				// With ride state 1, action 1 is shown as 0 on the body, and the mount is not
				// updated below.
				actionState = 0;
			}
			else
			{
				actionState = action;
			}
		}
		//	六界天兵的动作
		else if (rideType == 2)
		{
			if (_p.isMountLoaded())
			{
                actionState = action;
				if (action == 0 || action == 1)
                {
					// Mounted on a loaded mount, action 0 with offset 1 becomes 1000+1 = 1001.
					actionState = (action + 1) * 1000 + _mountActOffset;
				}
			}
		}
		//称号动作
		else if (rideType == 3)
		{
			if (_p.data.kind == AnKind.USER || _p.data.kind == AnKind.PLAYER)
			{
				if (((object)_p.data as MpData).comountConfigId != 0)
				{
					// Users or players with a nonzero comountConfigId always get state 22;
					// otherwise action 5 becomes 25.
					actionState =22;
				}
				else
				{
					actionState = action + 20;
				}
			}
			else
			{
				actionState = action + 20;
			}
		}
		else if (rideType == 4)
		{
			// Action 1 gives 40001, or 44001 when isFightAct is set.
			actionState = action + 40000;
			if (action == 0 || action == 1)
			{
				if (((object)_p.data as AnData).isFightAct)
					actionState += 4000;
			}

		}

		// 主体骨骼, 骑乘骨骼, 翅膀骨骼切换动作
		if (action == 0 || action == 1)
		{
			// Mount and wing only track the two base actions 0 and 1.
			if (mountAnimator != null && rideType != 1)
			{
				if (mountAction != action || isForce)
				{
					mountAction = action;
					mountAnimator.SetInteger("action", action);
				}
			}
			if (wingAnimator != null)
			{
				if (wingAction != action || isForce)
				{
					wingAction = action;
					wingAnimator.SetInteger("action", action);
				}
			}
		}

		// 改变当前动作
		if (roleAction != actionState || isForce)
		{
			// roleAction caches the mapped code, so two actions that map to the same code do not
			// retrigger.
			roleAction = actionState;
			SetActionState(actionState, resetAct,actNameHash,actTime);
		}
	}

	// resetAct为true表示切换按钮之后需要重新回到地方侍立或行走动作
	private void SetActionState(int actionState, bool resetAct = false,int actNameHash = -1,float actTime = 0)
	{
		if (playerAnimator == null)
		{
			return;
		}

		playerAnimator.SetInteger("action", actionState);
		// A state hash jumps straight to that state at actTime on layer 0.
		if(actNameHash!=-1)
			playerAnimator.Play(actNameHash, 0, actTime);

		if (weaponAnimators != null)
		{
			// Only weapon slots 0 and 1 follow the body; other indices stored by SetWeapon are not
			// driven.
			for (int i = 0; i < 2; i++)
			{
				if (weaponAnimators.ContainsKey(i))
				{
					if (weaponAnimators[i] != null)
						weaponAnimators[i].SetInteger("action", actionState);
				}
			}

		}

		if (resetAct)
		{
			// Codes below 10000 return to "wait", e.g. 2000; larger ones such as 40001 return to
			// "walk".
			if (actionState<10000)
			{
				playerAnimator.Play("wait", 0, 0);
			}
			else
			{
				playerAnimator.Play("walk", 0, 0);
			}
		}
	}

	public void setPlayerAct(int actNum, string actName)
	{
		// Requires a player animator; there is no null check here.
		playerAnimator.SetInteger("action", actNum);
		playerAnimator.Play(actName, 0, 0);
	}

	public bool iaActionEnd()
	{
		if (playerAnimator == null)
			return true;
		// normalizedTime reaches 1 at the end of the first pass; with no animator the action
		// counts as ended.
		return playerAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f;
	}

	public AnimatorStateInfo getPlayerAnimState()
	{
		return playerAnimator.GetCurrentAnimatorStateInfo(0);
	}

	public void stopAt(int hashName,float ntime)
	{
		playerAnimator.SetInteger("action", 1);
		playerAnimator.Play(hashName, 0,ntime);
		// Speed 0 freezes the pose; nothing in this class sets speed back.
		playerAnimator.speed = 0;
	}

	public void removeMount()
	{
		// Puts the offset back to its default of 1 for the next mount.
		_mountActOffset = 1;
		mountAnimator = null;
	}

	public void removeWing()
	{
		wingAnimator = null;
	}

	public void removeWeapon(int index)
	{
		weaponAnimators.Remove(index);
	}
}
