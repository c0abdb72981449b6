/*
 * Exposes AnimalPlayer to Lua through the ToLua binding: Register builds the Lua class table,
 * declares ThingPlayer as its base, and maps each Lua name to a static callback in this class.
 * Each callback gets the raw Lua state. It reads the receiver from stack slot 1 and any arguments
 * from the later slots, converts them to C# types, and forwards them to the matching AnimalPlayer
 * member. It then returns how many values it pushed back. Overloaded members are chosen only by
 * the number of values on the stack. Exceptions from the argument checks or from AnimalPlayer are
 * caught and turned into Lua errors, so they do not cross into native code.
 */
using System;
using LuaInterface;

public class AnimalPlayerWrap
{
	/// <summary>
	/// Run this once against a LuaState before any Lua code touches AnimalPlayer. Every
	/// RegFunction, RegConstant and RegVar call lands in the class that BeginClass opens, so all of
	/// them must stay between BeginClass and EndClass.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Naming ThingPlayer as the base type links the two class tables, so only AnimalPlayer's
		// own members need to be listed here.
		L.BeginClass(typeof(AnimalPlayer), typeof(ThingPlayer));
		L.RegFunction("initBody", initBody);
		L.RegFunction("getRushTargetPoint", getRushTargetPoint);
		L.RegFunction("loadBodyComplete", loadBodyComplete);
		L.RegFunction("walking", walking);
		L.RegFunction("frameScript", frameScript);
		L.RegFunction("addHangerEffect", addHangerEffect);
		L.RegFunction("hasHangerEffect", hasHangerEffect);
		L.RegFunction("stopMove", stopMove);
		L.RegFunction("dispose", dispose);
		L.RegFunction("attack", attack);
		L.RegFunction("jumpFromData", jumpFromData);
		L.RegFunction("OnAttack", OnAttack);
		L.RegFunction("Rush", Rush);
		L.RegFunction("forceUpdate", forceUpdate);
		L.RegFunction("cancelJumpAndRushActions", cancelJumpAndRushActions);
		L.RegFunction("stopRush", stopRush);
		L.RegFunction("blowFly", blowFly);
		L.RegFunction("jumpTo", jumpTo);
		L.RegFunction("setJumpOffset", setJumpOffset);
		L.RegFunction("OnCompleteJumping", OnCompleteJumping);
		L.RegFunction("teleportTo", teleportTo);
		L.RegFunction("OnCompleteTeleport", OnCompleteTeleport);
		L.RegFunction("setShadowState", setShadowState);
		L.RegFunction("showHideEffect", showHideEffect);
		L.RegFunction("fightUpdate", fightUpdate);
		L.RegFunction("playPlayerBuffList", playPlayerBuffList);
		L.RegFunction("playOneBuff", playOneBuff);
		L.RegFunction("removeOneBuff", removeOneBuff);
		L.RegFunction("checkBlowFly", checkBlowFly);
		L.RegFunction("startKongju", startKongju);
		L.RegFunction("stopKongju", stopKongju);
		L.RegFunction("startBianXing", startBianXing);
		L.RegFunction("stopBianXing", stopBianXing);
		L.RegFunction("playFirework", playFirework);
		L.RegFunction("cancelFirework", cancelFirework);
		L.RegFunction("doFirework", doFirework);
		// Lua constructs instances with AnimalPlayer.New(...). The constructor callback picks an
		// overload from the argument count.
		L.RegFunction("New", _CreateAnimalPlayer);
		// tostring() on an instance goes through ToLua's shared helper, not through a callback in
		// this class.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// The literal 1000.0 is stored on the class table at registration, so Lua reads this fixed
		// number as RUSH_SPEED.
		L.RegConstant("RUSH_SPEED", 1000.0);
		// Each RegVar pairs a getter with a setter. ac, walkingPath and selected can be read and
		// assigned from Lua.
		L.RegVar("ac", get_ac, set_ac);
		L.RegVar("walkingPath", get_walkingPath, set_walkingPath);
		// anData and canBeSelected register a null setter, so they are read-only from Lua.
		L.RegVar("anData", get_anData, null);
		L.RegVar("selected", get_selected, set_selected);
		L.RegVar("canBeSelected", get_canBeSelected, null);
		L.EndClass();
	}

	/// <summary>
	/// This is the constructor behind Lua's New. With no arguments it builds an AnimalPlayer around
	/// a null GameObject. With one argument, slot 1 must hold a GameObject. Any other count raises
	/// a Lua error. The MonoPInvokeCallback attribute, used on every callback here, lets native Lua
	/// code call the method on ahead-of-time compiled platforms.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateAnimalPlayer(IntPtr L)
	{
		try
		{
			// New has no receiver, so the stack count equals the real argument count:
			// AnimalPlayer.New() gives 0 and AnimalPlayer.New(go) gives 1.
			int num = LuaDLL.lua_gettop(L);
			if (num == 0)
			{
				// With no arguments, the constructor is handed null as its GameObject.
				AnimalPlayer obj = new AnimalPlayer(null);
				ToLua.PushObject(L, obj);
				return 1;
			}
			if (num == 1)
			{
				UnityEngine.GameObject arg = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				AnimalPlayer obj2 = new AnimalPlayer(arg);
				ToLua.PushObject(L, obj2);
				return 1;
			}
			// Two or more arguments end up here, and luaL_throw raises this message as a Lua
			// error.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: AnimalPlayer.New");
		}
		catch (Exception e)
		{
			// Catching here keeps C# exceptions from crossing the native Lua boundary.
			// toluaL_exception turns them into a Lua error, and every callback below ends the same
			// way.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int initBody(IntPtr L)
	{
		try
		{
			// CheckArgsCount includes the receiver in its count. A value of 1 therefore means self
			// only, as in p:initBody(). Any other count is rejected before the call.
			ToLua.CheckArgsCount(L, 1);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			animalPlayer.initBody();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getRushTargetPoint(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			UnityEngine.Vector3 rushTargetPoint = animalPlayer.getRushTargetPoint();
			// The Vector3 result goes back to Lua as a single value, so the callback returns 1.
			ToLua.Push(L, rushTargetPoint);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int loadBodyComplete(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			LoadRequest request = (LoadRequest)ToLua.CheckObject<LoadRequest>(L, 2);
			// The third argument is read as a plain object through ToVarObject. Any Lua value is
			// accepted here and handed to loadBodyComplete without a type check.
			object varObject = ToLua.ToVarObject(L, 3);
			animalPlayer.loadBodyComplete(request, varObject);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int walking(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			// CheckObject verifies that slot 2 holds this exact list type before the cast. A value
			// of another type raises a Lua error instead of reaching walking.
			System.Collections.Generic.List<UnityEngine.Vector3> paths = (System.Collections.Generic.List<UnityEngine.Vector3>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.Vector3>));
			animalPlayer.walking(paths);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int frameScript(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			// The Lua number arrives as a double and is narrowed to float, so frameScript receives
			// a single-precision delay.
			float delay = (float)LuaDLL.luaL_checknumber(L, 2);
			animalPlayer.frameScript(delay);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int addHangerEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			// Casting the checked number to int truncates toward zero, so 2.9 arrives as 2. The
			// same applies to every int argument read this way below.
			int hangerSid = (int)LuaDLL.luaL_checknumber(L, 2);
			string hangerEffectName = ToLua.CheckString(L, 3);
			animalPlayer.addHangerEffect(hangerSid, hangerEffectName);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int hasHangerEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			int hangerSid = (int)LuaDLL.luaL_checknumber(L, 2);
			bool b = animalPlayer.hasHangerEffect(hangerSid);
			// The bool result is pushed as a Lua boolean, which makes one return value.
			LuaDLL.lua_pushboolean(L, b);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int stopMove(IntPtr L)
	{
		try
		{
			// stopMove has three overloads, chosen by stack size including self. A count of 2
			// means stopMove(restPosition), 3 adds clearStateOnCompleted, and 4 adds dealSelf. For
			// example, p:stopMove(true, false) puts 3 values on the stack and reaches the two-flag
			// overload.
			int num = LuaDLL.lua_gettop(L);
			if (num == 2)
			{
				AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
				bool restPosition = LuaDLL.luaL_checkboolean(L, 2);
				animalPlayer.stopMove(restPosition);
				return 0;
			}
			if (num == 3)
			{
				AnimalPlayer animalPlayer2 = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
				bool restPosition2 = LuaDLL.luaL_checkboolean(L, 2);
				bool clearStateOnCompleted = LuaDLL.luaL_checkboolean(L, 3);
				animalPlayer2.stopMove(restPosition2, clearStateOnCompleted);
				return 0;
			}
			if (num == 4)
			{
				AnimalPlayer animalPlayer3 = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
				bool restPosition3 = LuaDLL.luaL_checkboolean(L, 2);
				bool clearStateOnCompleted2 = LuaDLL.luaL_checkboolean(L, 3);
				bool dealSelf = LuaDLL.luaL_checkboolean(L, 4);
				animalPlayer3.stopMove(restPosition3, clearStateOnCompleted2, dealSelf);
				return 0;
			}
			// Any other count ends here with a Lua error. That includes a bare p:stopMove() with
			// only the receiver, and calls with extra trailing arguments.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: AnimalPlayer.stopMove");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int dispose(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			animalPlayer.dispose();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int attack(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			// attack requires an AttackVO object at slot 2, and CheckObject rejects anything else
			// before the call.
			AttackVO attackVO = (AttackVO)ToLua.CheckObject<AttackVO>(L, 2);
			animalPlayer.attack(attackVO);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int jumpFromData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			JumpVO jump = (JumpVO)ToLua.CheckObject<JumpVO>(L, 2);
			animalPlayer.jumpFromData(jump);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnAttack(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			animalPlayer.OnAttack();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Rush(IntPtr L)
	{
		try
		{
			// The five slots are, in order: the receiver, the target point, the skill id, then the
			// sideStep and isShanxian flags. Swapping the two booleans in a Lua call passes every
			// check but flips their meaning.
			ToLua.CheckArgsCount(L, 5);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			UnityEngine.Vector3 point = ToLua.ToVector3(L, 2);
			int skillId = (int)LuaDLL.luaL_checknumber(L, 3);
			bool sideStep = LuaDLL.luaL_checkboolean(L, 4);
			bool isShanxian = LuaDLL.luaL_checkboolean(L, 5);
			animalPlayer.Rush(point, skillId, sideStep, isShanxian);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int forceUpdate(IntPtr L)
	{
		try
		{
			// The eight slots have a fixed order: receiver, hp, isFly, showHpChange, hpChangeType,
			// hasLizi, hpMax, stiffTime. hp, showHpChange, hpChangeType and hpMax are all numbers,
			// so swapping two of them in a Lua call passes the type checks and silently misassigns
			// the values.
			ToLua.CheckArgsCount(L, 8);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			int hp = (int)LuaDLL.luaL_checknumber(L, 2);
			bool isFly = LuaDLL.luaL_checkboolean(L, 3);
			int showHpChange = (int)LuaDLL.luaL_checknumber(L, 4);
			int hpChangeType = (int)LuaDLL.luaL_checknumber(L, 5);
			bool hasLizi = LuaDLL.luaL_checkboolean(L, 6);
			int hpMax = (int)LuaDLL.luaL_checknumber(L, 7);
			float stiffTime = (float)LuaDLL.luaL_checknumber(L, 8);
			animalPlayer.forceUpdate(hp, isFly, showHpChange, hpChangeType, hasLizi, hpMax, stiffTime);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int cancelJumpAndRushActions(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			animalPlayer.cancelJumpAndRushActions();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int stopRush(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			// The three floats are read in the order distance, start, speed, and stopRush receives
			// them in that order.
			float distance = (float)LuaDLL.luaL_checknumber(L, 2);
			float start = (float)LuaDLL.luaL_checknumber(L, 3);
			float speed = (float)LuaDLL.luaL_checknumber(L, 4);
			animalPlayer.stopRush(distance, start, speed);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int blowFly(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			float high = (float)LuaDLL.luaL_checknumber(L, 2);
			// time is truncated to int, while high and speed keep their fractions as floats. For
			// example, blowFly(2.5, 1.8, 3.2) forwards 2.5, 1 and 3.2.
			int time = (int)LuaDLL.luaL_checknumber(L, 3);
			float speed = (float)LuaDLL.luaL_checknumber(L, 4);
			animalPlayer.blowFly(high, time, speed);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int jumpTo(IntPtr L)
	{
		try
		{
			// jumpTo is overloaded by count: 9 slots jump to a Vector3 point and 10 slots jump
			// toward a Transform. The two forms order their numbers differently. The point form
			// takes height, speed, dTime. The Transform form takes dTime, height, speed, dis. A
			// Lua caller must match the form it means.
			int num = LuaDLL.lua_gettop(L);
			if (num == 9)
			{
				AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
				UnityEngine.Vector3 targetPoint = ToLua.ToVector3(L, 2);
				float height = (float)LuaDLL.luaL_checknumber(L, 3);
				float speed = (float)LuaDLL.luaL_checknumber(L, 4);
				int dTime = (int)LuaDLL.luaL_checknumber(L, 5);
				bool ignoreSelf = LuaDLL.luaL_checkboolean(L, 6);
				bool update = LuaDLL.luaL_checkboolean(L, 7);
				bool clearStateOnCompleted = LuaDLL.luaL_checkboolean(L, 8);
				int groundLayer = (int)LuaDLL.luaL_checknumber(L, 9);
				animalPlayer.jumpTo(targetPoint, height, speed, dTime, ignoreSelf, update, clearStateOnCompleted, groundLayer);
				return 0;
			}
			// With 10 slots, slot 2 must be a Transform. A Vector3 there fails in CheckObject and
			// raises an error; the call does not fall back to the point overload.
			if (num == 10)
			{
				AnimalPlayer animalPlayer2 = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
				UnityEngine.Transform target = (UnityEngine.Transform)ToLua.CheckObject<UnityEngine.Transform>(L, 2);
				int dTime2 = (int)LuaDLL.luaL_checknumber(L, 3);
				float height2 = (float)LuaDLL.luaL_checknumber(L, 4);
				float speed2 = (float)LuaDLL.luaL_checknumber(L, 5);
				int dis = (int)LuaDLL.luaL_checknumber(L, 6);
				bool ignoreSelf2 = LuaDLL.luaL_checkboolean(L, 7);
				bool update2 = LuaDLL.luaL_checkboolean(L, 8);
				bool clearStateOnCompleted2 = LuaDLL.luaL_checkboolean(L, 9);
				int groundLayer2 = (int)LuaDLL.luaL_checknumber(L, 10);
				animalPlayer2.jumpTo(target, dTime2, height2, speed2, dis, ignoreSelf2, update2, clearStateOnCompleted2, groundLayer2);
				return 0;
			}
			// Any count other than 9 or 10 raises a Lua error.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: AnimalPlayer.jumpTo");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setJumpOffset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			// The int index from slot 2 is forwarded together with the Vector3 and Quaternion read
			// from slots 3 and 4.
			int i = (int)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Vector3 vector = ToLua.ToVector3(L, 3);
			UnityEngine.Quaternion quaternion = ToLua.ToQuaternion(L, 4);
			animalPlayer.setJumpOffset(i, vector, quaternion);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnCompleteJumping(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			animalPlayer.OnCompleteJumping();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int teleportTo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			// The start point is read from slot 2, and the ArriveActionVo at slot 3 is
			// type-checked before both are passed on.
			UnityEngine.Vector3 startPoint = ToLua.ToVector3(L, 2);
			ArriveActionVo arrive = (ArriveActionVo)ToLua.CheckObject<ArriveActionVo>(L, 3);
			animalPlayer.teleportTo(startPoint, arrive);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnCompleteTeleport(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			animalPlayer.OnCompleteTeleport();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int setShadowState(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			bool state = LuaDLL.luaL_checkboolean(L, 2);
			animalPlayer.setShadowState(state);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int showHideEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			int effectId = (int)LuaDLL.luaL_checknumber(L, 2);
			bool isShow = LuaDLL.luaL_checkboolean(L, 3);
			animalPlayer.showHideEffect(effectId, isShow);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int fightUpdate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			// fightUpdate requires a Proto.ProtoFightInfo object at slot 2, and CheckObject
			// enforces that type.
			Proto.ProtoFightInfo fightInfo = (Proto.ProtoFightInfo)ToLua.CheckObject<Proto.ProtoFightInfo>(L, 2);
			animalPlayer.fightUpdate(fightInfo);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int playPlayerBuffList(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			// As with walking, slot 2 must hold a List of BuffVo; other values raise a Lua error
			// before playPlayerBuffList runs.
			System.Collections.Generic.List<BuffVo> buffList = (System.Collections.Generic.List<BuffVo>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<BuffVo>));
			animalPlayer.playPlayerBuffList(buffList);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int playOneBuff(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			BuffVo buff = (BuffVo)ToLua.CheckObject<BuffVo>(L, 2);
			animalPlayer.playOneBuff(buff);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int removeOneBuff(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			// The single number argument is truncated to int and forwarded as the skill id whose
			// buff is removed.
			int skillId = (int)LuaDLL.luaL_checknumber(L, 2);
			animalPlayer.removeOneBuff(skillId);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int checkBlowFly(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			animalPlayer.checkBlowFly();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int startKongju(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			// startKongju and startBianXing each take a BuffVo at slot 2. Their stop counterparts
			// take only the receiver.
			BuffVo buffVo = (BuffVo)ToLua.CheckObject<BuffVo>(L, 2);
			animalPlayer.startKongju(buffVo);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int stopKongju(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			animalPlayer.stopKongju();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int startBianXing(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			BuffVo buffVo = (BuffVo)ToLua.CheckObject<BuffVo>(L, 2);
			animalPlayer.startBianXing(buffVo);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int stopBianXing(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			animalPlayer.stopBianXing();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int playFirework(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			animalPlayer.playFirework();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int cancelFirework(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			animalPlayer.cancelFirework();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int doFirework(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			AnimalPlayer animalPlayer = (AnimalPlayer)ToLua.CheckObject<AnimalPlayer>(L, 1);
			// doFirework takes a float time at slot 2, while playFirework and cancelFirework take
			// only the receiver.
			float time = (float)LuaDLL.luaL_checknumber(L, 2);
			animalPlayer.doFirework(time);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ac(IntPtr L)
	{
		// obj is declared outside the try block so the catch still has the receiver, or null if
		// reading slot 1 failed. It passes that to toluaL_exception along with the nil-index
		// message. Every property accessor below has this shape, and only the property name in the
		// message changes.
		object obj = null;
		try
		{
			// ToObject reads slot 1 without a type check. The cast on the next line rejects a
			// wrong type by throwing into the catch.
			obj = ToLua.ToObject(L, 1);
			ActionControl ac = ((AnimalPlayer)obj).ac;
			ToLua.PushObject(L, ac);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ac on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_walkingPath(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			System.Collections.Generic.List<UnityEngine.Vector3> walkingPath = ((AnimalPlayer)obj).walkingPath;
			ToLua.PushSealed(L, walkingPath);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index walkingPath on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_anData(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AnData anData = ((AnimalPlayer)obj).anData;
			ToLua.PushObject(L, anData);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index anData on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_selected(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			bool selected = ((AnimalPlayer)obj).selected;
			// selected is a plain bool, so it is pushed as a Lua boolean rather than as an object.
			LuaDLL.lua_pushboolean(L, selected);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index selected on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_canBeSelected(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			bool canBeSelected = ((AnimalPlayer)obj).canBeSelected;
			LuaDLL.lua_pushboolean(L, canBeSelected);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index canBeSelected on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ac(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// Setters take the receiver at slot 1 and the new value at slot 2, which is the stack
			// layout Lua produces for an assignment such as p.ac = value.
			AnimalPlayer animalPlayer = (AnimalPlayer)obj;
			// The new value must be an ActionControl. If the check fails it throws before the
			// assignment, so the field keeps its previous value.
			ActionControl ac = (ActionControl)ToLua.CheckObject<ActionControl>(L, 2);
			animalPlayer.ac = ac;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ac on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_walkingPath(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AnimalPlayer animalPlayer = (AnimalPlayer)obj;
			// The list at slot 2 must pass the same type check used by walking, and it then
			// replaces walkingPath on the instance.
			System.Collections.Generic.List<UnityEngine.Vector3> walkingPath = (System.Collections.Generic.List<UnityEngine.Vector3>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.Vector3>));
			animalPlayer.walkingPath = walkingPath;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index walkingPath on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_selected(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AnimalPlayer animalPlayer = (AnimalPlayer)obj;
			// luaL_checkboolean requires slot 2 to be a boolean, which becomes the new value of
			// selected. This is the last setter; anData and canBeSelected have none.
			bool selected = LuaDLL.luaL_checkboolean(L, 2);
			animalPlayer.selected = selected;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index selected on a nil value");
		}
	}
}
