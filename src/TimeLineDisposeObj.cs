/// <summary>
/// Timeline action that, after the base action, removes the thing with targetId through ThingUtil.
/// </summary>
public class TimeLineDisposeObj : TimeLineData
{
	public override void doAction()
	{
		base.doAction();
		ThingUtil.instance.removeThing(targetId);
	}
}
