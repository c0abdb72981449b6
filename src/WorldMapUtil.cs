/*
 * Moves the local player between points and scenes, and answers ground-height, path and
 * reachability queries for Lua. Travel is described as a chain of arrive actions linked through
 * next. moveTo builds that chain from findMapPath, a breadth-first search over each scene's
 * configured exits, and from getExitPoint for each hop. genArriveActionVo builds the same kind of
 * chain from a Lua table. Movement requests do nothing while GlobalVar.isMapLoading or
 * GlobalVar.isActing is set, or when no RolePlayer exists for GlobalVar.roleId.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class WorldMapUtil
{
	public static Vector3 getYByXZ(int posx, int posz)
	{
		// The query starts high above the point, at y 100000, with radius 500. For example,
		// getYByXZ(10, 20) probes (10, 100000, 20).
		CrossPlaneData data = Scene3DControl.getInstance().getRoundCellByPos(new Vector3((float)posx, 100000f, (float)posz), 500, -1);
		if (data == null)
		{
			// This sentinel means no cell was found, so callers must check for it rather than use
			// it as a position.
			return new Vector3(-100000f, -100000f, -100000f);
		}
		return data.pos;
	}

	public static List<Vector3> genPath(int sx, int sy, int sz, int ex, int ey, int ez)
    {
        return Scene3DControl.getInstance().genWholePath(new Vector3(sx, sy, sz), new Vector3(ex, ey, ez));
    }

	public static void moveToPos(int posx, int posy, int posz, int radius)
	{
		if (GlobalVar.isMapLoading || GlobalVar.isActing)
		{
			return;
		}

		RolePlayer mRolePlayer = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
		if (mRolePlayer == null)
        {
            return;
		}

        ArriveActionVo act = new ArriveActionVo();
        // The radius becomes the arrival range of a fresh action with no follow-up.
        act.range = radius;

		mRolePlayer.moveTo(new Vector3(posx, posy, posz), act);
	}

	public static void moveTo(int scenceId, int posx, int posy, int posz, int targetId = 0, int targetType = 0, ArriveActionVo act = null, int dailytask = 0)
	{
		if (GlobalVar.isMapLoading || GlobalVar.isActing)
		{
			return;
		}

		RolePlayer mRolePlayer = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
		if (mRolePlayer == null)
		{
			return;
		}
		// This flag is set before the branching, so it is set even when no move is issued below.
		CamFollowBackManager.getInstance().isFollBack = true;
		if (PlayerData.getInstance().data.scene_id == scenceId)
		{
			// A targetId of 0 or -1 means a plain position move, and the caller's act runs on
			// arrival. A nonzero target whose type is neither NPC nor MONSTER issues no move in
			// the same scene.
			if (targetId == -1 || targetId == 0)
			{
				mRolePlayer.moveTo(new Vector3(posx, posy, posz), act);
			}
			else if (targetType == AnKind.NPC)
			{
				mRolePlayer.moveTo(ThingUtil.instance.getThingById(targetId), new TalkArriveAction(targetId));
			}
			else if (targetType == AnKind.MONSTER)
			{
				HookMonsterAction hookMonsterAction = new HookMonsterAction(targetId, dailytask);
				if (act != null)
				{
                    // Assigning act.next replaces any next action the caller's act already had.
                    act.next = hookMonsterAction;
				}
				else
				{
					act = hookMonsterAction;
				}
				mRolePlayer.moveTo(new Vector3(posx, posy, posz), act);
			}
		}
		else
		{
			// The path leaves out the current scene and ends with the target. For example, going
			// from 1 to 3 through 2 gives [2, 3].
			List<int> path = findMapPath(PlayerData.getInstance().data.scene_id, scenceId);
			if (path != null && path.Count > 0)
			{
				// 第一段 从当场走到出口
				BaseVo vo1 = getExitPoint(PlayerData.getInstance().data.scene_id, path[0]);
                WaitArriveAction act1 = new WaitArriveAction(vo1.sceneId, null);
				ArriveActionVo lastAct = act1;
				mRolePlayer.moveTo(new Vector3(vo1.posX, vo1.posY, vo1.posZ), act1);
				// Each step walks to the exit from path[i-1] to path[i]. Tracing [2, 3]: walk to
				// exit 1→2, Wait(2), walk to exit 2→3. Then the code below appends Wait(3) and the
				// final leg.
				for (int i = 1; i < path.Count; i++)
				{
					// 中间走地图切换点
					BaseVo vo = getExitPoint(path[i - 1], path[i]);
					MoveArriveAction moveAct = new MoveArriveAction(vo.posX, vo.posY, vo.posZ, null);
					lastAct = moveAct;
                    act1.next = moveAct;
					// No wait is added after the last exit because the wait for the target scene
					// is appended after the loop.
					if (i != path.Count - 1)
					{
						// 后面从地图切换点换图
						act1 = new WaitArriveAction(vo.sceneId, null);
						moveAct.next = act1;
					}
				}
				// A plain position target adds: wait for the target scene, walk to the position,
				// then the caller's act if one was given.
				if (targetId == -1 || targetId == 0)
				{
                    WaitArriveAction act2 = new WaitArriveAction(scenceId, null);
					MoveArriveAction act3 = new MoveArriveAction(posx, posy, posz, null);
					if (act != null)
					{
						act3.next = act;
					}
                    act2.next = act3;
					lastAct.next = act2;
				}
				else
				{
                    WaitArriveAction act2 = new WaitArriveAction(scenceId, null);
					lastAct.next = act2;
					// 最后换图后
					if (targetType == AnKind.NPC)
					{
						// 走去npc
						act2.next = new MoveToNpcAction(targetId, new TalkArriveAction(targetId));
					}
					else if (targetType == AnKind.MONSTER)
					{
						//走去停留点
						MoveArriveAction act3 = new MoveArriveAction(posx, posy, posz, null);
						//挂机怪物
						act2.next = act3;
						// For a monster target, after loading, the player walks to the given spot
						// and then starts hooking that monster.
						act3.next = new HookMonsterAction(targetId, dailytask);
					}
				}
			}
		}
	}

	public static bool canGotoTargetScene(int scenceId)
    {
        // The result is true only when findMapPath returns a route of at least one scene.
        List<int> path = findMapPath(PlayerData.getInstance().data.scene_id, scenceId);
        if (path != null && path.Count > 0)
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// The first exit that leads to eid wins because of the break. If none matches, the returned
	/// BaseVo keeps its defaults: scene 0 and position (0, 0, 0).
	/// </summary>
	private static BaseVo getExitPoint(int sid, int eid)
	{
		MapConfigData configData = MapConfigData.getConfigData(sid);
		BaseVo b = new BaseVo();
		var exits = configData.exits;

		for (int i = 0; i < exits.Count; i++)
		{
			ExitsSceneConfigData e = exits[i];
			if (eid == e.targetScene)
			{
				b.sceneId = eid;
				b.posX = e.posX;
				b.posY = e.posY;
				b.posZ = e.posZ;
				break;
			}
		}
		return b;
	}

    /// <summary>
    /// The queue holds partial routes that begin at start. The front route is expanded through the
    /// exits of its last scene, and the first exit that reaches end returns that route. Because of
    /// the breadth-first order this is a route with the fewest hops. For example, if 1 exits to 2
    /// and 2 exits to 3: [[1]] expands to [[1,2]], then 3 is found and [2, 3] is returned. A scene
    /// with null exits makes the whole search return null.
    /// </summary>
    public static List<int> findMapPath(int start, int end)
    {
        List<List<int>> paths = new List<List<int>>();
        paths.Add(new List<int>() { start });

        int sc = 0;
        while (paths.Count > 0)
        {
            // sc runs from 0, so at most 1001 routes are expanded before the search gives up and
            // returns null.
            if (sc++ > 1000)
            {
                break;
            }
            List<int> path = paths[0];
            paths.RemoveAt(0);

            var exits = MapConfigData.getConfigData(path[path.Count - 1]).exits;
            if (exits == null)
            {
                return null;
            }
            for (int i = 0; i < exits.Count; i++)
            {
                ExitsSceneConfigData e = exits[i];
                if (e.targetScene == end)
                {
                    // Removing start means the result lists only the scenes to enter, ending with
                    // end.
                    path.RemoveAt(0);
                    path.Add(e.targetScene);
                    return path;
                }
                // Only the current route is checked, which stops cycles within a route; the same
                // scene can still appear in many queued routes.
                if (path.IndexOf(e.targetScene) == -1)
                {
                    List<int> newPath = new List<int>();
                    for (int j = 0; j < path.Count; j++)
                    {
                        newPath.Add(path[j]);
                    }
                    newPath.Add(e.targetScene);
                    paths.Add(newPath);
                }
            }
        }
        return null;
    }

	/// <summary>
	/// The "type" field selects the action class, and types 4, 5, 6, 7 and 11 recurse on "next" to
	/// build the rest of the chain. An unknown type returns null. Values are read through ToString
	/// and parsed, so both Lua numbers and numeric strings are accepted.
	/// </summary>
	public static ArriveActionVo genArriveActionVo(LuaTable lt)
	{
		ArriveActionVo act = null;
		int type = Int32.Parse(lt["type"].ToString());
		ArriveActionVo next = null;
		switch (type)
		{
			case 1:
				act = new TalkArriveAction(long.Parse(lt["npcId"].ToString()));
				break;
			case 2:
				act = new CollectArriveAction(long.Parse(lt["collectionId"].ToString()));
				break;
			case 3:
				act = new CollectArriveAction(long.Parse(lt["targetId"].ToString()));
				break;
			case 4:
				Vector3 vector = new Vector3(float.Parse(lt["jp_x"].ToString()), float.Parse(lt["jp_y"].ToString()), float.Parse(lt["jp_z"].ToString()));
				int index = Int32.Parse(lt["index"].ToString());
				// This is a direct cast, so "toServer" must be a Lua boolean; a number here throws
				// InvalidCastException.
				bool toServer = (bool)lt["toServer"];
				next = null;
				if (lt["next"] != null)
				{
					next = genArriveActionVo(lt["next"] as LuaTable);
				}
				act = new JumpArriveAction(vector, index, next, toServer, true);
				break;
			case 5:
				Vector3 v = new Vector3(float.Parse(lt["jp_x"].ToString()), float.Parse(lt["jp_y"].ToString()), float.Parse(lt["jp_z"].ToString()));
				next = null;
				if (lt["next"] != null)
				{
					next = genArriveActionVo(lt["next"] as LuaTable);
				}
				act = new MoveArriveAction(v.x, v.y, v.z, next);
				break;
			case 6:
				next = null;
				if (lt["next"] != null)
				{
					next = genArriveActionVo(lt["next"] as LuaTable);
				}
				// This wait is built with scene 0, unlike the scene-specific waits made in moveTo.
				act = new WaitArriveAction(0, next);
				break;
			case 7:
				next = null;
				if (lt["next"] != null)
				{
					next = genArriveActionVo(lt["next"] as LuaTable);
				}
				act = new MoveToNpcAction(long.Parse(lt["npcId"].ToString()), next);
				break;
			case 8:
				act = new HookMonsterAction(Int32.Parse(lt["monsterId"].ToString()), Int32.Parse(lt["dailytask"].ToString()));
				break;
			case 9:
				act = new EnterMirrorMapAction(Int32.Parse(lt["taskId"].ToString()));
				break;
			case 10:
				act = new MoveCompleteCallBackAction(long.Parse(lt["targetId"].ToString()));
				break;
			case 11:
				next = null;
				if (lt["next"] != null)
				{
					next = genArriveActionVo(lt["next"] as LuaTable);
				}
				act = new RideFloatingAction(next);
				break;
			case 12:
				next = null;
				act = new ExcuTaskAction(Int32.Parse(lt["taskId"].ToString()));
				break;
			default:
				break;
		}
		return act;
	}
}
