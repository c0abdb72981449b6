/// <summary>
/// Exposes the C# `AnData` type to Lua scripts through the ToLua binding layer. `Register` declares
/// the class, with `ThingData` as its base, and maps Lua names to the static callbacks below: eight
/// functions, including a constructor and `__tostring`, and thirty-seven fields. Of those fields,
/// twenty-seven can be read and written, and ten have only a getter. Every callback uses the same
/// pattern. It reads its arguments from the Lua stack by position, with position 1 as the `AnData`
/// instance and position 2 as any argument or new value. It then calls or touches the matching C#
/// member, pushes any result and returns how many values it pushed. A C# exception in a callback is
/// turned into a Lua error instead of crossing back into native code.
/// </summary>
public class AnDataWrap
{
	/// <summary>
	/// Called once per Lua state while bindings are being set up. Every `RegFunction` and `RegVar`
	/// call must sit between `BeginClass` and `EndClass`, because that pair decides which class
	/// table the names are attached to.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Passing `ThingData` as the base type links `AnData` to it, so a Lua lookup of a name not
		// registered here can fall through to whatever the `ThingData` binding registers. The
		// final null means no extra metatable callback is supplied.
		L.BeginClass(typeof(AnData), typeof(ThingData), null);
		// The first six entries are instance methods that Lua calls with colon syntax, so the
		// instance arrives at stack position 1 and any argument at position 2. Each wrapper below
		// checks that exact argument count.
		L.RegFunction("findBuffVo", new LuaInterface.LuaCSFunction(AnDataWrap.findBuffVo));
		L.RegFunction("removeBuffData", new LuaInterface.LuaCSFunction(AnDataWrap.removeBuffData));
		L.RegFunction("getBuffHunLuan", new LuaInterface.LuaCSFunction(AnDataWrap.getBuffHunLuan));
		L.RegFunction("getBuffKongJu", new LuaInterface.LuaCSFunction(AnDataWrap.getBuffKongJu));
		L.RegFunction("getBuffBianXing", new LuaInterface.LuaCSFunction(AnDataWrap.getBuffBianXing));
		// Unlike the other three buff getters, this one takes an integer argument and returns a
		// Lua boolean rather than an object.
		L.RegFunction("getBuffCanDo", new LuaInterface.LuaCSFunction(AnDataWrap.getBuffCanDo));
		// `New` is the Lua-side constructor, so scripts create an instance with `AnData.New()`.
		// The wrapper accepts only a call with no arguments.
		L.RegFunction("New", new LuaInterface.LuaCSFunction(AnDataWrap._CreateAnData));
		// `__tostring` reuses ToLua's generic converter, so Lua's `tostring(x)` on an `AnData`
		// produces whatever string ToLua's generic converter gives for the instance.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each `RegVar` pairs a getter with a setter callback, so these names read and write the
		// instance's member directly from Lua, for example `a.attack = 10`.
		L.RegVar("attacking", new LuaInterface.LuaCSFunction(AnDataWrap.get_attacking), new LuaInterface.LuaCSFunction(AnDataWrap.set_attacking));
		L.RegVar("buffDataList", new LuaInterface.LuaCSFunction(AnDataWrap.get_buffDataList), new LuaInterface.LuaCSFunction(AnDataWrap.set_buffDataList));
		L.RegVar("isSetDead", new LuaInterface.LuaCSFunction(AnDataWrap.get_isSetDead), new LuaInterface.LuaCSFunction(AnDataWrap.set_isSetDead));
		L.RegVar("bianXingState", new LuaInterface.LuaCSFunction(AnDataWrap.get_bianXingState), new LuaInterface.LuaCSFunction(AnDataWrap.set_bianXingState));
		L.RegVar("kongjuState", new LuaInterface.LuaCSFunction(AnDataWrap.get_kongjuState), new LuaInterface.LuaCSFunction(AnDataWrap.set_kongjuState));
		// `hp`, `maxHp`, `mp`, `maxMp` and `fighting` are handled as 64-bit integers on both get
		// and set. The int fields instead pass through a Lua number.
		L.RegVar("hp", new LuaInterface.LuaCSFunction(AnDataWrap.get_hp), new LuaInterface.LuaCSFunction(AnDataWrap.set_hp));
		L.RegVar("maxHp", new LuaInterface.LuaCSFunction(AnDataWrap.get_maxHp), new LuaInterface.LuaCSFunction(AnDataWrap.set_maxHp));
		L.RegVar("mp", new LuaInterface.LuaCSFunction(AnDataWrap.get_mp), new LuaInterface.LuaCSFunction(AnDataWrap.set_mp));
		L.RegVar("maxMp", new LuaInterface.LuaCSFunction(AnDataWrap.get_maxMp), new LuaInterface.LuaCSFunction(AnDataWrap.set_maxMp));
		L.RegVar("attack", new LuaInterface.LuaCSFunction(AnDataWrap.get_attack), new LuaInterface.LuaCSFunction(AnDataWrap.set_attack));
		L.RegVar("defence", new LuaInterface.LuaCSFunction(AnDataWrap.get_defence), new LuaInterface.LuaCSFunction(AnDataWrap.set_defence));
		L.RegVar("hit", new LuaInterface.LuaCSFunction(AnDataWrap.get_hit), new LuaInterface.LuaCSFunction(AnDataWrap.set_hit));
		L.RegVar("dodge", new LuaInterface.LuaCSFunction(AnDataWrap.get_dodge), new LuaInterface.LuaCSFunction(AnDataWrap.set_dodge));
		L.RegVar("crit", new LuaInterface.LuaCSFunction(AnDataWrap.get_crit), new LuaInterface.LuaCSFunction(AnDataWrap.set_crit));
		L.RegVar("toughness", new LuaInterface.LuaCSFunction(AnDataWrap.get_toughness), new LuaInterface.LuaCSFunction(AnDataWrap.set_toughness));
		L.RegVar("critAdd", new LuaInterface.LuaCSFunction(AnDataWrap.get_critAdd), new LuaInterface.LuaCSFunction(AnDataWrap.set_critAdd));
		L.RegVar("damageBonus", new LuaInterface.LuaCSFunction(AnDataWrap.get_damageBonus), new LuaInterface.LuaCSFunction(AnDataWrap.set_damageBonus));
		L.RegVar("damageReduction", new LuaInterface.LuaCSFunction(AnDataWrap.get_damageReduction), new LuaInterface.LuaCSFunction(AnDataWrap.set_damageReduction));
		L.RegVar("pkValue", new LuaInterface.LuaCSFunction(AnDataWrap.get_pkValue), new LuaInterface.LuaCSFunction(AnDataWrap.set_pkValue));
		L.RegVar("charm", new LuaInterface.LuaCSFunction(AnDataWrap.get_charm), new LuaInterface.LuaCSFunction(AnDataWrap.set_charm));
		L.RegVar("fighting", new LuaInterface.LuaCSFunction(AnDataWrap.get_fighting), new LuaInterface.LuaCSFunction(AnDataWrap.set_fighting));
		L.RegVar("IsUI", new LuaInterface.LuaCSFunction(AnDataWrap.get_IsUI), new LuaInterface.LuaCSFunction(AnDataWrap.set_IsUI));
		L.RegVar("killValue", new LuaInterface.LuaCSFunction(AnDataWrap.get_killValue), new LuaInterface.LuaCSFunction(AnDataWrap.set_killValue));
		L.RegVar("lvl", new LuaInterface.LuaCSFunction(AnDataWrap.get_lvl), new LuaInterface.LuaCSFunction(AnDataWrap.set_lvl));
		// These ten names are registered with a null setter, so Lua can read them but has no
		// callback for assigning them.
		L.RegVar("sky_hit", new LuaInterface.LuaCSFunction(AnDataWrap.get_sky_hit), null);
		L.RegVar("life_num", new LuaInterface.LuaCSFunction(AnDataWrap.get_life_num), null);
		L.RegVar("repelled", new LuaInterface.LuaCSFunction(AnDataWrap.get_repelled), null);
		L.RegVar("hurt", new LuaInterface.LuaCSFunction(AnDataWrap.get_hurt), null);
		L.RegVar("faceTarget", new LuaInterface.LuaCSFunction(AnDataWrap.get_faceTarget), null);
		L.RegVar("isFightAct", new LuaInterface.LuaCSFunction(AnDataWrap.get_isFightAct), null);
		L.RegVar("nameColor", new LuaInterface.LuaCSFunction(AnDataWrap.get_nameColor), null);
		L.RegVar("isDead", new LuaInterface.LuaCSFunction(AnDataWrap.get_isDead), null);
		L.RegVar("actSpeed", new LuaInterface.LuaCSFunction(AnDataWrap.get_actSpeed), null);
		L.RegVar("canBeAttacked", new LuaInterface.LuaCSFunction(AnDataWrap.get_canBeAttacked), null);
		// After the read-only block, `reliveSec`, `otherName` and `otherLvl` again have both a
		// getter and a setter.
		L.RegVar("reliveSec", new LuaInterface.LuaCSFunction(AnDataWrap.get_reliveSec), new LuaInterface.LuaCSFunction(AnDataWrap.set_reliveSec));
		L.RegVar("otherName", new LuaInterface.LuaCSFunction(AnDataWrap.get_otherName), new LuaInterface.LuaCSFunction(AnDataWrap.set_otherName));
		L.RegVar("otherLvl", new LuaInterface.LuaCSFunction(AnDataWrap.get_otherLvl), new LuaInterface.LuaCSFunction(AnDataWrap.set_otherLvl));
		// Closes the class table opened by `BeginClass`. Any registration placed after this line
		// would not attach to `AnData`.
		L.EndClass();
	}

	/// <summary>
	/// Constructor callback behind `AnData.New`. It pushes one new instance when called with no
	/// arguments and raises a Lua error for any other argument count.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateAnData(System.IntPtr L)
	{
		int result;
		try
		{
			// `lua_gettop` is the number of values on the stack, which is the number of arguments
			// the Lua call passed.
			int num = LuaInterface.LuaDLL.lua_gettop(L);
			
			// Only the zero-argument form is supported, because the wrapper calls only the
			// parameterless `AnData` constructor. `AnData.New(5)` makes `num` equal 1 and takes
			// the error branch.
			if (num == 0)
			{
				AnData obj = new AnData();
				LuaInterface.ToLua.PushObject(L, obj);
				result = 1;
			}
			else
			{
				// `luaL_throw` raises the Lua error with this message, and its return value is
				// what the callback hands back.
				result = LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: AnData.New");
			}
		}
		catch (System.Exception e)
		{
			// A C# exception thrown while building or pushing the object is converted into a Lua
			// error here. No instance is left on the stack in that case.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		// The return value tells Lua how many results were pushed: 1 for the new instance.
		return result;
	}


	/// <summary>
	/// Wraps `findBuffVo`. It takes the instance and one integer, and pushes the returned `BuffVo`
	/// back to Lua as an object.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int findBuffVo(System.IntPtr L)
	{
		int result;
		try
		{
			// Exactly two stack values are required: the instance, passed implicitly by
			// `a:findBuffVo(i)`, and the index. Calling it with a dot and no instance fails this
			// check.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// `CheckObject<AnData>` validates that position 1 is an `AnData` before the cast, so a
			// wrong type raises an argument error instead of a cast failure later.
			AnData anData = (AnData)LuaInterface.ToLua.CheckObject<AnData>(L, 1);
			// Lua numbers come back as double and the cast truncates toward zero, so a script
			// passing 2.9 looks up 2, and -1.5 becomes -1.
			int index = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			BuffVo o = anData.findBuffVo(index);
			// `PushObject` hands Lua whatever `findBuffVo` returned. The script receives the
			// `BuffVo` userdata and is responsible for handling the case where nothing matched.
			LuaInterface.ToLua.PushObject(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Wraps `removeBuffData`. It takes the instance and an integer id, and returns nothing to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int removeBuffData(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			AnData anData = (AnData)LuaInterface.ToLua.CheckObject<AnData>(L, 1);
			// The id is truncated from a Lua number in the same way as the index in `findBuffVo`,
			// so 7.8 removes with id 7.
			int id = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			anData.removeBuffData(id);
			// Zero results, because the C# method returns void. A Lua caller that captures a
			// result gets nil.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Wraps the parameterless `getBuffHunLuan`. It pushes the resulting `BuffVo`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int getBuffHunLuan(System.IntPtr L)
	{
		int result;
		try
		{
			// The count of 1 is only the instance itself, so `a:getBuffHunLuan()` passes the check
			// and any extra argument is rejected.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			AnData anData = (AnData)LuaInterface.ToLua.CheckObject<AnData>(L, 1);
			BuffVo o = anData.getBuffHunLuan();
			LuaInterface.ToLua.PushObject(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Same shape as the `getBuffHunLuan` wrapper: one stack value, the instance, and one `BuffVo`
	/// result pushed for `getBuffKongJu`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int getBuffKongJu(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			AnData anData = (AnData)LuaInterface.ToLua.CheckObject<AnData>(L, 1);
			BuffVo o = anData.getBuffKongJu();
			LuaInterface.ToLua.PushObject(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Same shape again for `getBuffBianXing`: instance only, one object result.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int getBuffBianXing(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			AnData anData = (AnData)LuaInterface.ToLua.CheckObject<AnData>(L, 1);
			BuffVo o = anData.getBuffBianXing();
			LuaInterface.ToLua.PushObject(L, o);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Wraps `getBuffCanDo`. It takes the instance and an integer type, and pushes a Lua boolean,
	/// so scripts can test the result directly in an `if`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int getBuffCanDo(System.IntPtr L)
	{
		int result;
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			AnData anData = (AnData)LuaInterface.ToLua.CheckObject<AnData>(L, 1);
			// The type argument is truncated from a Lua number, so 3.0 and 3.6 both ask about type
			// 3.
			int type = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			bool b = anData.getBuffCanDo(type);
			// The bool is pushed as a native Lua boolean, not as userdata.
			LuaInterface.LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
		return result;
	}

	/// <summary>
	/// Getter callbacks all follow this shape: fetch position 1 without a type check, cast to
	/// `AnData`, read the member, push it and return 1. This one pushes the `AttackVO` reference
	/// held in `attacking`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_attacking(System.IntPtr L)
	{
		// `obj` is declared before the `try` so the `catch` can still pass it, possibly null, to
		// the error report.
		object obj = null;
		int result;
		try
		{
			// `ToObject` does no type validation. A non-`AnData` value makes the cast throw, and a
			// nil instance makes the field read throw. Both land in the `catch` below.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AttackVO attacking = ((AnData)obj).attacking;
			LuaInterface.ToLua.PushObject(L, attacking);
			result = 1;
		}
		catch (System.Exception e)
		{
			// The extra message describes indexing a nil value and is supplied together with
			// `obj`, so the reported error can reflect a missing instance rather than a raw .NET
			// exception.
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index attacking on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads the `buffDataList` member and pushes it as a `List&lt;BuffVo&gt;` object.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_buffDataList(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			System.Collections.Generic.List<BuffVo> buffDataList = ((AnData)obj).buffDataList;
			// `PushSealed` is used because `List<BuffVo>` is a concrete generic type. Lua receives
			// it as userdata of exactly that type, not as a Lua table.
			LuaInterface.ToLua.PushSealed<System.Collections.Generic.List<BuffVo>>(L, buffDataList);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index buffDataList on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes `isSetDead` as a Lua boolean. This is a separate, writable member and is not the
	/// read-only `isDead` registered further down.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_isSetDead(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			bool isSetDead = ((AnData)obj).isSetDead;
			LuaInterface.LuaDLL.lua_pushboolean(L, isSetDead);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isSetDead on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the int `bianXingState` as a Lua integer. Its setter truncates incoming numbers to
	/// int.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_bianXingState(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int bianXingState = ((AnData)obj).bianXingState;
			LuaInterface.LuaDLL.lua_pushinteger(L, bianXingState);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index bianXingState on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the int `kongjuState`. The read and write paths mirror `bianXingState`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_kongjuState(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int kongjuState = ((AnData)obj).kongjuState;
			LuaInterface.LuaDLL.lua_pushinteger(L, kongjuState);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index kongjuState on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads the long `hp` and pushes it with the 64-bit pusher.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_hp(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			long hp = ((AnData)obj).hp;
			// `tolua_pushint64` keeps the full long value instead of routing it through a double.
			// A value such as 9007199254740993 (2^53 + 1) would otherwise round to its neighbour.
			LuaInterface.LuaDLL.tolua_pushint64(L, hp);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index hp on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Same 64-bit path as `hp`. Scripts that compare `hp` with `maxHp` get two values of the same
	/// kind.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_maxHp(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			long maxHp = ((AnData)obj).maxHp;
			LuaInterface.LuaDLL.tolua_pushint64(L, maxHp);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxHp on a nil value");
		}
		return result;
	}

	/// <summary>
	/// `mp` is pushed as a 64-bit integer in the same way as `hp`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_mp(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			long mp = ((AnData)obj).mp;
			LuaInterface.LuaDLL.tolua_pushint64(L, mp);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index mp on a nil value");
		}
		return result;
	}

	/// <summary>
	/// `maxMp` is pushed as a 64-bit integer, matching `mp`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_maxMp(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			long maxMp = ((AnData)obj).maxMp;
			LuaInterface.LuaDLL.tolua_pushint64(L, maxMp);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxMp on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Reads the int `attack` and pushes it with `lua_pushinteger`. The neighbouring combat stats
	/// follow this same pattern.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_attack(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int attack = ((AnData)obj).attack;
			LuaInterface.LuaDLL.lua_pushinteger(L, attack);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index attack on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int stat getter for `defence`, with the same pattern as `attack`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_defence(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int defence = ((AnData)obj).defence;
			LuaInterface.LuaDLL.lua_pushinteger(L, defence);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index defence on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int stat getter for `hit`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_hit(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int hit = ((AnData)obj).hit;
			LuaInterface.LuaDLL.lua_pushinteger(L, hit);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index hit on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int stat getter for `dodge`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_dodge(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int dodge = ((AnData)obj).dodge;
			LuaInterface.LuaDLL.lua_pushinteger(L, dodge);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index dodge on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int stat getter for `crit`. Its setter truncates fractional input, so 12.9 is stored as 12.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_crit(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int crit = ((AnData)obj).crit;
			LuaInterface.LuaDLL.lua_pushinteger(L, crit);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index crit on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int stat getter for `toughness`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_toughness(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int toughness = ((AnData)obj).toughness;
			LuaInterface.LuaDLL.lua_pushinteger(L, toughness);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index toughness on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int stat getter for `critAdd`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_critAdd(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int critAdd = ((AnData)obj).critAdd;
			LuaInterface.LuaDLL.lua_pushinteger(L, critAdd);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index critAdd on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int stat getter for `damageBonus`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_damageBonus(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int damageBonus = ((AnData)obj).damageBonus;
			LuaInterface.LuaDLL.lua_pushinteger(L, damageBonus);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index damageBonus on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int stat getter for `damageReduction`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_damageReduction(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int damageReduction = ((AnData)obj).damageReduction;
			LuaInterface.LuaDLL.lua_pushinteger(L, damageReduction);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index damageReduction on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int getter for `pkValue`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_pkValue(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int pkValue = ((AnData)obj).pkValue;
			LuaInterface.LuaDLL.lua_pushinteger(L, pkValue);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index pkValue on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int getter for `charm`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_charm(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int charm = ((AnData)obj).charm;
			LuaInterface.LuaDLL.lua_pushinteger(L, charm);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index charm on a nil value");
		}
		return result;
	}

	/// <summary>
	/// `fighting` is a long, so it uses the 64-bit pusher like `hp` rather than `lua_pushinteger`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_fighting(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			long fighting = ((AnData)obj).fighting;
			LuaInterface.LuaDLL.tolua_pushint64(L, fighting);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index fighting on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes `IsUI` as a Lua boolean. The Lua name keeps the capital I, so scripts must write
	/// `a.IsUI`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_IsUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			bool isUI = ((AnData)obj).IsUI;
			LuaInterface.LuaDLL.lua_pushboolean(L, isUI);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index IsUI on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int getter for `killValue`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_killValue(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int killValue = ((AnData)obj).killValue;
			LuaInterface.LuaDLL.lua_pushinteger(L, killValue);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index killValue on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int getter for `lvl`. This is the instance's own level, while `otherLvl` is a separate
	/// member with its own getter and setter.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_lvl(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int lvl = ((AnData)obj).lvl;
			LuaInterface.LuaDLL.lua_pushinteger(L, lvl);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index lvl on a nil value");
		}
		return result;
	}

	/// <summary>
	/// First of the getter-only members. `sky_hit` is pushed as an int and has no matching setter.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_sky_hit(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int sky_hit = ((AnData)obj).sky_hit;
			LuaInterface.LuaDLL.lua_pushinteger(L, sky_hit);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index sky_hit on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Getter-only int `life_num`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_life_num(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int life_num = ((AnData)obj).life_num;
			LuaInterface.LuaDLL.lua_pushinteger(L, life_num);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index life_num on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Getter-only boolean `repelled`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_repelled(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			bool repelled = ((AnData)obj).repelled;
			LuaInterface.LuaDLL.lua_pushboolean(L, repelled);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index repelled on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Getter-only boolean `hurt`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_hurt(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			bool hurt = ((AnData)obj).hurt;
			LuaInterface.LuaDLL.lua_pushboolean(L, hurt);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index hurt on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Getter-only boolean `faceTarget`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_faceTarget(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			bool faceTarget = ((AnData)obj).faceTarget;
			LuaInterface.LuaDLL.lua_pushboolean(L, faceTarget);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index faceTarget on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Getter-only boolean `isFightAct`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_isFightAct(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			bool isFightAct = ((AnData)obj).isFightAct;
			LuaInterface.LuaDLL.lua_pushboolean(L, isFightAct);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isFightAct on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes the `nameColor` string with `lua_pushstring`, so Lua receives a plain string value.
	/// It is getter-only.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_nameColor(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			string nameColor = ((AnData)obj).nameColor;
			LuaInterface.LuaDLL.lua_pushstring(L, nameColor);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index nameColor on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Getter-only boolean `isDead`. The writable flag exposed to Lua is `isSetDead`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_isDead(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			bool isDead = ((AnData)obj).isDead;
			LuaInterface.LuaDLL.lua_pushboolean(L, isDead);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isDead on a nil value");
		}
		return result;
	}

	/// <summary>
	/// `actSpeed` is a double and goes out with `lua_pushnumber`, so fractional values such as 1.25
	/// reach Lua unchanged. It is getter-only.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_actSpeed(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			double actSpeed = ((AnData)obj).actSpeed;
			LuaInterface.LuaDLL.lua_pushnumber(L, actSpeed);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index actSpeed on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Getter-only boolean `canBeAttacked`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_canBeAttacked(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			bool canBeAttacked = ((AnData)obj).canBeAttacked;
			LuaInterface.LuaDLL.lua_pushboolean(L, canBeAttacked);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index canBeAttacked on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int getter for `reliveSec`. Unlike the block above, it has a setter.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_reliveSec(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int reliveSec = ((AnData)obj).reliveSec;
			LuaInterface.LuaDLL.lua_pushinteger(L, reliveSec);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index reliveSec on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Pushes `otherName` as a Lua string. Its setter reads the new value with `CheckString`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_otherName(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			string otherName = ((AnData)obj).otherName;
			LuaInterface.LuaDLL.lua_pushstring(L, otherName);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index otherName on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int getter for `otherLvl`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_otherLvl(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			int otherLvl = ((AnData)obj).otherLvl;
			LuaInterface.LuaDLL.lua_pushinteger(L, otherLvl);
			result = 1;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index otherLvl on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Setter callbacks all follow this shape: position 1 is the instance and position 2 is the
	/// assigned value. They convert and check the value, assign it and return 0 because an
	/// assignment yields nothing to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_attacking(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// As in the getters, the instance is not type-checked here. A wrong type fails at the
			// cast on the next line, and a nil instance fails at the assignment. Both are caught
			// below.
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			// The new value is checked as an `AttackVO` before any assignment, so a wrongly typed
			// value raises an error and leaves `attacking` as it was.
			AttackVO attacking = (AttackVO)LuaInterface.ToLua.CheckObject<AttackVO>(L, 2);
			anData.attacking = attacking;
			// No results are pushed for an assignment.
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index attacking on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Replaces the whole `buffDataList` reference with a list supplied from Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_buffDataList(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			// The non-generic `CheckObject` overload validates that position 2 is a `List<BuffVo>`
			// before the cast.
			System.Collections.Generic.List<BuffVo> buffDataList = (System.Collections.Generic.List<BuffVo>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<BuffVo>));
			anData.buffDataList = buffDataList;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index buffDataList on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Assigns `isSetDead` from a Lua boolean. The read-only `isDead` is not set by this callback.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_isSetDead(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			// `luaL_checkboolean` converts position 2 to the bool that is assigned to `isSetDead`.
			bool isSetDead = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			anData.isSetDead = isSetDead;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index isSetDead on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Assigns `bianXingState` from a Lua number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_bianXingState(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			// Truncation applies here, so assigning 2.7 stores 2 and -0.5 stores 0.
			int bianXingState = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			anData.bianXingState = bianXingState;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index bianXingState on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Assigns `kongjuState`, truncating the number in the same way as `bianXingState`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_kongjuState(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			int kongjuState = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			anData.kongjuState = kongjuState;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index kongjuState on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Assigns `hp` through the 64-bit reader.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_hp(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			// `tolua_checkint64` reads position 2 as a long, the counterpart of the pusher used in
			// `get_hp`.
			long hp = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			anData.hp = hp;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index hp on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Assigns `maxHp` as a 64-bit value. This setter does not compare it with `hp`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_maxHp(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			long maxHp = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			anData.maxHp = maxHp;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxHp on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Assigns `mp` through the 64-bit reader.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_mp(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			long mp = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			anData.mp = mp;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index mp on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Assigns `maxMp` through the 64-bit reader. It is not checked against `mp`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_maxMp(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			long maxMp = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			anData.maxMp = maxMp;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index maxMp on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Assigns the int `attack`. The other int stat setters below use the same convert-then-assign
	/// steps.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_attack(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			// The double from Lua is cast straight to int with no rounding, so 99.99 stores 99.
			int attack = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			anData.attack = attack;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index attack on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int stat setter for `defence`, truncating like `attack`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_defence(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			int defence = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			anData.defence = defence;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index defence on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int stat setter for `hit`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_hit(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			int hit = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			anData.hit = hit;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index hit on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int stat setter for `dodge`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_dodge(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			int dodge = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			anData.dodge = dodge;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index dodge on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int stat setter for `crit`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_crit(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			int crit = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			anData.crit = crit;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index crit on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int stat setter for `toughness`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_toughness(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			int toughness = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			anData.toughness = toughness;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index toughness on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int stat setter for `critAdd`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_critAdd(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			int critAdd = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			anData.critAdd = critAdd;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index critAdd on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int stat setter for `damageBonus`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_damageBonus(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			int damageBonus = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			anData.damageBonus = damageBonus;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index damageBonus on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int stat setter for `damageReduction`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_damageReduction(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			int damageReduction = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			anData.damageReduction = damageReduction;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index damageReduction on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int setter for `pkValue`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_pkValue(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			int pkValue = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			anData.pkValue = pkValue;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index pkValue on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int setter for `charm`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_charm(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			int charm = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			anData.charm = charm;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index charm on a nil value");
		}
		return result;
	}

	/// <summary>
	/// `fighting` is assigned through `tolua_checkint64`, matching its 64-bit getter, rather than
	/// through a truncated double.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_fighting(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			long fighting = LuaInterface.LuaDLL.tolua_checkint64(L, 2);
			anData.fighting = fighting;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index fighting on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Assigns `IsUI` from a Lua boolean read with `luaL_checkboolean`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_IsUI(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			bool isUI = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			anData.IsUI = isUI;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index IsUI on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int setter for `killValue`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_killValue(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			int killValue = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			anData.killValue = killValue;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index killValue on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int setter for `lvl`. The value is truncated from a Lua number, so 10.5 stores 10.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_lvl(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			int lvl = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			anData.lvl = lvl;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index lvl on a nil value");
		}
		return result;
	}


	/// <summary>
	/// Int setter for `reliveSec`, with the same truncation.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_reliveSec(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			int reliveSec = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			anData.reliveSec = reliveSec;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index reliveSec on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Assigns `otherName` from position 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_otherName(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			// `CheckString` reads the value at position 2 and converts it to the C# string that is
			// assigned.
			string otherName = LuaInterface.ToLua.CheckString(L, 2);
			anData.otherName = otherName;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index otherName on a nil value");
		}
		return result;
	}

	/// <summary>
	/// Int setter for `otherLvl`, which truncates its input the same way as `lvl`.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_otherLvl(System.IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = LuaInterface.ToLua.ToObject(L, 1);
			AnData anData = (AnData)obj;
			int otherLvl = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			anData.otherLvl = otherLvl;
			result = 0;
		}
		catch (System.Exception e)
		{
			result = LuaInterface.LuaDLL.toluaL_exception(L, e, obj, "attempt to index otherLvl on a nil value");
		}
		return result;
	}
}
