/*
 * Per-map settings are read lazily from the Lua "scene" config table, keyed by map id. Single
 * values come through LuaConfigUtil, and indexed sub-tables come through the Lua functions
 * getConfigInLua and getConfigInLuaInt. getConfigData hands out one shared MapConfigData per map
 * id. Scalar properties either query the config on every read or cache the first result in a field
 * preset to -1. List properties build their list on first read and return that same list
 * afterwards. JumpPoint, TeleportPoint and SafeAreaData are the records those lists hold, and
 * SafeAreaData also tests whether a position lies inside a circular or four-cornered area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LuaInterface;

public class MapConfigData
{
	/// <summary>
	/// Key used in every config lookup below as the row of the "scene" table; set once by the
	/// constructor.
	/// </summary>
	private int mapId;
	/// <summary>
	/// Process-wide cache of instances, one per map id, filled by getConfigData and never cleared
	/// here, so cached fields live as long as the program.
	/// </summary>
	private static Dictionary<int, MapConfigData> dic = new Dictionary<int, MapConfigData>();
	/// <summary>
	/// This and the other list fields stay null until their property is first read. After that, the
	/// same list instance is returned to every caller, so changes a caller makes to it are seen by
	/// all later readers.
	/// </summary>
	private List<ExitsSceneConfigData> _exits;

	private List<NpcSceneConfigData> _npcs;
	private List<EffectSceneConfigData> _sceneEffects;
	private List<JumpPoint> _jumpList;
	private List<TeleportPoint> _teleportList;
	/// <summary>
	/// A Vector3 cannot be null, so isSetToward marks whether toward has been loaded instead.
	/// </summary>
	private Vector3 _toward;
	private bool isSetToward = false;
	private List<TempWallData> _wallList;
	private List<SafeAreaData> _safeAreaList; //安全区

	/// <summary>
	/// Returns the cached instance for mid, creating it on first request; repeated calls with the
	/// same id return the same object, so its lazily cached values are loaded at most once per map.
	/// </summary>
	public static MapConfigData getConfigData(int mid)
	{
		if (!dic.ContainsKey(mid))
			dic[mid] = new MapConfigData(mid);
		return dic[mid];
	}

	/// <summary>
	/// These fields use -1 to mean "not loaded yet"; the matching property fills them on first read
	/// and returns the stored value from then on.
	/// </summary>
	private int _no_level_protected = -1;
	private int _is_normal_map = -1;

	private int _swim_act = -1;

	/// <summary>
	/// The fields ending in 2 cache values from the "camera2" sub-table; the others cache values
	/// from "camera".
	/// </summary>
	private float _nearClipPlane2 = -1;
	private int _no_select_safe_area = -1;
	private float _farClipPlane2 = -1;
	private float _nearClipPlane = -1;
	private float _farClipPlane = -1;

	private int _pick_up_distance_limit = -1;

	public MapConfigData(int mid)
	{
		mapId = mid;
	}

	// 地图名称
	public string name
	{
		// Unlike the -1 cached properties, this and the other plain getters query the Lua config
		// on every read.
		get { return LuaConfigUtil.getConfigString("scene", mapId, "name");}
	}

	// 场景目录
	public string scene
	{
		get { return LuaConfigUtil.getConfigString("scene", mapId, "scene"); }
	}

	public int delayHook
	{
		get { return LuaConfigUtil.getConfigInt("scene", mapId, "delayHook");}
	}

	//无等级保护
	public int no_level_protected
	{
		get {
			if (_no_level_protected == -1)
			{
				_no_level_protected = LuaConfigUtil.getConfigInt("scene", mapId, "no_level_protected");
			}
			return _no_level_protected;
		}
	}

	//背景音乐
	public string music
	{
		get {
			return LuaConfigUtil.getConfigString("scene", mapId, "music");
		}
	}

	//地图文件
    public string res_ab
    {
	    get
	    {
		    // A src_id of 0 falls back to this map's own id, so several map ids can share one
		    // resource folder. Example: mapId 1001 with src_id 0 yields "/maps/s1001/s1001", while
		    // src_id 2000 yields "/maps/s2000/s2000".
		    int src_id = LuaConfigUtil.getConfigInt("scene", mapId, "src_id");
		    if (src_id == 0)
		    {
			    src_id = mapId;
		    }
		    return "/maps/s" + src_id + "/s" + src_id;
	    }
    }

    public int noRelive
    {
	    get
	    {
		    return LuaConfigUtil.getConfigInt("scene", mapId, "noRelive");
	    }
    }

    public int minLv
    {
	    get
	    {
		    return LuaConfigUtil.getConfigInt("scene", mapId, "level");
	    }
    }

    public int is_normal_map
	{
		get
		{
			// The value only records whether a "world_map" key exists: 1 if present, 0 if not. Its
			// contents are never read.
			if (_is_normal_map == -1)
			{
				bool has = LuaConfigUtil.hasConfig("scene", mapId, "world_map");
				_is_normal_map = has ? 1 : 0;
			}
			return _is_normal_map;
		}
	}

	//阻挡文件
	public string res_mpt
	{
		get {
			// Same src_id fallback as res_ab, with ".mpt" appended, e.g. "/maps/s1001/s1001.mpt".
			int src_id = LuaConfigUtil.getConfigInt("scene", mapId, "src_id");
			if (src_id == 0)
			{
				src_id = mapId;
			}
			return "/maps/s" + src_id + "/s" + src_id + ".mpt";
		}
	}

	//出口
	public List<ExitsSceneConfigData> exits
	{
		get
		{
			// Built once. If the "exits" table has length 0, the list stays empty and no Lua
			// function handles are fetched.
			if (_exits == null)
			{
				_exits = new List<ExitsSceneConfigData>();
				int no = LuaConfigUtil.getConfigLen("scene", mapId, "exits");
				if (no != 0) {
					LuaFunction getStr = LuaManager.getInstance ().getFuntion ("getConfigInLua");
					LuaFunction getInt = LuaManager.getInstance ().getFuntion ("getConfigInLuaInt");
					
					// Lua tables are 1-based, so entries run from 1 to no inclusive.
					for (int i = 1; i <= no; i++) {
						ExitsSceneConfigData evv = new ExitsSceneConfigData ();
						evv.posX = getInt.Invoke<string, int, string, int,string, int> ("scene",mapId,"exits",i,"posX");
						evv.posY = getInt.Invoke<string, int, string, int,string, int> ("scene",mapId,"exits",i,"posY");
						evv.posZ = getInt.Invoke<string, int, string, int,string, int> ("scene",mapId,"exits",i,"posZ");
						
						evv.targetPosX = getInt.Invoke<string, int, string,int, string,int > ("scene",mapId,"exits",i,"targetPosX");
						evv.targetPosY = getInt.Invoke<string, int, string,int, string,int > ("scene",mapId,"exits",i,"targetPosY");
						evv.targetPosZ = getInt.Invoke<string, int, string,int, string,int > ("scene",mapId,"exits",i,"targetPosZ");
						// The exit's target scene comes from the entry's "id" key.
						evv.targetScene = getInt.Invoke<string, int, string,int, string,int > ("scene",mapId,"exits",i,"id");
						evv.targetName = getStr.Invoke<string, int, string, int,string, string> ("scene",mapId,"exits",i,"name");
						
						_exits.Add (evv);
					}
					
					// Both function handles are released after the loop, so they are fetched again
					// on any later build.
					getStr.Dispose ();
					getInt.Dispose ();
				}
			}

			return _exits;
		}
	}

	public List<EffectSceneConfigData> sceneEffects
	{
		get
		{
			if (_sceneEffects == null)
			{
				_sceneEffects = new List<EffectSceneConfigData>();
				int no = LuaConfigUtil.getConfigLen("scene", mapId, "sceneEffect");
				if (no > 0)
				{
					LuaFunction getStr = LuaManager.getInstance().getFuntion("getConfigInLua");
					LuaFunction getInt = LuaManager.getInstance().getFuntion("getConfigInLuaInt");

					for (int i = 1; i <= no; i++)
					{
						EffectSceneConfigData evv = new EffectSceneConfigData();
						// Each Invoke call passes the table path ("scene", mapId, sub-table,
						// index, key), and its last type argument is the returned type. Positions
						// come back as ints; the rot and sca values below use float.
						evv.posX = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "sceneEffect", i, "posX");
						evv.posY = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "sceneEffect", i, "posY");
						evv.posZ = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "sceneEffect", i, "posZ");

						evv.targetPosX = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "sceneEffect", i, "targetPosX");
						evv.targetPosY = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "sceneEffect", i, "targetPosY");
						evv.targetPosZ = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "sceneEffect", i, "targetPosZ");

						// Text fields go through getConfigInLua, while numbers use
						// getConfigInLuaInt.
						evv.effectFile = getStr.Invoke<string, int, string, int, string, string>("scene", mapId, "sceneEffect", i, "effectFile");
						evv.effectName = getStr.Invoke<string, int, string, int, string, string>("scene", mapId, "sceneEffect", i, "effectName");
						evv.rotX = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "sceneEffect", i, "rotX");
						evv.rotY = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "sceneEffect", i, "rotY");
						evv.rotZ = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "sceneEffect", i, "rotZ");
						evv.scaX = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "sceneEffect", i, "scaX");
						evv.scaY = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "sceneEffect", i, "scaY");
						evv.scaZ = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "sceneEffect", i, "scaZ");

						_sceneEffects.Add(evv);
					}

					getStr.Dispose();
					getInt.Dispose();
				}
			}

			return _sceneEffects;
		}
	}

	public List<NpcSceneConfigData> npcs
	{
		get {
			// Same build-once pattern as exits: one NpcSceneConfigData per entry of the "npc"
			// sub-table, added in config order.
			if (_npcs == null)
			{
				_npcs = new List<NpcSceneConfigData>();
				int no = LuaConfigUtil.getConfigLen("scene", mapId, "npc");
				if (no > 0)
				{
					LuaFunction getStr = LuaManager.getInstance().getFuntion("getConfigInLua");
					LuaFunction getInt = LuaManager.getInstance().getFuntion("getConfigInLuaInt");

					for (int i = 1; i <= no; i++)
					{
						NpcSceneConfigData evv = new NpcSceneConfigData();
						evv.posX = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "npc", i, "posX");
						evv.posY = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "npc", i, "posY");
						evv.posZ = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "npc", i, "posZ");

						evv.id = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "npc", i, "id");
						evv.dir = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "npc", i, "dir");
						evv.name = getStr.Invoke<string, int, string, int, string, string>("scene", mapId, "npc", i, "name");
						evv.desc = getStr.Invoke<string, int, string, int, string, string>("scene", mapId, "npc", i, "desc");

						evv.noTurn = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "npc", i, "noTurn");
						
						_npcs.Add(evv);
					}

					getStr.Dispose();
					getInt.Dispose();
				}
			}

			return _npcs;
		}
	}

	/// <summary>
	/// Reports only whether a "camera2" table exists. The camera2 getters below read from that
	/// table whether or not this is true.
	/// </summary>
	public bool hasCamera2
	{
		get
		{
			return LuaConfigUtil.hasConfig("scene", mapId, "camera2");
		}
	}

	public float defaultPanAngle2
	{
		get
		{
			return LuaConfigUtil.getConfigFloat("scene", mapId, "camera2", "default_pan_angle");
		}
	}

	public float defaultTiltAngle2
	{
		get
		{
			return LuaConfigUtil.getConfigFloat("scene", mapId, "camera2", "default_tilt_angle");
		}
	}

	/// <summary>
	/// When "swim_act" is absent, 0 is cached.
	/// </summary>
	public int swim_act
	{
		get {
			if (_swim_act == -1)
			{
				if (LuaConfigUtil.hasConfig("scene", mapId, "swim_act"))
				{
					_swim_act = LuaConfigUtil.getConfigInt("scene", mapId, "swim_act");
				}
				else
				{
					_swim_act = 0;
				}
			}
			return _swim_act;
		}
	}

	public float nearClipPlane2
	{
		get
		{
			// If "camera2" has no nearClipPlane, 0.3 is cached as the default. farClipPlane2 uses
			// 60 the same way.
			if (_nearClipPlane2 == -1)
			{
				if (LuaConfigUtil.hasConfig("scene", mapId, "camera2", "nearClipPlane"))
				{
					_nearClipPlane2 = LuaConfigUtil.getConfigFloat("scene", mapId, "camera2", "nearClipPlane");
				}
				else
				{
					_nearClipPlane2 = 0.3f;
				}
			}
			return _nearClipPlane2;
		}
	}

	// 场景不可选中安全区
	public int no_select_safe_area
	{
		get
		{
			if (_no_select_safe_area == -1)
			{
				// An absent "no_select_safe_area" key is cached as 0.
				if (LuaConfigUtil.hasConfig("scene", mapId, "no_select_safe_area"))
				{
					_no_select_safe_area = LuaConfigUtil.getConfigInt("scene", mapId, "no_select_safe_area");
				}
				else
				{
					_no_select_safe_area = 0;
				}
			}
			return _no_select_safe_area;
		}
	}

	public float farClipPlane2
	{
		get
		{
			if (_farClipPlane2 == -1)
			{
				if (LuaConfigUtil.hasConfig("scene", mapId, "camera2", "farClipPlane"))
				{
					_farClipPlane2 = LuaConfigUtil.getConfigFloat("scene", mapId, "camera2", "farClipPlane");
				}
				else
				{
					_farClipPlane2 = 60f;
				}
			}
			return _farClipPlane2;
		}
	}


	/// <summary>
	/// The distance getters are not cached and have no default; each read goes to the config.
	/// </summary>
	public float defaultDistance2
	{
		get
		{
			return LuaConfigUtil.getConfigFloat("scene", mapId, "camera2", "default_distance");
		}
	}

	public float maxDistance2
	{
		get
		{
			return LuaConfigUtil.getConfigFloat("scene", mapId, "camera2", "max_distance");
		}
	}

	public float minDistance2
	{
		get
		{
			return LuaConfigUtil.getConfigFloat("scene", mapId, "camera2", "min_distance");
		}
	}


	/// <summary>
	/// The "camera" group mirrors the "camera2" group above, with the same defaults of 0.3 for the
	/// near clip plane and 60 for the far one.
	/// </summary>
	public bool hasCamera
	{
		get
		{
			return LuaConfigUtil.hasConfig("scene", mapId, "camera");
		}
	}

	public float defaultPanAngle
	{
		get
		{
			return LuaConfigUtil.getConfigFloat("scene", mapId, "camera", "default_pan_angle");
		}
	}

	public float defaultTiltAngle
	{
		get
		{
			return LuaConfigUtil.getConfigFloat("scene", mapId, "camera", "default_tilt_angle");
		}
	}

	public float nearClipPlane
	{
		get
		{
			if (_nearClipPlane == -1)
			{
				if (LuaConfigUtil.hasConfig("scene", mapId, "camera", "nearClipPlane"))
				{
					_nearClipPlane = LuaConfigUtil.getConfigFloat("scene", mapId, "camera", "nearClipPlane");
				}
				else
				{
					_nearClipPlane = 0.3f;
				}
			}
			return _nearClipPlane;
		}
	}

	public float farClipPlane
	{
		get
		{
			if (_farClipPlane == -1)
			{
				if (LuaConfigUtil.hasConfig("scene", mapId, "camera", "farClipPlane"))
				{
					_farClipPlane = LuaConfigUtil.getConfigFloat("scene", mapId, "camera", "farClipPlane");
				}
				else
				{
					_farClipPlane = 60f;
				}
			}
			return _farClipPlane;
		}
	}


	public float defaultDistance
	{
		get 
		{
			return LuaConfigUtil.getConfigFloat("scene", mapId, "camera", "default_distance");
		}
	}

	public float maxDistance
	{
		get
		{
			return LuaConfigUtil.getConfigFloat("scene", mapId, "camera", "max_distance");
		}
	}

	public float minDistance
	{
		get
		{
			return LuaConfigUtil.getConfigFloat("scene", mapId, "camera", "min_distance");
		}
	}

	/// <summary>
	/// Not cached. Without "auto_angle_speed" the result is 0.5; autoDistanceSpeed falls back to 1
	/// and checkClosestTime to 2.
	/// </summary>
	public float autoAngleSpeed
	{
		get
		{
			if (LuaConfigUtil.hasConfig("scene", mapId, "camera", "auto_angle_speed"))
			{
				return LuaConfigUtil.getConfigFloat("scene", mapId, "camera", "auto_angle_speed");
			}
			return 0.5f;
		}
	}

	public float autoDistanceSpeed
	{
		get
		{
			if (LuaConfigUtil.hasConfig("scene", mapId, "camera", "auto_distance_speed"))
			{
				return LuaConfigUtil.getConfigFloat("scene", mapId, "camera", "auto_distance_speed");
			}
			return 1f;
		}
	}

	public bool autoChangeDistance
	{
		get
		{
			// True when the key is missing or its value equals exactly 1. Example: a configured 0
			// or 2 gives false, and no key gives true.
			return !LuaConfigUtil.hasConfig("scene", mapId, "camera", "auto_change_distance") || LuaConfigUtil.getConfigFloat("scene", mapId, "camera", "auto_change_distance") == 1;

		}
	}

	public float checkClosestTime
	{
		get
		{
			if (LuaConfigUtil.hasConfig("scene", mapId, "camera", "check_closest_time"))
			{
				return LuaConfigUtil.getConfigFloat("scene", mapId, "camera", "check_closest_time");
			}
			return 2f;
		}
	}

	public int must_loading
	{
		get
		{
			return LuaConfigUtil.getConfigInt("scene", mapId, "must_loading");
		}
	}

    public int pick_up_distance_limit
    {
	    get
	    {
		    // Cached without a presence check, so whatever getConfigInt returns for a missing key
		    // is what gets stored.
		    if (_pick_up_distance_limit == -1)
		    {
			    _pick_up_distance_limit = LuaConfigUtil.getConfigInt("scene", mapId, "pick_up_distance_limit");
		    }

		    return _pick_up_distance_limit;
	    }
    }

    public int isMirrorMap
	{
		get
		{
			return LuaConfigUtil.getConfigInt("scene", mapId, "is_mirror_map");
		}
	}

	public Vector3 toward
	{
		get
		{
			// The flag is set before loading, so the config is consulted only on the first read.
			if (!isSetToward)
			{
				isSetToward = true;

				if (LuaConfigUtil.hasConfig("scene", mapId, "toward"))
				{
					_toward = new Vector3();
					// The three components come from positions 1, 2 and 3 of the "toward" array,
					// read as ints and stored as floats.
					_toward.x = LuaConfigUtil.getConfigInt("scene", mapId, "toward", 1);
					_toward.y = LuaConfigUtil.getConfigInt("scene", mapId, "toward", 2);
					_toward.z = LuaConfigUtil.getConfigInt("scene", mapId, "toward", 3);
				}
				else
				{
					// (-1, -1, -1) marks a map with no configured toward.
					_toward = new Vector3(-1, -1, -1);
				}
			}
			return _toward;
		}
	}

	public bool enterAutoHook
	{
		get
		{
			// Only a value of exactly 1 counts as true.
			return LuaConfigUtil.getConfigInt("scene", mapId, "enter_auto_hook") == 1;
		}
	}

	public List<JumpPoint> jumpList
	{
		get
		{
			// Built once, on first read. It also queries Scene3DControl for area ids, so those ids
			// reflect the scene state at the moment of that first read.
			if (_jumpList == null)
			{
				_jumpList = new List<JumpPoint>();
				int no = LuaConfigUtil.getConfigLen("scene", mapId, "jump_point");
				if (no > 0)
				{
					LuaFunction getStr = LuaManager.getInstance().getFuntion("getConfigInLua");
					LuaFunction getInt = LuaManager.getInstance().getFuntion("getConfigInLuaInt");

					for (int i = 1; i <= no; i++)
					{
						JumpPoint dic = new JumpPoint();
						// The id is the 1-based position in the config table, not a value read
						// from it.
						dic.id = i;
						dic.r = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "jump_point", i, "r");
						// Stores r squared, e.g. r 3 gives 9.
						dic.r_square = dic.r * dic.r;
						dic.posX = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "jump_point", i, "posX");
						dic.posY = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "jump_point", i, "posY");
						dic.posZ = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "jump_point", i, "posZ");

						dic.targetX = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "jump_point", i, "targetX");
						dic.targetY = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "jump_point", i, "targetY");
						dic.targetZ = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "jump_point", i, "targetZ");

						// from and jumpTo take the areaId of the cell that getCellByPos finds near
						// the start and target positions. If no cell is found, they keep their
						// default of 0.
						CrossPlaneData c = Scene3DControl.getInstance().getCellByPos(new Vector3(dic.posX,dic.posY,dic.posZ),500,-1);
						if (c != null)
						{
							dic.from = c.cell.areaId;
						}
						CrossPlaneData c2 = Scene3DControl.getInstance().getCellByPos(new Vector3(dic.targetX,dic.targetY,dic.targetZ),500,-1);
						if (c2 != null)
						{
							dic.jumpTo = c2.cell.areaId;
						}

						dic.midPoints = new List<Vector3>();                     
						// mid_points is a nested array. Each entry j supplies x, y and z at
						// positions 1, 2 and 3, and the points are added in table order.
						int pointNo = LuaConfigUtil.getConfigLen("scene", mapId, "jump_point", i, "mid_points");
						if (pointNo > 0)
						{
							for (int j = 1; j <= pointNo; j++)
							{
								Vector3 point;
								point = new Vector3();
								point.x = getInt.Invoke<string, int, string, int, string, int,int, float>("scene", mapId, "jump_point", i, "mid_points",j,1);
								point.y = getInt.Invoke<string, int, string, int, string, int, int, float>("scene", mapId, "jump_point", i, "mid_points", j, 2);
								point.z = getInt.Invoke<string, int, string, int, string, int, int, float>("scene", mapId, "jump_point", i, "mid_points", j, 3);

								dic.midPoints.Add(point);
							}
						}

						string hideEffect = getStr.Invoke<string, int, string, int, string, string>("scene", mapId, "jump_point", i, "hideEffect");
						// A null or "0" value leaves all three hide flags false. Otherwise the
						// value is split on '|' and matched exactly: "start|end" sets hideStart
						// and hideEnd, while "Start" matches nothing.
						if (hideEffect != null && hideEffect != "0")
						{
							string[] hideParts = hideEffect.Split('|');
							if (hideParts.Contains("start"))
							{
								dic.hideStart = true;
							}
							if (hideParts.Contains("mid"))
							{
								dic.hideMid = true;
							}
							if (hideParts.Contains("end"))
							{
								dic.hideEnd = true;
							}
						}

						// Goes through the property, which by now returns the _jumpList already
						// assigned above rather than building a new one.
						jumpList.Add(dic);
					}
					getStr.Dispose();
					getInt.Dispose();
				}
			}

			return _jumpList;
		}
	}

	public List<TeleportPoint> teleportList
	{
		get
		{
			// Same pattern as jumpList, with a name and without r_square, mid points or hide
			// flags.
			if (_teleportList == null)
			{
				_teleportList = new List<TeleportPoint>();
				int no = LuaConfigUtil.getConfigLen("scene", mapId, "teleport_point");
				if (no > 0)
				{
					LuaFunction getStr = LuaManager.getInstance().getFuntion("getConfigInLua");
					LuaFunction getInt = LuaManager.getInstance().getFuntion("getConfigInLuaInt");

					for (int i = 1; i <= no; i++)
					{
						TeleportPoint dic = new TeleportPoint();
						dic.id = i;
						dic.r = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "teleport_point", i, "r");
						dic.posX = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "teleport_point", i, "posX");
						dic.posY = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "teleport_point", i, "posY");
						dic.posZ = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "teleport_point", i, "posZ");

						dic.targetX = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "teleport_point", i, "targetX");
						dic.targetY = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "teleport_point", i, "targetY");
						dic.targetZ = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "teleport_point", i, "targetZ");

						dic.name = getStr.Invoke<string, int, string, int, string, string>("scene", mapId, "teleport_point", i, "name");

						// Area ids are resolved the same way as for jump points and stay 0 when no
						// cell is found.
						CrossPlaneData c = Scene3DControl.getInstance().getCellByPos(new Vector3(dic.posX, dic.posY, dic.posZ), 500, -1);
						if (c != null)
						{
							dic.from = c.cell.areaId;
						}
						CrossPlaneData c2 = Scene3DControl.getInstance().getCellByPos(new Vector3(dic.targetX, dic.targetY, dic.targetZ), 500, -1);
						if (c2 != null)
						{
							dic.jumpTo = c2.cell.areaId;
						}

						_teleportList.Add(dic);
					}
					getStr.Dispose();
					getInt.Dispose();
				}
			}

			return _teleportList;
		}
	}

	public List<TempWallData> wallList
	{
		get
		{
			if (_wallList == null)
			{
				_wallList = new List<TempWallData>();
				int no = LuaConfigUtil.getConfigLen("scene", mapId, "tempWall");
				if (no > 0)
				{
					LuaFunction getStr = LuaManager.getInstance().getFuntion("getConfigInLua");
					LuaFunction getInt = LuaManager.getInstance().getFuntion("getConfigInLuaInt");

					for (int i = 1; i <= no; i++)
					{
						// The eight wall values are read as ints. In the config, each end's Y
						// becomes world Z at height 0, and minH and maxH go to the constructor
						// separately.
						int id = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "tempWall", i, "id");						
						int type = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "tempWall", i, "type");
						int minH = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "tempWall", i, "minH");
						int maxH = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "tempWall", i, "maxH");
						int leftX = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "tempWall", i, "leftX");
						int leftY = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "tempWall", i, "leftY");
						int rightX = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "tempWall", i, "rightX");
						int rightY = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "tempWall", i, "rightY");

						TempWallData wall = new TempWallData(minH, maxH, new Vector3(leftX, 0, leftY), new Vector3(rightX, 0, rightY));
						// A wall without its own "effect" key gets "light_screen".
						if (LuaConfigUtil.hasConfig("scene", mapId, "tempWall", i, "effect"))
						{
							wall.effect = getStr.Invoke<string, int, string, int, string, string>("scene", mapId, "tempWall", i, "effect");
						}
						else
						{
							wall.effect = "light_screen";
						}
						wall.kind = AnKind.WALL;
						// The config id is stored as roleId, and every wall is tagged AnKind.WALL.
						wall.roleId = id;
						wall.type = type;
						_wallList.Add(wall);
					}
					getStr.Dispose();
					getInt.Dispose();
				}
			}

			return _wallList;
		}
	}

	public List<SafeAreaData> safeAreaList
	{
		get
		{
			// One list holds both shapes: circles from "safe_area" first, then rectangles from
			// "safe_matrix", each in config order. Both Lua function handles are fetched even when
			// both tables are empty, and they are released at the end.
			if (_safeAreaList == null)
			{
				_safeAreaList = new List<SafeAreaData>();
				int no = LuaConfigUtil.getConfigLen("scene", mapId, "safe_area");
				LuaFunction getStr = LuaManager.getInstance().getFuntion("getConfigInLua");
				LuaFunction getInt = LuaManager.getInstance().getFuntion("getConfigInLuaInt");
				if (no > 0)
				{
					for (int i = 1; i <= no; i++)
					{	
						SafeAreaData safeAreaData = new SafeAreaData();
						// Circular entries fill only center and radius. The corner vectors stay at
						// their default zero.
						safeAreaData.areaType = (int)SAFE_AREA_TYPE.CIRCULAR;
						safeAreaData.safeType = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "safe_area", i, "safe_type");
						safeAreaData.center = new Vector3();
						// Center components are read from positions 1 to 3 of the entry's "center"
						// array.
						safeAreaData.center.x= getInt.Invoke<string, int, string, int, string, int, int>("scene", mapId, "safe_area", i, "center", 1);
						safeAreaData.center.y = getInt.Invoke<string, int, string, int, string, int, int>("scene", mapId, "safe_area", i, "center", 2);
						safeAreaData.center.z = getInt.Invoke<string, int, string, int, string, int, int>("scene", mapId, "safe_area", i, "center", 3);
						safeAreaData.radius = getInt.Invoke<string, int, string, int, string, float>("scene", mapId, "safe_area", i, "r");
						safeAreaData.effectNum = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "safe_area", i, "effectNum");
						_safeAreaList.Add(safeAreaData);
					}
				}

				// The same no variable is reused for the rectangle count.
				no = LuaConfigUtil.getConfigLen("scene", mapId, "safe_matrix");
				if (no > 0)
				{
					for (int i = 1; i <= no; i++)
					{
						SafeAreaData safeAreaData = new SafeAreaData();
						safeAreaData.areaType = (int)SAFE_AREA_TYPE.RECTANGLE;
						safeAreaData.safeType = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "safe_matrix", i, "safe_type");
						safeAreaData.topLeftVec = new Vector3();
						// pos[k][c] holds corner k and component c. Corners 1 to 4 are stored as
						// topLeft, topRight, bottomRight and bottomLeft, which is the winding
						// isInSafeArea's edge tests expect.
						safeAreaData.topLeftVec.x = getInt.Invoke<string, int, string, int, string, int, int, int>("scene", mapId, "safe_matrix", i, "pos", 1, 1);
						safeAreaData.topLeftVec.y = getInt.Invoke<string, int, string, int, string, int, int, int>("scene", mapId, "safe_matrix", i, "pos", 1, 2);
						safeAreaData.topLeftVec.z = getInt.Invoke<string, int, string, int, string, int, int, int>("scene", mapId, "safe_matrix", i, "pos", 1, 3);
						safeAreaData.topRightVec = new Vector3();
						safeAreaData.topRightVec.x = getInt.Invoke<string, int, string, int, string, int, int, int>("scene", mapId, "safe_matrix", i, "pos", 2, 1);
						safeAreaData.topRightVec.y = getInt.Invoke<string, int, string, int, string, int, int, int>("scene", mapId, "safe_matrix", i, "pos", 2, 2);
						safeAreaData.topRightVec.z = getInt.Invoke<string, int, string, int, string, int, int, int>("scene", mapId, "safe_matrix", i, "pos", 2, 3);
						safeAreaData.bottomRightVec = new Vector3();
						safeAreaData.bottomRightVec.x = getInt.Invoke<string, int, string, int, string, int, int, int>("scene", mapId, "safe_matrix", i, "pos", 3, 1);
						safeAreaData.bottomRightVec.y = getInt.Invoke<string, int, string, int, string, int, int, int>("scene", mapId, "safe_matrix", i, "pos", 3, 2);
						safeAreaData.bottomRightVec.z = getInt.Invoke<string, int, string, int, string, int, int, int>("scene", mapId, "safe_matrix", i, "pos", 3, 3);
						safeAreaData.bottomLeftVec = new Vector3();
						safeAreaData.bottomLeftVec.x = getInt.Invoke<string, int, string, int, string, int, int, int>("scene", mapId, "safe_matrix", i, "pos", 4, 1);
						safeAreaData.bottomLeftVec.y = getInt.Invoke<string, int, string, int, string, int, int, int>("scene", mapId, "safe_matrix", i, "pos", 4, 2);
						safeAreaData.bottomLeftVec.z = getInt.Invoke<string, int, string, int, string, int, int, int>("scene", mapId, "safe_matrix", i, "pos", 4, 3);
						safeAreaData.effectNum = getInt.Invoke<string, int, string, int, string, int>("scene", mapId, "safe_matrix", i, "effectNum");
						_safeAreaList.Add(safeAreaData);
					}
				}
				getStr.Dispose();
				getInt.Dispose();
			}

			return _safeAreaList;
		}
	}
}

/// <summary>
/// One jump link read from "jump_point"; positions and radius are floats, from and jumpTo are area
/// ids from Scene3DControl.
/// </summary>
public class JumpPoint
{
	public int id;
	/// <summary>
	/// r_square always equals r * r as set by MapConfigData.jumpList.
	/// </summary>
	public float r;
	public float r_square;
	public int from;
	public int jumpTo;
	public float posX;
	public float posY;
	public float posZ;
	public float targetX;
	public float targetY;
	public float targetZ;

	/// <summary>
	/// Intermediate points in config order; an empty list when none are configured.
	/// </summary>
	public List<Vector3> midPoints;

	public bool hideStart;
	public bool hideMid;
	public bool hideEnd;
}

/// <summary>
/// One teleport link read from "teleport_point", shaped like JumpPoint plus a display name.
/// </summary>
public class TeleportPoint
{
    public int id;
    public float r;
    public int from;
    public int jumpTo;
    public float posX;
    public float posY;
    public float posZ;
    public float targetX;
    public float targetY;
    public float targetZ;
    public string name;
}

/// <summary>
/// A safe area of either shape. areaType chooses which fields apply: center and radius for circles,
/// the four corners for rectangles.
/// </summary>
public class SafeAreaData
{
	public Vector3 topLeftVec;
	public Vector3 topRightVec;
	public Vector3 bottomRightVec;
	public Vector3 bottomLeftVec;
	public Vector3 center;
	public float radius;
	public int effectNum;

	public int areaType;  //shape type
	public int safeType;  //1:controlled 2:uncontrolled

	/// <summary>
	/// Returns SAFE when pos is inside and safeType is 1, INSAFT when inside with any other
	/// safeType, and OUTSAFE otherwise. OUTSAFE also covers an areaType that is neither shape.
	/// </summary>
	public int isInSafeArea(Vector3 pos)
	{
		bool isInArea = false;
		if (isCircular)
		{
			// The circle test uses full 3D distance, so height difference counts. A point exactly
			// on the radius is inside.
			isInArea = Vector3.Distance(pos, center) <= radius;
		}
		else if (isRectangle)
		{
			// Each pair of opposite edges runs in opposite directions, so a point between them
			// gives cross products of the same sign, and a product of at least 0 means inside;
			// boundary points give 0 and count as inside. Example with corners (0,0), (10,0),
			// (10,10), (0,10) in x,z: point (5,5) gives 50 for all four, so it is inside. Point
			// (15,5) gives -50 for the right edge and 150 for the left edge, a negative product,
			// so it is outside.
			isInArea = getCross(topLeftVec, topRightVec, pos) * getCross(bottomRightVec, bottomLeftVec, pos) >= 0 &&
				getCross(topRightVec, bottomRightVec, pos) * getCross(bottomLeftVec, topLeftVec, pos) >= 0;
		}

		if (isInArea)
		{
			if (safeType == 1)
			{
				return (int)SAFETY_STATUS.SAFE;
			}
			else
			{
				return (int)SAFETY_STATUS.INSAFT;
			}
		}

		return (int)SAFETY_STATUS.OUTSAFE;
	}

	public bool isCircular
	{
		get
		{
			if (areaType == (int)SAFE_AREA_TYPE.CIRCULAR)
			{
				return true;
			}
			return false;
		}
	}

	public bool isRectangle
	{
		get
		{
			if (areaType == (int)SAFE_AREA_TYPE.RECTANGLE)
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// The rectangle's perimeter, the sum of its four edge lengths in 3D; 0 for circles.
	/// </summary>
	public float distance
	{
		get
		{
			float dis = 0.0f;
			if (isRectangle)
			{
				dis += Vector3.Distance(topLeftVec, topRightVec);
				dis += Vector3.Distance(topRightVec, bottomRightVec);
				dis += Vector3.Distance(bottomRightVec, bottomLeftVec);
				dis += Vector3.Distance(bottomLeftVec, topLeftVec);
			}
			return dis;
		}
	}

	/// <summary>
	/// A new list on every read, in corner order topLeft, topRight, bottomRight, bottomLeft; empty
	/// for circles.
	/// </summary>
	public List<Vector3> vertexList
	{
		get
		{
			List<Vector3> verList = new List<Vector3>();
			if (isRectangle)
			{
				verList.Add(topLeftVec);
				verList.Add(topRightVec);
				verList.Add(bottomRightVec);
				verList.Add(bottomLeftVec);
			}
			return verList;
		}
	}

	/// <summary>
	/// 2D cross product in the x-z plane of edge v1→v2 with v1→v; y is ignored. Its sign tells
	/// which side of the edge v lies on, and it is 0 on the line. Example: v1 (0,0), v2 (10,0), v
	/// (5,5) gives 10*5 - 5*0 = 50.
	/// </summary>
	private float getCross(Vector3 v1, Vector3 v2, Vector3 v)
	{
		float cross = (v2.x - v1.x) * (v.z - v1.z) - (v.x - v1.x) * (v2.z - v1.z);
		return cross;
	}
}
