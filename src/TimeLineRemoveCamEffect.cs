/// <summary>
/// Runs the base step, then removes the camera effect numbered by targetId.
/// </summary>
public class TimeLineRemoveCamEffect : TimeLineData
{
    public override void doAction()
    {
        base.doAction();
        ThingUtil.instance.removeCamEffect((int)targetId);
    }
}
