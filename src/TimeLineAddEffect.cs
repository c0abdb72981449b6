/// <summary>
/// A timeline step: reads effectName and effectType for its timeList entry, then on doAction
/// attaches that hanging effect to the target, skipping a missing target.
/// </summary>
public class TimeLineAddEffect : TimeLineData
{
	private string effectName;
	
	private int effectType;
	
	public override void decodeConfig(string configStr, int index)
	{
		base.decodeConfig(configStr, index);
		effectName = LuaConfigUtil.getConfigString(configStr, "timeList", index, "effectName");
		effectType = LuaConfigUtil.getConfigInt(configStr, "timeList", index, "effectType");
	}
	
	public override void doAction()
	{
		base.doAction();
		AnimalPlayer anP = getAnimalPlayer(targetId);
		if(anP == null)
		{
			return;
		}
		anP.addHangerEffect(effectType, effectName);
		return;
	}
	
}
