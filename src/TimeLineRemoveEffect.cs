/// <summary>
/// Reads effectType from the timeList config row at the given index. On doAction it passes that
/// value with null to the target's addHangerEffect, and does nothing more if the target is missing.
/// </summary>
public class TimeLineRemoveEffect : TimeLineData
{

    private int effectType;
    public override void decodeConfig(string configStr, int index)
    {
        base.decodeConfig(configStr, index);
        effectType = LuaConfigUtil.getConfigInt(configStr, "timeList", index, "effectType");
    }

    public override void doAction()
    {
        base.doAction();
        AnimalPlayer anima = getAnimalPlayer(targetId);
        if (anima == null) return;
        anima.addHangerEffect(effectType, null);
    }

}
