/*
 * Holds shared skill values: area-of-effect target kinds, skill type codes, normal jump skill ids,
 * the jump limit and battlefield skill ids, along with per-gender skill tables and an in-place
 * ascending sort helper.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

public class SkillConst
{

	//目标单体
	public const int AT_TARGET = 0;
	//目标周围圆形区域
	public const int AT_TARGET_CIRCULAR = 1; 
	//自身周围圆形区域
	public const int AT_SELF_CIRCULAR = 2;
	//自身前方扇形
	public const int AT_FAN = 3; 
	//自身前方矩形
	public const int AT_RECTANGLE = 4;
	//目标位置矩形区域
	public const int AT_TARGET_RECT = 13;
	//主人目标单体
	public const int AT_TARGET_SELF_MASTER = 5;  
	//自身
	public const int AT_TARGET_SELF = 6;
	//自己目标直线
	public const int AT_LINE = 16;
	// 目标点周围圆形区域
	public const int AT_TARGET_POINT_CIRCULAR = 15;

	//技能类型跳
	public const int SKILL_TYPE_JUMP = 6;
	//10001,10002
	public static List<int> NORMAL_JUMPS = new List<int>(){10001,10002};
	//技能类型
	public const int SKILL_TYPE_CAREER = 1;
	//技能类型
	public const int SKILL_TYPE_ANGRY = 2;
	//状态技能
	public const int SKILL_TYPE_STATE = 3;
	//被动技能
	public const int SKILL_TYPE_PASSIVE = 4;
	public const int SKILL_TYPE_BASE = 5;

	/// <summary>
	/// Unlike the constants, this is a mutable static.
	/// </summary>
	public static int MAX_JUMP_COUNT = 2;

	private static Dictionary<int, List<int>> maleSkills = new Dictionary<int, List<int>>();
	private static Dictionary<int, List<int>> femaleSkills = new Dictionary<int, List<int>>();
	/// <summary>
	/// Sorts by swapping: for each slot i, any later smaller element is swapped into it. For
	/// example, [3,1,2] becomes [1,3,2] and then [1,2,3]. The same list is sorted in place and
	/// returned.
	/// </summary>
	private static List<int> sort(List<int> list)
	{
		int count = list.Count;
		for (int i = 0; i < count; i++)
		{
			for (int j = i + 1; j < count; j++)
			{
				int left = list[i];
				int right = list[j];
				if (left > right)
				{
					int tmp = list[i];
					list[i] = list[j];
					list[j] = tmp;
				}
			}
		}
		return list;
	}
	public static int[] BATTLEFIELD_SKILLS = new int[]{ 400150001, 400150002};
}
