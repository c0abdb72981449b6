/*
 * Effect whose placement and per-frame behaviour are handed to a Lua table. The table gets the
 * eId, then the avatar and placement arguments, then an onEnterFrame call on each frame.
 */
using UnityEngine;
using LuaInterface;

public class LuaEffect : BaseEffect
{
	private LuaTable luaTable;
	private LuaFunction enterFun;
    public LuaEffect(string eId) : base(eId)
    {
    }

	/// <summary>
	/// Must be called before the effect is placed or ticked, since initEffectPos and onEnterFrame
	/// both call into luaTable.
	/// </summary>
	public void setLuaTable(LuaTable lt)
	{
		luaTable = lt;
		luaTable.GetLuaFunction("setEid").Call<LuaTable,string>(luaTable,eId);
	}

	protected override void initEffectPos (ThingPlayer self, ThingPlayer targetPlayer, VecData pos, VecData rot = null, VecData scale = null)
	{
		base.initEffectPos (self,targetPlayer, pos, rot, scale);
		luaTable.GetLuaFunction("setAvatar").Call<LuaTable,GameObject>(luaTable,avatar);
		luaTable.GetLuaFunction("initEffectPos").Call<LuaTable,ThingPlayer,ThingPlayer, VecData, VecData, VecData>(luaTable,self,targetPlayer, pos, rot, scale);
	}

	public override void onEnterFrame()
	{
		base.onEnterFrame ();

		if(enterFun == null)
		{
			// The Lua function is looked up once and cached for later frames.
			enterFun = luaTable.GetLuaFunction("onEnterFrame");
		}

		enterFun.Call<LuaTable>(luaTable);
	}


	public override void disposeObject()
	{
		base.disposeObject();
		if(luaTable != null)
		{
			luaTable.Dispose();
			luaTable = null;
		}
	}


}
