/*
 * A single tab button made of a sliced atlas background that takes clicks, a centred label and a
 * red-dot marker that starts hidden. Its index is stored in a field and also as the background
 * object's name, so one shared click handler can tell the tabs apart. The selected setter swaps
 * the background sprite and text colour and re-applies the horizontal mirror for left-side tabs.
 * The type argument picks the selected and unselected sprite pair from two parallel lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class TabItem : DisplayObject {
	
	private UIEventListener.VoidDelegate _onClick;
	private string _name;
	private AtlasImage bg;
	private TextField txt;
	private int _index;
	private bool _selected;
	private int _side;
	private int _w;
	private int _h;
	private bool isEffect;
	private string _selectSprite = "qieye_04";
	private string _unselectSprite = "qieye_03";
	private List<string> _selectSpriteList = new List<string>() {"qieye_04", "Button2_pressImage"};
	private List<string> _unselectSpriteList = new List<string>() {"qieye_03", "Button2_defaultImage"};

	#region 红点系统

	private AtlasImage redDotIcon;
	#endregion
	
	public TabItem (GameObject go,string name,UIEventListener.VoidDelegate onClick,int side, int w = 0, int h = 0, int type = 0, bool isEffect = true) : base(go)
	{
		_name=name;
		_onClick=onClick;
		_side=side;
		_w = w;
		_h = h;
		// type indexes both two-entry lists, so only 0 and 1 are valid; any other value throws
		// ArgumentOutOfRangeException.
		_selectSprite = _selectSpriteList[type];
		_unselectSprite = _unselectSpriteList[type];
		this.isEffect = isEffect;
		buildShowItem();
	}

	public int index{
		set{
			// The index is written as plain digits, which ButtonList parses back on click; bg must
			// already exist, so this works only after construction.
			bg.mainContent.name=""+value;
			_index=value;
		}
		get{
			return _index;
		}
	}

	public void setDepth(int d) {
		// Stacking order is background at d, text at d + 1 and red dot at d + 2.
		txt.depth = d + 1;
		bg.depth = d;

		#region 红点系统

		redDotIcon.depth = d + 2;
		#endregion
	}

	public bool selected{
		set{
			_selected = value;
			if(value){
				bg.setAltas("iconantlas1",_selectSprite);
				txt.color = FontConfig.Brown_Text;
			}else{
				bg.setAltas("iconantlas1",_unselectSprite);
				txt.color = FontConfig.Brown_Text2;
			}
			// A scale of -1 on X mirrors the background for left-side tabs; every other side gets
			// the normal scale.
			if(_side==ButtonList.LEFT_SIDE){
				bg.setSacle(-1,1,1);
			}else{
				bg.setSacle(1,1,1);
			}
		}
		get{
			return _selected;
		}
	}

	public string selectSprite
	{
		set { _selectSprite = value; }
	}

	public string unselectSprite
	{
		set { _unselectSprite = value; }
	}

	#region 红点系统

	public void isRedDot(bool bl = true)
	{
		redDotIcon.setEnable(bl);
	}
	#endregion

	protected override void buildShowItem(){
		base.buildShowItem();
		bg = UICreate.createUIAtlasImage(content, "iconantlas1", "qieye_03", 25);
		bg.type = UIBasicSprite.Type.Sliced;
		bg.SetDimensions(111, 71);
		bg.addClickFuntion(_onClick);
		// The 111x71 default is replaced only when both width and height are non-zero.
		if (_w != 0 && _h != 0) bg.SetDimensions(_w, _h);

		#region 红点系统

		// The dot's position comes from the background's size: x = 37 - width/2, y = -5 +
		// height/2, which is about (-18, 30) for the 111x71 default.
		redDotIcon = UICreate.createUIAtlasImage(content, "iconantlas1", "s2", 37 - bg.width / 2, -5 + bg.height / 2);

		redDotIcon.depth = 5;
		isRedDot(false);
		#endregion
		
		if(isEffect)
			txt = UICreate.createLabel(content, "", 0, 0, 100,30, 22);
		else
			txt = UICreate.createLabel(content,"",0,0,100,30, 22);
		txt.pivot=UIWidget.Pivot.Center;
		txt.text=_name;
		if(_side==ButtonList.LEFT_SIDE){
			bg.setSacle(-1,1,1);
		}

		txt.setLocation(24, 0, 0);
	}
	
	public void setText(string name){
		txt.text=name;
	}
}
