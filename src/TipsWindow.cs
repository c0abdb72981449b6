/// <summary>
/// Shows a modal prompt built from a TipsData: a text body, confirm and cancel labels, and a button
/// layout chosen by type. doShowData stores the data, fills the texts and arranges the buttons.
/// Confirm closes the window and then calls onSubClick. Cancel goes through the overridden onClose,
/// which calls onCancelClick.
/// </summary>
public class TipsWindow : Window
{
	private TextField titleTxt;

	private TextField contentTxt;

	private AtlasImage contentBg;

	private Button subBtn;

	private Button cancelBtn;


	public TipsWindow()
	{
		winWidth = 604;
		winHeight = 380;
		_showBlackMask = true;
		_layer = 4500;
	}

	protected override void buildShowItem()
	{
		base.buildShowItem();
		winBg.setLocation(0f, -12f);
		btnClose.setLocation(270f, 151f);
		initTitle("common_atlas_1", "ui_common_btd_03", 0f, 147f, 600, 56);
		titleTxt = UICreate.createLabel(base.content, LanUtil.getValue(8), 0, 148, 80, 30, 28);
		titleTxt.pivot = UIWidget.Pivot.Center;
		titleTxt.spacingX = 5;
		titleTxt.depth = 5;
		titleTxt.effectStyle = 3;
		titleTxt.effectColorStr = "4281743977";
		titleTxt.setEffectDistance(2f, 2f);
		titleTxt.name = "titleTxt";
		contentBg = UICreate.createUIAtlasImage(base.content, "common_atlas_1", "ui_common_widget_07", 0, 1, 558, 215);
		contentBg.depth = 1;
		contentBg.name = "contentBg";
		contentTxt = UICreate.createLabel(base.content, "", -259, 94, 527, 178, 26);
		contentTxt.pivot = UIWidget.Pivot.TopLeft;
		contentTxt.spacingY = 5;
		contentTxt.depth = 2;
		contentTxt.colorStr = "4286949566";
		contentTxt.name = "contentTxt";
		subBtn = UICreate.createButton(base.content, "", 0, -150, 192, 65);
		subBtn.fontSize = 26;
		subBtn.txt.setLocation(0f, 3f);
		subBtn.addClickFuntion(onSubClick);
		subBtn.depth = 3;
		subBtn.name = "subBtn";
		cancelBtn = UICreate.createButton(base.content, "", 0, -150, 192, 65);
		cancelBtn.fontSize = 26;
		cancelBtn.txt.setLocation(0f, 3f);
		cancelBtn.addClickFuntion(onCancelClick);
		cancelBtn.depth = 3;
		cancelBtn.name = "cancelBtn";
	}

	private void onSubClick(UnityEngine.GameObject go)
	{
		// Calling base.onClose skips this class's override, so confirming never fires
		// onCancelClick.
		base.onClose(go);
		if ((_data as TipsData).onSubClick != null)
		{
			(_data as TipsData).onSubClick(_data);
		}
	}


	private void onCancelClick(UnityEngine.GameObject go)
	{
		// Going through the override makes cancel run onCancelClick.
		onClose(null);
	}

	protected override void onClose(UnityEngine.GameObject go)
	{
		base.onClose(go);
		if ((_data as TipsData).onCancelClick != null)
		{
			(_data as TipsData).onCancelClick(_data);
		}
	}

	protected override void doShowData(object val)
	{
		base.doShowData(val);
		// The cast throws if val is not a TipsData.
		this._data = (TipsData)val;
		this.contentTxt.text = (this._data as TipsData).des;
		// Unset labels fall back to localized defaults from the TipsData getters.
		this.subBtn.label = (this._data as TipsData).subName;
		this.cancelBtn.label = (this._data as TipsData).cancelName;
		if ((this._data as TipsData).type == 1)
		{
			// Type 1: confirm at -130 and cancel at 130; type 2 centres confirm and hides cancel;
			// any other type hides both.
			this.subBtn.setLocation(-130f, -150f);
			this.cancelBtn.setLocation(130f, -150f);
			this.subBtn.setEnable(true);
			this.cancelBtn.setEnable(true);
		}
		else if ((this._data as TipsData).type == 2)
		{
			this.subBtn.setLocation(0f, -150f);
			this.cancelBtn.setLocation(130f, -150f);
			this.subBtn.setEnable(true);
			this.cancelBtn.setEnable(false);
		}
		else
		{
			this.subBtn.setEnable(false);
			this.cancelBtn.setEnable(false);
		}
	}
}
