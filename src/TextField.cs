/*
 * Wraps an NGUI UILabel whose settings are kept in private fields, so that updateState can push
 * them onto the label again. Link handling hit-tests the mouse position against the label's URLs
 * on click. It passes any URL found to registered C# delegates and to Lua table and function
 * pairs. Graying swaps in a fixed gray color, and ungraying restores the earlier color or color
 * string.
 */
using UnityEngine;
using LuaInterface;
using System.Collections.Generic;

public class TextField:SimpleComponent
{
	public bool dispathUIClickEvent = true;	//是否分发点击网络来的event事件，一般用于设置按钮上textField说明时设置false

	/// <summary>
	/// Both lists are read by onUrlClick: C# delegates first, then each Lua function called with
	/// its table.
	/// </summary>
	private List<TextFieldUrlClickFun> urlClickCList;
	private List<LuaCallBack> urlClickLuaList;

	public TextField(GameObject go):base(go)
	{
		clickScale = false;
		urlClickCList = new List<TextFieldUrlClickFun>();
		urlClickLuaList = new List<LuaCallBack>();
		buildShowItem();
	}

	protected override void onPress(GameObject go, bool state)
	{
		base.onPress(go, state);
	}

	protected override void buildShowItem()
	{
		base.buildShowItem();
		mainContent.name = "TextField";
		
		if(widget == null)
		{
			// The label is only added when no widget exists yet. It then takes the font named by
			// _fontName and the stored settings.
			widget = content.AddComponent<UILabel>();
			((UILabel)widget).bitmapFont = MyUISettings.instance.getFontByName(_fontName);
			updateState();
		}
	}


	private string _text = "";

	private Color _grayColor = new Color(182/255f,182/255f,182/255f);
	private string _fontName = "heiti_font";
	private int _fontSize = 20;
	private int _maxLineCount = 0;
	private UILabel.Overflow _overflowMethod = UILabel.Overflow.ClampContent;
	private int _spacingX = 0;
	private int _spacingY = 0;
	private int _effectStyle = 0;
	private string _effectColorStr = "";
	private float _effectDistanceX = 0;
	private float _effectDistanceY = 0;
	private string _gradientTop = "";
	private string _gradientBottom = "";
	private int _applyGradient = 0;

	//灰度状态颜色
	public override void setGray(bool show)
	{
		// Skipping repeat calls keeps a second gray call from saving the gray color as oldColor.
		if(isGray == show) return;
		isGray = show;
		if(show)
		{
			// _color is read before the color setter runs, so oldColor keeps the pre-gray color.
			Color c = _color;
			color = _grayColor;
			oldColor = c;
		}else
		{
			if(_colorStr != null && _colorStr != "")
			{
				// A color string takes priority over oldColor. The field is emptied before going
				// through the colorStr setter so that the assignment does not match the stored
				// value.
				string colorStr = _colorStr;
				_colorStr = "";
				this.colorStr = colorStr;
			}else
			{
				color = oldColor;
			}
		}
	}

	public override void clearListener()
	{
		base.clearListener ();
		urlClickCList.Clear ();
		while(urlClickLuaList.Count>0)
		{
			// Each Lua entry's table is disposed before the entry is removed.
			urlClickLuaList[0].table.Dispose();
			urlClickLuaList.RemoveAt(0);
		}
	}

	public void addUrlClickFuntion(LuaTable table,LuaFunction fun)
	{
		checkListener();
		// URL clicks ride on the ordinary click listener, with onUrlClick doing the lookup.
		addClickFuntion(onUrlClick);
		
		for(int i=0;i<urlClickLuaList.Count;i++)
		{
			// A pair already registered, matched by reference equality of table and function, is
			// not added again.
			if(urlClickLuaList[i].table == table && urlClickLuaList[i].fun == fun)
			{
				return;
			}
		}


		// LuaCallBack is a struct, so the list stores a copy of the pair.
		LuaCallBack clb;
		clb.table = table;
		clb.fun = fun;
		urlClickLuaList.Add(clb);
	}

	[NoToLuaAttribute]
	public void addUrlClickFuntion(TextFieldUrlClickFun value)
	{
		checkListener();
		addClickFuntion(onUrlClick);
		
		if(urlClickCList.IndexOf(value) == -1)
			urlClickCList.Add(value);
	}

	public void removeUrlClickFuntion(LuaTable table,LuaFunction fun)
	{
		// Only the first matching pair is removed.
		for(int i=0;i<urlClickLuaList.Count;i++)
		{
			if(urlClickLuaList[i].table == table && urlClickLuaList[i].fun == fun)
			{
				urlClickLuaList.RemoveAt(i);
				return;
			}
		}
	}

	[NoToLuaAttribute]
	public void removeUrlClickFuntion(TextFieldUrlClickFun value)
	{
		int index = urlClickCList.IndexOf(value);
		if(index != -1)
			urlClickCList.RemoveAt(index);
	}

	/**
	 * 鼠标指向字段
	 * */
	public string getUrlByMousePos()
	{
		Vector3 mP = Input.mousePosition;
		Vector3 v = new Vector3(mP.x, mP.y, 0);
		
		// The screen position, flattened to z 0, is turned into a world point through the UI
		// camera and then looked up on the label.
		Vector3 worldP = UICamera.mainCamera.ScreenToWorldPoint(v);
		
		string urlTmp = ((UILabel)widget).GetUrlAtPosition(worldP);
		
		// An empty or missing URL is reported as null.
		if(urlTmp != null && urlTmp.Length>0)
		{
			return urlTmp;
		}
		return null;
	}

	private void onUrlClick(GameObject go)
	{
		Vector3 mP = Input.mousePosition;
		Vector3 v = new Vector3(mP.x, mP.y, 0);
		
		Vector3 worldP = UICamera.mainCamera.ScreenToWorldPoint(v);
		
		string url = ((UILabel)widget).GetUrlAtPosition(worldP);
		
		// Clicks outside any URL notify no listener.
		if(url != null && url.Length>0)
		{
			int i;
			for(i=0;i<urlClickCList.Count;i++)
			{
				urlClickCList[i](url);
			}
			
			for(i=0;i<urlClickLuaList.Count;i++)
			{
				urlClickLuaList[i].fun.Call(urlClickLuaList[i].table,url);
			}
		}
	}

	public Vector2 lastPrintedSize(string str)
	{
		((UILabel)widget).UpdateNGUIText();
		return ((UILabel)widget).lastPrintedSize(str);
	}

	public Vector2 printedSize
	{
		get
		{
			((UILabel)widget).UpdateNGUIText();
			return ((UILabel)widget).printedSize;
		}
	}

	public void updateNGUIText()
	{
		((UILabel)widget).UpdateNGUIText();
	}
	
	[NoToLuaAttribute]
	public override System.Type getPoolType()
	{
		return typeof(TextField);
	}
	
	[NoToLuaAttribute]
	public override void doWhenReturnPool()
	{
		base.doWhenReturnPool();

		if(mainContent != null)
			mainContent.name = "TextField";
		
		_text = "";
		
		// Size, text, font size, color, spacing, overflow and effect distance go back to defaults,
		// and effect style and gradient are reset through their setters. updateState then pushes
		// the result to the label.
		_w = 100;
		_h = 30;
		_fontSize = 20;
		_color = Color.white;
		_maxLineCount = 0;
		_spacingX = 0;
		_spacingY = 0;
		_overflowMethod = UILabel.Overflow.ClampContent;
		effectStyle = 0;
		applyGradient = 0;
		_effectDistanceX = 0;
		_effectDistanceY = 0;
		updateState();
	}

	public Vector2 localSize
	{
		get
		{
			return ((UILabel)widget).localSize;
		}
	}
	
	private void updateState()
	{
		if(widget != null)
		{
			((UILabel)widget).text = _text;

			// A non-empty color string takes priority over _color.
			if(_colorStr != null && _colorStr != "")
			{
				this.colorStr = _colorStr;
			}else
			{
				this.color = _color;
			}
			
			((UILabel)widget).keepCrispWhenShrunk = UILabel.Crispness.Never;
			
			((UILabel)widget).transform.localScale = Vector3.one;
			
			/* box Col会改变 */
			((UILabel)widget).fontSize = _fontSize;
			((UILabel)widget).overflowMethod = _overflowMethod;
			((UILabel)widget).bitmapFont = MyUISettings.instance.getFontByName(_fontName);
			((UILabel)widget).maxLineCount = _maxLineCount;
			((UILabel)widget).spacingX = _spacingX;
			((UILabel)widget).spacingY = _spacingY;
            ((UILabel)widget).effectDistance = new Vector2( _effectDistanceX, _effectDistanceY);

			// The stored pivot is assigned again after the label settings change.
			pivot = _pivot;
			
			// The collider is only recentered in the resizing overflow modes, where the label size
			// follows the text.
			if(_overflowMethod == UILabel.Overflow.ResizeFreely
			||_overflowMethod == UILabel.Overflow.ResizeHeight)
			    resetzBoxPos();
		}
	}

	protected override void resetzBoxPos()
	{
		if(box != null)
		{
			// The box center is offset from the pivot toward the middle of the label. For example,
			// width 100, height 30 and TopLeft give (50, -15, 0), while Center keeps it at the
			// origin.
			switch(_pivot)
			{
			case UIWidget.Pivot.Bottom:
				box.center = new Vector3(0,height/2,0);
				break;
			case UIWidget.Pivot.BottomLeft:
				box.center = new Vector3(width/2,height/2,0);
				break;
			case UIWidget.Pivot.BottomRight:
				box.center = new Vector3(-width/2,height/2,0);
				break;
			case UIWidget.Pivot.Center:
				box.center = new Vector3(0,0,0);
				break;
			case UIWidget.Pivot.Left:
				box.center = new Vector3(width/2,0,0);
				break;
			case UIWidget.Pivot.Right:
				box.center = new Vector3(-width/2,0,0);
				break;
			case UIWidget.Pivot.Top:
				box.center = new Vector3(0,-height/2,0);
				break;
			case UIWidget.Pivot.TopLeft:
				box.center = new Vector3(width/2,-height/2,0);
				break;
			case UIWidget.Pivot.TopRight:
				box.center = new Vector3(-width/2,-height/2,0);
				break;
			default:
				break;
			}
		}
	}


	/**
	 * 文本显示方式
		*/
	public UILabel.Overflow overflowMethod
	{
		set { 
			_overflowMethod = value;
			// Unlike the spacing and line count setters, this reruns updateState, which also
			// recenters the collider for the resizing modes.
			updateState();
		}
	}

	/**
	 * 最大行数
	 */
	public int maxLineCount
	{
		set { 
			_maxLineCount = value;
			if(widget != null)
			{
				((UILabel)widget).maxLineCount = _maxLineCount;
			}
		}
	}

	/**
	 * 每个字母的水平间隔
	 */
	public int spacingX
	{
		set
		{
			_spacingX = value;
			if(widget != null)
			{
				((UILabel)widget).spacingX = _spacingX;
			}
		}
	}

	/**
	 * 每个字母的垂直间隔
	 */
	public int spacingY
	{
		set
		{
			_spacingY = value;
			if(widget != null)
			{
				((UILabel)widget).spacingY = _spacingY;
			}
		}
	}

	/**
	 *文字内容
	 */
	public string text
	{
		set{
			_text = value;
			updateState();
		}
		get{
			return _text;
		}
	}

	//字体名称
	public string fontName
	{
		set
		{
			// A null or empty name falls back to the default font, and the label is only updated
			// when the name actually changes.
			value = string.IsNullOrEmpty(value) ? "heiti_font" : value;
			if (_fontName != value)
			{
				_fontName = value;
				updateState();
			}
		}
		get
		{
			return _fontName;
		}
	}

	/**
	 *字体大小
	 */
	public int fontSize
	{
		set
		{
			_fontSize = value;
			updateState();
		}
	}
	/**
	 * 效果样式
	 * 0 None 
	 * 1 Shadow 
	 * 2 Outline
	 * 3 Outline8
	 */
	public int effectStyle
	{
		set
		{
			_effectStyle = value;
			if(widget != null)
			{
				// Values outside 0 to 3 are stored but leave the label's effect as it is.
				switch(value)
				{
				case 0:
					((UILabel)widget).effectStyle = UILabel.Effect.None;
					break;
				case 1:
					((UILabel)widget).effectStyle = UILabel.Effect.Shadow;
					break;
				case 2:
					((UILabel)widget).effectStyle = UILabel.Effect.Outline;
					break;
				case 3:
					((UILabel)widget).effectStyle = UILabel.Effect.Outline8;
					break;
				default:
					break;
				}
			}
		}
	}

	/**
	 * 是否启用渐变。
	 */
	public int applyGradient
	{
		set
		{
			// Only 1 turns the gradient on; any other value turns it off.
			_applyGradient = value;
			((UILabel)widget).applyGradient = value==1;
		}
	}

	//渐变顶部颜色
	public virtual string gradientTop
	{
		set
		{
			if(_gradientTop == value)return;
			_gradientTop = value;
			if(widget != null)
			{
				// An empty value resets the top color to white.
				if(_gradientTop == null || _gradientTop.Length == 0)
				{
					((UILabel)widget).gradientTop = Color.white;
					return;
				}
				
				// The string is parsed as a decimal number that packs alpha, red, green and blue
				// bytes from high to low. For example, 4294901760 is 0xFFFF0000, which gives
				// opaque red.
				uint i = uint.Parse(_gradientTop);
				
				float aa = (float)((i & 0xff000000) >> 24)/255;
				float rr = (float)((i & 0x00ff0000) >> 16)/255;
				float gg = (float)((i & 0x0000ff00) >> 8)/255;
				float bb = (float)((i & 0x000000ff))/255;
				
				Color c = new Color(rr,gg,bb,aa);
				((UILabel)widget).gradientTop = c;
			}
		}
	}

	//渐变底部颜色
	public virtual string gradientBottom
	{
		set
		{
			if(_gradientBottom == value)return;
			_gradientBottom = value;
			if(widget != null)
			{
				// Decoded the same way as gradientTop; an empty value resets the bottom color to
				// white.
				if(_gradientBottom == null || _gradientBottom.Length == 0)
				{
					((UILabel)widget).gradientBottom = Color.white;
					return;
				}
				
				uint i = uint.Parse(_gradientBottom);
				
				float aa = (float)((i & 0xff000000) >> 24)/255;
				float rr = (float)((i & 0x00ff0000) >> 16)/255;
				float gg = (float)((i & 0x0000ff00) >> 8)/255;
				float bb = (float)((i & 0x000000ff))/255;
				
				Color c = new Color(rr,gg,bb,aa);
				((UILabel)widget).gradientBottom = c;
			}
		}
	}
	
	/**
	 * 颜色字符串 16进制
	 */
	public virtual string effectColorStr
	{
		set
		{
			if(_effectColorStr == value)return;
			_effectColorStr = value;
			if(widget != null)
			{
				// An empty value resets the effect color to black; otherwise the string is decoded
				// as in gradientTop.
				if(_effectColorStr == null || _effectColorStr.Length == 0)
				{
					((UILabel)widget).effectColor =Color.black;
					return;
				}
				
				uint i = uint.Parse(_effectColorStr);
				
				float aa = (float)((i & 0xff000000) >> 24)/255;
				float rr = (float)((i & 0x00ff0000) >> 16)/255;
				float gg = (float)((i & 0x0000ff00) >> 8)/255;
				float bb = (float)((i & 0x000000ff))/255;
				
				Color c = new Color(rr,gg,bb,aa);
				((UILabel)widget).effectColor = c;
			}
		}
	}
	
	/**
	 * 设置描边距离
	 */
	public void setEffectDistance(float vx,float vy)
	{
		// Stored so that updateState puts the same distance back whenever it reapplies the label
		// settings.
		_effectDistanceX = vx;
		_effectDistanceY = vy;
		if(widget != null)
		{
			((UILabel)widget).effectDistance = new Vector2(vx,vy);
		}
	}
}
