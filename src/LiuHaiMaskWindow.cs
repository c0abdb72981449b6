/*
 * Full-size window on layer 7500 with a black strip over the screen's offset edge. On every
 * SCREEN_RESIZE event the strip moves to the left or right edge for the two landscape orientations
 * and is hidden in any other orientation.
 */
using UnityEngine;

public class LiuHaiMaskWindow : FullSizeWindow
{
	AtlasImage maskBg;
	public LiuHaiMaskWindow ()
	{
		_showClose = false;
		_showBlackMask = false;
		_isModel = false;
		_layer = 7500;
	}

	protected override void buildShowItem ()
	{
		base.buildShowItem ();
		// The strip is created only once, even if buildShowItem runs again.
		if (maskBg == null) {
			maskBg = UICreate.createUIAtlasImage (content, "iconantlas1", "black_bg", 0, 0, 80, 1000);
			maskBg.setDepth (-2);
			maskBg.addClickFuntion (onMaskClick);
		}
		MsgUtil.addEventListener ("SCREEN_RESIZE", onScreenResize);
		// Called once right away so the strip is placed before the first resize event.
		onScreenResize(null);
	}

	void onMaskClick (GameObject go)
	{

	}

	public override void dispose ()
	{
		base.dispose ();
		MsgUtil.removeEventListener ("SCREEN_RESIZE", onScreenResize);
	}



	void onScreenResize (object o)
	{
		// Width is the screen offset plus 100 so the strip covers the whole offset area.
		this.maskBg.SetDimensions (GlobalVar.screenOffset + 100, 1000);
		if (Screen.orientation == ScreenOrientation.LandscapeLeft) {
			// A right pivot at -V_width/2 makes the strip reach outward from the left edge of the
			// virtual area. LandscapeRight mirrors this on the right edge.
			this.maskBg.pivot =UIWidget.Pivot.Right;
			this.maskBg.setLocation (-MainWinDefine.V_width/2, 0);
			this.maskBg.setEnable (true);
		} else if (Screen.orientation == ScreenOrientation.LandscapeRight) {
			this.maskBg.pivot =UIWidget.Pivot.Left;
			this.maskBg.setLocation (MainWinDefine.V_width/2, 0);
			this.maskBg.setEnable (true);
		} else {
			this.maskBg.setEnable(false);
		}
	}
}
