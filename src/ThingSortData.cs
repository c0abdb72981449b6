/*
 * Ranks nearby players and non-collectable monsters by distance from the local player, so that
 * only the closest few of each kind are marked visible. sortThing must run first to rebuild the
 * ranked lists and the id-to-rank maps. canShow then compares an id's rank with the player's
 * SHOW_PLAYER_NUM or SHOW_MONSTER_NUM setting.
 */
using System.Collections.Generic;
public class ThingSortData
{
	private List<DisSortStruct> monsterSortList = new List<DisSortStruct>();
	private List<DisSortStruct> playerSortList = new List<DisSortStruct>();
	/// <summary>
	/// These map an object id to its 0-based rank, where 0 is the closest.
	/// </summary>
	private Dictionary<long, int> monsterDisDic = new Dictionary<long, int>();
	private Dictionary<long, int> playerDisDic = new Dictionary<long, int>();

	public ThingSortData()
	{
	}

	public void dispose()
	{
		monsterSortList.Clear();
		playerSortList.Clear();
		monsterDisDic.Clear();
		playerDisDic.Clear();
	}

	public void sortThing()
	{
		List<long> thingIds = ThingUtil.instance.getThingIds();
		monsterSortList.Clear();
		playerSortList.Clear();
		monsterDisDic.Clear();
		playerDisDic.Clear();
		// Positions are truncated to ints before the distances are computed.
		int num = (int)PlayerData.getInstance().data.px;
		int num2 = (int)PlayerData.getInstance().data.pz;
		for (int i = 0; i < thingIds.Count; i++)
		{
			ThingPlayer thingById = ThingUtil.instance.getThingById(thingIds[i]);
			if (thingById == null)
			{
				continue;
			}
			if ((thingById.data.kind == AnKind.MONSTER && !(thingById.data as MonsterData).isCollect) || thingById.data.kind == AnKind.USER)
			{
				int num3 = (int)thingById.data.px - num;
				int num4 = (int)thingById.data.pz - num2;
				// This is the squared distance on the X/Z plane, with no square root since only
				// the ordering matters. For a player at (10,3) and a thing at (13,7), it gives
				// 3*3+4*4=25.
				int num5 = num3 * num3 + num4 * num4;
				DisSortStruct item = new DisSortStruct
				{
					objId = thingIds[i],
					dis = num5
				};
				if (thingById.data.kind == AnKind.USER)
				{
					playerSortList.Add(item);
				}
				else
				{
					monsterSortList.Add(item);
				}
			}
		}
		playerSortList = sort(playerSortList);
		monsterSortList = sort(monsterSortList);
		for (int j = 0; j < playerSortList.Count; j++)
		{
			playerDisDic[playerSortList[j].objId] = j;
		}
		for (int k = 0; k < monsterSortList.Count; k++)
		{
			monsterDisDic[monsterSortList[k].objId] = k;
		}
	}

	public bool canShow(int kind, long objId)
	{
		if (kind == AnKind.USER)
		{
			if (!playerDisDic.ContainsKey(objId))
			{
				return false;
			}
			// With SHOW_PLAYER_NUM set to 5, ranks 0 to 4 are shown. Ids missing from the last
			// sort, such as collectable monsters, are hidden.
			return playerDisDic[objId] < PlayerData.getInstance().getSettingValue("SHOW_PLAYER_NUM");
		}
		if (kind == AnKind.MONSTER)
		{
			if (!monsterDisDic.ContainsKey(objId))
			{
				return false;
			}
			return monsterDisDic[objId] < PlayerData.getInstance().getSettingValue("SHOW_MONSTER_NUM");
		}
		// Kinds other than users and monsters are never limited.
		return true;
	}

	private List<DisSortStruct> sort(List<DisSortStruct> list)
	{
		int count = list.Count;
		if (count < 2)
		{
			return list;
		}
		// Sorts in place in ascending order by comparing each slot with every later one, which
		// costs O(n²). Equal distances are not swapped, and the same list instance is returned.
		for (int i = 0; i < count; i++)
		{
			for (int j = i + 1; j < count; j++)
			{
				int dis = list[i].dis;
				int dis2 = list[j].dis;
				if (dis > dis2)
				{
					DisSortStruct value = list[i];
					list[i] = list[j];
					list[j] = value;
				}
			}
		}
		return list;
	}
}
