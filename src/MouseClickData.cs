/// <summary>
/// Thing data whose source and model ids are fixed strings; the name and shadow getters always
/// report false, though their setters still pass values to the base.
/// </summary>
public class MouseClickData : ThingData
{
	public const int MOUSE_EFFECT_ID = 3000;
	
	public override string srcCid
	{
		get { return "dimiantexiao"; }
	}
	
	public override string modelSrc
	{
		get { return "dimiantexiao"; }
	}
	
	public override bool isShowName
	{
		get
		{
			return false;
		}
		set
		{
			base.isShowName = value;
		}
	}
	
	public override bool showShadow
	{
		get
		{
			return false;
		}
		set
		{
			base.showShadow = value;
		}
	}
}
