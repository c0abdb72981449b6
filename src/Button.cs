/*
 * Builds a clickable button from an AtlasImage background and a centered TextField label. The
 * background holds the click listeners and shows the style skin's sprites. Both children are kept
 * in step with the button's size, depth, color, parent and name. Enabling is tied to the gray
 * look, and a frame timer can run a disable countdown. The pool hooks reset state when the button
 * is returned and reapply its style when it is reused.
 */
using UnityEngine;
using LuaInterface;

public class Button:UIComponent{

	private TextField textField;
	private AtlasImage bg;
	
	private int _style = 1;
	private string _grayAtlas = "";
	private string _graySprite = "";
	
	private string _label = "";
	private int _fontSize = 20;

	public Button(GameObject go):base(go)
	{
		buildShowItem();
	}
	
	public override string name 
	{
        set
        {
			// The background is renamed along with the button so both objects carry the same name.
			bg.name = value;
			base.name = value;
        }

		get
		{
			return base.name;
		}
	}
	
	[NoToLuaAttribute]
	public override void setParent(Transform p)
	{
		base.setParent(p);
		// Both children were created under the button's content, so they refresh after the base
		// reparents.
		bg.updateParent();
		textField.updateParent();
	}
	
	[NoToLuaAttribute]
	public override System.Type getPoolType()
	{
		return typeof(Button);
	}
	
	protected override void buildShowItem()
	{
		base.buildShowItem();
		mainContent.name = "Button";
		bg = new AtlasImage(content);
		bg.setIsPool(false);

		//textField文本覆盖拦截事件 设置分发   分发后点击文本也会调用btn的回调
		bg.dispathUIClickEvent = false;
		

		textField = new TextField(content);
		textField.setIsPool(false);
		textField.pivot = UIWidget.Pivot.Center;
		textField.overflowMethod = UILabel.Overflow.ResizeFreely;
		textField.dispathUIClickEvent = false;
		
		bg.SetDimensions(_w,_h);
		textField.SetDimensions(_w,_h);
		textField.text = _label;
		textField.fontSize = 22;
		
		setDepth(_depth);
		setStyle(_style);
	}
	
	private void onBtnClick(GameObject go)
	{
	}
	
	public TextField txt
	{
		get{ return textField; }
	}
	
	public int fontSize
	{
		set
		{
			_fontSize = value;
			if(textField != null)
				textField.fontSize = value;
		}
	}
	
	public override void setGray(bool show)
	{
		if(string.IsNullOrEmpty(_graySprite))
		{
			base.setGray(show);
			bg.setGray(show);
		}else
		{
			if(show)
			{
				// With a gray sprite in the skin, the background swaps to it, and the press sprite
				// does too so that pressing keeps the gray image. Ungraying restores the skin's
				// first two sprites.
				bg.setAltas(_grayAtlas,_graySprite);
				bg.clickSprite = _graySprite;
				bg.setSacle(1,1,1);
			}else
			{
				updateBgState();
			}
		}
		textField.setGray(show);
	}

	
	private void updateBgState()
	{
		StyleStruct s = Style.getInstance().getStyleSkin(_style,1);
		
		// Sprite 0 of the skin is used as the normal image and sprite 1 as the click sprite.
		bg.setAltas(s.uiatlas,s.spriteNames[0]);
		bg.clickSprite = s.spriteNames[1];
		bg.setSacle(1,1,1);
	}
	
	public override void SetDimensions(int w, int h)
	{
		base.SetDimensions(w,h);
		bg.SetDimensions(_w,_h);
		textField.SetDimensions(_w,_h);
	}
	
	
	private bool _btnEnable = true;
	
	public void setBtnEnable(bool val)
	{
		setMouseEnable(val);
		setGray(!val);
	}
	
	public void setMouseEnable(bool val)
	{
		// Returns early when unchanged, so repeated calls leave the background alone.
		if(_btnEnable == val)return;
		_btnEnable = val;
		bg.mouseEnable = val;
		bg.setScale(1f, 1f);
	}
	
	
	public string label
	{
		set
		{
			_label = value;
			if(textField != null)
				textField.text = value;
		}
	}
	
	public void setStyle(int val)
	{
		_style = val;
		StyleStruct s = Style.getInstance().getStyleSkin(_style,1);
		// A skin with at least three sprites supplies the gray image. With fewer, setGray falls
		// back to tinting the button and background.
		if(s.spriteNames.Count >= 3)
		{
			_grayAtlas = s.uiatlas;
			_graySprite = s.spriteNames[2];
		}else
		{
			_grayAtlas = "";
			_graySprite = "";
		}
		
		updateBgState();
	}
	
	
	public override void setDepth(int value)
	{
		base.setDepth(value);
		if(bg != null)
		{
			bg.setDepth(value);
		}
		if(textField != null)
		{
			// The label sits one depth above the background so it is drawn over it.
			textField.setDepth(value+1);
		}
	}
	
	[NoToLuaAttribute]
	public override void doWhenReturnPool()
	{
		base.doWhenReturnPool();
		if(mainContent != null)
			mainContent.name = "Button";

		// Stops a running disable countdown so that the timer no longer updates the pooled button.
		FrameTimerManager.getInstance().removeCallback(onDisTimer);

		setBtnEnable(true);
		
		textField.pivot = UIWidget.Pivot.Center;
		textField.setLocation(0,0,0);
		textField.fontSize = 22;
		textField.colorStr = "";

		textField.spacingX = 0;
		textField.spacingY = 0;
		label = "";
		// Only the field is reset here; doWhenGetOutPool applies it through setStyle.
		_style = 1;
		SetDimensions(120,40);

		// Clears the background's listeners, which is where addClickFuntion registers handlers.
		bg.clearListener();
	}
	
	public override void doWhenGetOutPool()
	{
		base.doWhenGetOutPool();
		
		setStyle(_style);
		setBtnEnable(true);
	}

	[NoToLuaAttribute]
	public void addClickFuntion(UIEventListener.VoidDelegate value)
	{
		bg.addClickFuntion(value);
	}
	
	[NoToLuaAttribute]
	public void removeClickFuntion(UIEventListener.VoidDelegate value)
	{
		bg.removeClickFuntion(value);
	}

	public void addClickFuntion(LuaTable table,LuaFunction fun)
	{
		bg.addClickFuntion(table, fun);
	}

	public void removeClickFuntion(LuaTable table,LuaFunction fun)
	{
		bg.removeClickFuntion(table, fun);
	}

	public override Color color
	{
		set
		{
			base.color = value;
			textField.color = value;
			bg.color = value;
		}
	}

	[NoToLuaAttribute]
	public override void callUIItemClick()
	{
		bg.callUIItemClick();
	}

	//禁用时间
	private float startDisTime;
	private float disLen;	//禁用时间，单位秒
	public void setDisableTime(float t)
	{
		startDisTime = UnityEngine.Time.realtimeSinceStartup;
		disLen = t;
		textField.overflowMethod = UILabel.Overflow.ResizeFreely;
		// The immediate call disables the button and shows the count without waiting for the first
		// timer callback.
		FrameTimerManager.getInstance().add ("btn_dis", 0.1f, onDisTimer, -1, null, 10);
		onDisTimer ();
	}

	private void onDisTimer(float d = 0)
	{
		float uTime = UnityEngine.Time.realtimeSinceStartup - startDisTime;
		float dLen = disLen - uTime;
		// For example, with disLen 5 and 1.3 seconds elapsed, dLen is 3.7. The text is then built
		// from the stored label, "(", "3" and "s)".
		if(dLen > 0)
		{
			setBtnEnable(false);
			string str = LanUtil.StringProfile(_label,"(",	System.Math.Floor( dLen ) + "","s)");
			if(textField != null)
				textField.text = str;
		}else
		{
			// Once time is up, the button is re-enabled, the callback is removed and the plain
			// label is restored.
			setBtnEnable(true);
			FrameTimerManager.getInstance().removeCallback(onDisTimer);
			if(textField != null)
				textField.text = _label;
		}
	}
	


	public override int width 
	{
		get
		{
			// Before the background exists, the stored size is returned.
			if(bg == null)
				return _w;
			return bg.width;
		}
	}
	
	public override int height 
	{
		get
		{
			if(bg == null)
				return _h;
			return bg.height;
		}
	}
}
