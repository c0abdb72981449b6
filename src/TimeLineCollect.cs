/// <summary>
/// A timeline step that reads objConfigId from its config entry and, when it acts, opens
/// Lua_CollectWindow with the matching thing's roleId if such a thing exists.
/// </summary>
public class TimeLineCollect : TimeLineData
{
	private int objConfigId;

	public override void decodeConfig(string configStr, int i)
	{
		base.decodeConfig(configStr, i);
		objConfigId = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "objConfigId");
	}

	public override void doAction()
	{
		base.doAction();
		ThingPlayer thingByObjId = ThingUtil.instance.getThingByObjId(objConfigId);
		if (thingByObjId != null)
		{
			MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam("Lua_CollectWindow", 1, thingByObjId.data.roleId));
		}
	}
}
