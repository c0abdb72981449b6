using UnityEngine;

/// <summary>
/// Full-screen window with a background at least as tall as the virtual height.
/// </summary>
public class FullSizeWindow : Window
{
	protected Image imgBg;
	protected string _bgPath;
	protected bool isRealImage ;
	public FullSizeWindow ()
	{
		_showBg = false;
		_showBlackMask = true;
		_isModel = true;
		_isClickClose = false;
		maskBgAlpha = 1f;
		_layer = 2500;
	}

	protected override void buildShowItem ()
	{
		base.buildShowItem ();
		imgBg = UICreate.createImage (content, null, 0, 0, 0, 0);
		imgBg.name = "imgBg";
		imgBg.setDepth (-1);
		int Bgheight = MainWinDefine.V_height;
		// Starts at twice the height, so the image can be wider than the screen.
		int Bgwidth = Bgheight * 2;
		imgBg.resetBgSize = true;
		imgBg.SetDimensions (Bgwidth, Bgheight);
		if (_bgPath != null) {
			imgBg.setUrl (_bgPath, 99, isRealImage);
		}
		imgBg.callBack = imgBgLoadComplete;
	}

	protected void imgBgLoadComplete (Image img)
	{
		if (imgBg != null) {
			int height = MainWinDefine.V_height;
			int width = imgBg.width;
			int imgHeight = imgBg.height;
			// Scales to the virtual height while keeping the aspect ratio. If that would shrink
			// the width and the virtual width still gives at least the virtual height, it fits
			// the virtual width instead: with a height of 640 and a 1000×1000
			// image, the width is 640, which is below 1000, so it switches to the virtual width.
			int Bgwidth = (int)((float)height / (float)imgHeight * width);
			if (Bgwidth < width && Bgwidth <= MainWinDefine.V_width) {
				Bgwidth = MainWinDefine.V_width;
				height = (int)((float)Bgwidth / (float)width * imgHeight);	
			}
			imgBg.SetDimensions (Bgwidth, height);
		}
	}
}
