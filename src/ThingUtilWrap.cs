/*
 * Exposes ThingUtil to Lua through tolua. Register maps each Lua name to a static callback. Each
 * callback checks the stack, takes the ThingUtil receiver at index 1, converts the remaining
 * arguments, calls ThingUtil and pushes any result. Lua reaches the shared object through the
 * static instance field, or builds one with New. Most callbacks fix their argument count with
 * CheckArgsCount, but removeThing, removeAll and getFairyPickUpRage read the stack size to choose
 * between overloads. Each callback catches exceptions and turns them into Lua errors through
 * toluaL_exception. The int it returns counts the pushed results.
 */
using System;
using LuaInterface;

public class ThingUtilWrap
{
	public static void Register(LuaState L)
	{
		// ThingUtil is registered with System.Object as its base, so its own Lua members are the
		// ones bound in this method.
		L.BeginClass(typeof(ThingUtil), typeof(System.Object));
		L.RegFunction("getThingIds", getThingIds);
		L.RegFunction("getAllThings", getAllThings);
		L.RegFunction("initSceneConfigObject", initSceneConfigObject);
		L.RegFunction("hidePlayer", hidePlayer);
		L.RegFunction("showPlayer", showPlayer);
		L.RegFunction("lockControl", lockControl);
		L.RegFunction("cancelLockControl", cancelLockControl);
		L.RegFunction("isHidingItem", isHidingItem);
		L.RegFunction("createExitData", createExitData);
		L.RegFunction("addSafeAreaEff", addSafeAreaEff);
		L.RegFunction("getBodilySize", getBodilySize);
		L.RegFunction("getBodilyCenter", getBodilyCenter);
		L.RegFunction("onMouseDown", onMouseDown);
		L.RegFunction("addExit", addExit);
		L.RegFunction("addWall", addWall);
		L.RegFunction("addWarnEffect", addWarnEffect);
		L.RegFunction("addMouseEffect", addMouseEffect);
		L.RegFunction("addJump", addJump);
		L.RegFunction("addTeleport", addTeleport);
		L.RegFunction("addSceneEffect", addSceneEffect);
		L.RegFunction("addNpc", addNpc);
		L.RegFunction("addAnimal", addAnimal);
		L.RegFunction("addUser", addUser);
		L.RegFunction("addPet", addPet);
		L.RegFunction("addCoMount", addCoMount);
		L.RegFunction("addDropThing", addDropThing);
		L.RegFunction("add", add);
		L.RegFunction("getThingByObjId", getThingByObjId);
		L.RegFunction("getThingById", getThingById);
		L.RegFunction("removeThing", removeThing);
		L.RegFunction("updateFaceTitle", updateFaceTitle);
		L.RegFunction("removeAll", removeAll);
		L.RegFunction("setScenceShowHide", setScenceShowHide);
		L.RegFunction("findTarget", findTarget);
		L.RegFunction("isTargetSuit", isTargetSuit);
		L.RegFunction("resetTargetDir", resetTargetDir);
		L.RegFunction("getFairyPickUpRage", getFairyPickUpRage);
		L.RegFunction("updateNameState", updateNameState);
		L.RegFunction("updateShieldState", updateShieldState);
		L.RegFunction("addCamEffect", addCamEffect);
		L.RegFunction("removeCamEffect", removeCamEffect);
		// New is the constructor. instance is bound with only a getter, so Lua can read the shared
		// ThingUtil but has no setter to replace it.
		L.RegFunction("New", _CreateThingUtil);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("instance", get_instance, null);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback lets native Lua code call these static methods in AOT builds.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateThingUtil(IntPtr L)
	{
		try
		{
			// New accepts no arguments. Passing any value makes the count nonzero and ends in
			// luaL_throw.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				ThingUtil obj = new ThingUtil();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ThingUtil.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getThingIds(IntPtr L)
	{
		try
		{
			// CheckArgsCount includes the receiver, so 1 means a call such as util:getThingIds()
			// with nothing else.
			ToLua.CheckArgsCount(L, 1);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			System.Collections.Generic.List<long> o = obj.getThingIds();
			// PushObject hands Lua the List<long> as a userdata object rather than a Lua table, so
			// Lua code works with the list through its C# members.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getAllThings(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			// The Dictionary<long, ThingPlayer> is pushed the same way, keyed by 64-bit ids.
			System.Collections.Generic.Dictionary<long, ThingPlayer> o = obj.getAllThings();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int initSceneConfigObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			obj.initSceneConfigObject();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int hidePlayer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			// Ids are 64-bit, so they are read with tolua_checkint64 rather than luaL_checknumber.
			// A double holds whole numbers exactly only up to 2^53, so 9007199254740993 would
			// round to 9007199254740992. showPlayer, isHidingItem, getThingById and removeThing
			// read ids the same way.
			long arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.hidePlayer(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int showPlayer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			long arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.showPlayer(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int lockControl(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			// lockControl and cancelLockControl take only the receiver and push nothing, so both
			// return 0.
			obj.lockControl();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int cancelLockControl(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			obj.cancelLockControl();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isHidingItem(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			long arg0 = LuaDLL.tolua_checkint64(L, 2);
			bool o = obj.isHidingItem(arg0);
			// The boolean result is pushed with lua_pushboolean and counted as one result.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int createExitData(IntPtr L)
	{
		try
		{
			// Nine slots are expected: the receiver and eight numbers. Each number is cast to int
			// in order and becomes one of createExitData's eight parameters. Fractional parts are
			// cut toward zero, so 3.7 becomes 3.
			ToLua.CheckArgsCount(L, 9);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
			int arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
			int arg4 = (int)LuaDLL.luaL_checknumber(L, 6);
			int arg5 = (int)LuaDLL.luaL_checknumber(L, 7);
			int arg6 = (int)LuaDLL.luaL_checknumber(L, 8);
			int arg7 = (int)LuaDLL.luaL_checknumber(L, 9);
			ExitData o = obj.createExitData(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
			// The new ExitData goes back to Lua as an object, which Lua can later hand to addExit.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addSafeAreaEff(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			// The int at index 2 is truncated like the others, and index 3 is read as a Vector3
			// with ToVector3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 3);
			ThingPlayer o = obj.addSafeAreaEff(arg0, arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getBodilySize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			// The string is passed to getBodilySize as is, and the Vector3 result is pushed as a
			// Lua Vector3 with ToLua.Push; getBodilyCenter below has the same shape.
			UnityEngine.Vector3 o = obj.getBodilySize(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getBodilyCenter(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			UnityEngine.Vector3 o = obj.getBodilyCenter(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int onMouseDown(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			// A Vector3 position goes in, and the ThingPlayer that onMouseDown returns is pushed
			// back with PushObject.
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			ThingPlayer o = obj.onMouseDown(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addExit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			// Each add* binding from here on checks index 2 against the data type its ThingUtil
			// method takes (ExitData here, then TempWallData, JumpData and so on). It pushes the
			// created player object back as its one result.
			ExitData arg0 = (ExitData)ToLua.CheckObject<ExitData>(L, 2);
			ExitPlayer o = obj.addExit(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addWall(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			TempWallData arg0 = (TempWallData)ToLua.CheckObject<TempWallData>(L, 2);
			WallPlayer o = obj.addWall(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addWarnEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			// addWarnEffect takes a Lua table rather than a C# data object, and the table is
			// handed over as a LuaTable reference.
			LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			WarnEffect o = obj.addWarnEffect(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addMouseEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			MouseClickData arg0 = (MouseClickData)ToLua.CheckObject<MouseClickData>(L, 2);
			MouseClickEffect o = obj.addMouseEffect(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addJump(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			JumpData arg0 = (JumpData)ToLua.CheckObject<JumpData>(L, 2);
			JumpPlayer o = obj.addJump(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addTeleport(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			TeleportData arg0 = (TeleportData)ToLua.CheckObject<TeleportData>(L, 2);
			TeleportPlayer o = obj.addTeleport(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addSceneEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			// addSceneEffect takes the general ThingData and returns a plain ThingPlayer, unlike
			// the typed add* bindings around it.
			ThingData arg0 = (ThingData)ToLua.CheckObject<ThingData>(L, 2);
			ThingPlayer o = obj.addSceneEffect(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addNpc(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			// addNpc and addAnimal both take AnData but return NpcPlayer and AnimalPlayer
			// respectively.
			AnData arg0 = (AnData)ToLua.CheckObject<AnData>(L, 2);
			NpcPlayer o = obj.addNpc(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addAnimal(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			AnData arg0 = (AnData)ToLua.CheckObject<AnData>(L, 2);
			AnimalPlayer o = obj.addAnimal(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addUser(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			UsData arg0 = (UsData)ToLua.CheckObject<UsData>(L, 2);
			UserPlayer o = obj.addUser(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addPet(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			// The argument is checked and cast as IFollower, an interface type, and the pet comes
			// back as an AnimalPlayer.
			IFollower arg0 = (IFollower)ToLua.CheckObject<IFollower>(L, 2);
			AnimalPlayer o = obj.addPet(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addCoMount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			CooperateMountData arg0 = (CooperateMountData)ToLua.CheckObject<CooperateMountData>(L, 2);
			// addCoMount takes CooperateMountData and returns a CooperateMount, and addDropThing
			// below pairs DropItemData with DropItemThing.
			CooperateMount o = obj.addCoMount(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addDropThing(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			DropItemData arg0 = (DropItemData)ToLua.CheckObject<DropItemData>(L, 2);
			DropItemThing o = obj.addDropThing(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int add(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			// add takes an already built ThingPlayer and pushes nothing back, so it returns 0.
			ThingPlayer arg0 = (ThingPlayer)ToLua.CheckObject<ThingPlayer>(L, 2);
			obj.add(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getThingByObjId(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			// getThingByObjId takes a config id as an int, unlike getThingById below, which takes
			// a 64-bit id.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			ThingPlayer o = obj.getThingByObjId(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getThingById(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			long arg0 = LuaDLL.tolua_checkint64(L, 2);
			ThingPlayer o = obj.getThingById(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeThing(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The ThingPlayer test runs first. A number at index 2 fails it and goes to the long
			// branch, which removes by id. Any count other than 2, or an index-2 value of neither
			// kind, reaches luaL_throw.
			if (count == 2 && TypeChecker.CheckTypes<ThingPlayer>(L, 2))
			{
				// The receiver is checked only after a branch is chosen, so a wrong receiver fails
				// inside that branch.
				ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
				ThingPlayer arg0 = (ThingPlayer)ToLua.CheckObject<ThingPlayer>(L, 2);
				obj.removeThing(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<long>(L, 2))
			{
				ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
				long arg0 = LuaDLL.tolua_checkint64(L, 2);
				obj.removeThing(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: ThingUtil.removeThing");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateFaceTitle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			// updateFaceTitle, updateNameState and updateShieldState take only the receiver and
			// return nothing to Lua.
			obj.updateFaceTitle();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeAll(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// With only the receiver, the parameterless removeAll runs. With one extra number,
			// removeAll(int) runs with that number truncated to int.
			if (count == 1)
			{
				ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
				obj.removeAll();
				return 0;
			}
			else if (count == 2)
			{
				ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				obj.removeAll(arg0);
				return 0;
			}
			else
			{
				// Three or more values, or none at all, end here with a Lua error naming
				// removeAll.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: ThingUtil.removeAll");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setScenceShowHide(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			// The flag for setScenceShowHide must be a boolean; a number such as 1 fails
			// luaL_checkboolean.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.setScenceShowHide(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int findTarget(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			long o = obj.findTarget(arg0);
			// The 64-bit id from findTarget is pushed with tolua_pushint64, so it reaches Lua
			// without rounding through a double.
			LuaDLL.tolua_pushint64(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isTargetSuit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			// isTargetSuit takes a 64-bit id at 2 and a boolean at 3, both checked before the
			// call.
			long arg0 = LuaDLL.tolua_checkint64(L, 2);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
			bool o = obj.isTargetSuit(arg0, arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int resetTargetDir(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			// resetTargetDir takes a string at 2 and an int at 3, truncated from the Lua number.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.resetTargetDir(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getFairyPickUpRage(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The overload is chosen by stack size alone: one value calls getFairyPickUpRage(),
			// two call getFairyPickUpRage(int). Both push the int result with lua_pushinteger.
			if (count == 1)
			{
				ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
				int o = obj.getFairyPickUpRage();
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 2)
			{
				ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				int o = obj.getFairyPickUpRage(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: ThingUtil.getFairyPickUpRage");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateNameState(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			obj.updateNameState();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int updateShieldState(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			obj.updateShieldState();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int addCamEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			CamEffectItem arg0 = (CamEffectItem)ToLua.CheckObject<CamEffectItem>(L, 2);
			// The CamEffectItem is handed to addCamEffect, whereas removeCamEffect below takes an
			// int.
			obj.addCamEffect(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeCamEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ThingUtil obj = (ThingUtil)ToLua.CheckObject<ThingUtil>(L, 1);
			// The int is truncated toward zero from the Lua number before removeCamEffect is
			// called.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.removeCamEffect(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_instance(IntPtr L)
	{
		try
		{
			// get_instance ignores the stack: it neither checks a receiver nor reads arguments,
			// and pushes the static ThingUtil.instance rather than building a new object.
			ToLua.PushObject(L, ThingUtil.instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
