/*
 * Keeps, per action index, a lock flag, a set of permission flags and an optional expiry time, so
 * the owner can ask whether a capability is allowed right now. setActionState locks an action and
 * records what it permits while active. getCanDoAction refuses a capability if any lock that is
 * still active forbids it. disableActionState releases a lock. All timing uses Unity's Time.time.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionControl
{
    
    private List<ActionState> states;//状态    
    private AnimalPlayer owner;//物体
    
    public ActionControl(AnimalPlayer owner)
    {
        states = new List<ActionState>();
        // One state per action index below ACTION.OTHER, so every act argument must fall in that
        // range; each state starts unlocked with the flags set below allowing everything.
        for (int i = 0; i < (int) ACTION.OTHER; i++)
        {
            ActionState a = new ActionState();
            a.setState((int)STATE.LOCKED, false);
            a.setState((int)STATE.CAN_MOVE, true);
            a.setState((int)STATE.CAN_JUMP, true);
            a.setState((int)STATE.CAN_FIGHT, true);
            a.setState((int)STATE.CAN_RUSH,true);
            a.setState((int)STATE.CAN_JOY_MOVE, true);
            states.Add(a);
        }
        this.owner = owner;
    }

    public bool isDoingAction(int act)
    {
        // A timed lock counts until its endTime, as in getCanDoAction.
        return states[act].getState((int)STATE.LOCKED) && (states[act].endTime == -1 || states[act].endTime > Time.time);
    }

    /// <summary>
    /// A dead owner is refused everything. Example: setActionState(2, …, canJump false, …, 0.5) at
    /// Time.time 10 makes a CAN_JUMP query false at 10.3 and true again at 10.6.
    /// </summary>
    public bool getCanDoAction(int can_act)
    {
		if (owner.data.isDead) {
			return false;
		}
        //遍历状态列表 根据锁定状态和是否允许进行计算
        for (int i = 0; i < states.Count; i++)
        {
            ActionState s = states[i];
            // An endTime of -1 means the lock never expires; an expired lock keeps its LOCKED flag
            // but is skipped here.
            if (s.endTime == -1 || s.endTime > Time.time)
            {
                if (s.getState((int)STATE.LOCKED))
                {
                    if (s.getState((int)can_act) == false)
                        return false;
                }
            }
        }
        return true;
    }

    public void setActionState(int act, bool canMove,bool canFight,bool canRush,bool canJump, bool canChangeAction, bool canJoyMove, bool noMoveSpeed, float liftTime = -1)
    {        
        // The default liftTime of -1 keeps the lock until disableActionState is called; otherwise
        // it expires liftTime seconds from now.
        states[act].endTime = (liftTime == -1 ? -1 : (Time.time + liftTime));
        states[act].setState((int)STATE.LOCKED,true);
        states[act].setState((int)STATE.CAN_MOVE, canMove);
        states[act].setState((int)STATE.CAN_FIGHT, canFight);
        states[act].setState((int)STATE.CAN_RUSH, canRush);
        states[act].setState((int)STATE.CAN_JUMP, canJump);
        states[act].setState((int)STATE.CAN_CHANGE_ACTION, canChangeAction);
        states[act].setState((int)STATE.CAN_JOY_MOVE, canJoyMove);
        states[act].setState((int)STATE.NO_MOVE_SPEED, noMoveSpeed);
    }
        
    public void disableActionState(int act)
    {
        states[act].setState((int)STATE.LOCKED, false);
    }
}
