/*
 * Shared integer codes for actions, capability flags and state slots, plus a default body size and
 * center. Other classes index by these names instead of by raw numbers.
 */
using UnityEngine;

public class AnConst
{
	public const int STAND = 0;
	public const int WALK = 1;
	public const int INJURY = 6;
	public const int DEATH = 7;
	public const int COLLECT = 8;
	public const int SWIMMING = 12;
	public const int RUSH = 1;
	public const int FLY_ACT = 35;
	/// <summary>
	/// The height is 1.8 and the center sits at y 0.9, so the box spans y 0 to y 1.8 and its base
	/// rests on the object's origin.
	/// </summary>
	public static readonly Vector3 BASE_SIZE = new Vector3(0.8f, 1.8f, 0.8f);
	public static readonly Vector3 BASE_CENTER = new Vector3(0, 0.9f, 0);

	/// <summary>
	/// These are indices into a flag set. PetData passes CAN_RUSH to curState.setState when a mount
	/// shape is assigned.
	/// </summary>
	public const int CUR = 0;
	public const int CAN_MOVE = 1;
	public const int CAN_JUMP = 2;
	public const int CAN_FIGHT = 3;
	public const int CAN_RUSH = 4;
	public const int CAN_ACTION_CHANGE = 5;	// 状态是否可以切换
	public const int CAN_JOY_MOVE = 6;
	public const int CAN_NORMAL_MOVE_SPEED = 7;

	/// <summary>
	/// STATE_LEN is 17, one more than the highest STATE_ index (16), so an array of this length
	/// holds one slot per state.
	/// </summary>
	public const int STATE_LEN = 17;
	public const int STATE_MOVE = 0;
	public const int STATE_JUMP = 1;
	public const int STATE_FIGHT = 2;
	public const int STATE_RUSH = 3;
	public const int STATE_JOY_MOVE = 4;
	public const int STATE_COLLECT = 5;
	public const int STATE_PRACTIVE = 6;
	public const int STATE_FLY = 7;
	public const int STATE_KONGJU = 8;
	public const int STATE_BIANXING = 9;
	public const int STATE_HUNLUAN = 10;
	public const int STATE_CHANGE_MAP = 11;
	public const int STATE_FLOATING = 12;
	public const int STATE_FOLLOW = 13;
	public const int STATE_COMOUNT_MAIN = 14;
	public const int STATE_COMOUNT_PLAYER = 15;
	public const int STATE_TELEPORT = 16;
}
