/*
 * Shows a texture loaded by URL through LoadManager. After loading it sizes the texture, tints it,
 * and may give it its own material for hue, saturation and brightness or a round or shaped mask,
 * then notifies the C# callback and each registered Lua callback. setUrl first releases the held
 * resource and removes the pending load's callback. Mask settings made before the texture arrives
 * are stored and applied in onImageLoaded. Returning to the pool resets the widget, releases the
 * resource and disposes the Lua callback tables.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

public class Image:SimpleComponent
{
	TextureLoadParam res;
	string _url;

	protected List<LuaCallBack> loadCompleteLuaList;
	
	UIBasicSprite.Type _imgType;
	public bool resetBgSize;

	[NoToLuaAttribute]
	public ImageCallback callBack;

	//圆形处理
	private int roundSize;		//是否进行圆形处理
	private Vector4 showRadius;
	private Vector4 showCenter;
	private Rect imgRect = new Rect(0,0,1,1);

	public Image(GameObject go): base(go)
	{
		// buildShowItem runs before the Lua callback list is created, so it must not use that
		// list.
		buildShowItem();
		loadCompleteLuaList = new List<LuaCallBack>();
	}

	protected override void buildShowItem()
	{
		base.buildShowItem();
		
		mainContent.name = "Image";
		//有父节点
		if (widget == null)
		{
			// A UITexture is added only when the base did not already provide a widget; it then
			// gets a centre pivot and the Simple type.
			widget = mainContent.AddComponent<UITexture>();
			pivot = UIWidget.Pivot.Center;
			//默认显示
			_imgType = UIBasicSprite.Type.Simple;
		}
	}

	public int imgTypeNum{
		set{
			// Maps 1 to 5 to Simple, Advanced, Filled, Sliced and Tiled. Any other value keeps the
			// previous type but still writes it back to the widget.
			switch(value)
			{
				case 1:
				_imgType = UIBasicSprite.Type.Simple;
				break;
				case 2:
				_imgType = UIBasicSprite.Type.Advanced;
				break;
				case 3:
				_imgType = UIBasicSprite.Type.Filled;
				break;
				case 4:
				_imgType = UIBasicSprite.Type.Sliced;
				break;
				case 5:
				_imgType = UIBasicSprite.Type.Tiled;
				break;
			}
			(widget as UITexture).type = _imgType;
		}
	}

	protected override void onPress(GameObject go, bool state)
	{
		base.onPress(go,state);
	}

	[NoToLuaAttribute]
    public override System.Type getPoolType()
	{
		return typeof(Image);
	}

	public void setUrl(string url)
	{
		// Uses a default load priority of 98.
		setUrl (url, 98);
	}

	public string url {
		get {
			return this._url;
		}
	}

	public void setUrl(string url,int priority)
	{
		setUrl (url, priority, false);
	}

	public void setUrl(string url,int priority, bool isReal)
	{
		
		// Because clearRes also resets roundSize, call setRoundSize after setUrl if the mask
		// should survive the load.
		clearRes(false);
		_url = url;
		if (_url != null) {
			LoadManager.getInstance().LoadImg(_url,onImageLoaded,null,null,null,priority, 30, false, isReal);
		}
	}

	public void setUVRect(Vector4 vec)
	{
		// x and y become the offset, w the width and z the height. The rect is applied again after
		// each load.
		imgRect.Set(vec.x,vec.y,vec.w,vec.z);
		if(widget!=null)
		{
			(widget as UITexture).uvRect = imgRect;
		}
	}

	public void addLoadCompleteFun (LuaTable table, LuaFunction fun) {
		// A repeated pair of table and function is ignored, so each callback runs once per load.
		for (int i = 0; i < loadCompleteLuaList.Count; i++) {
			if (loadCompleteLuaList [i].table == table && loadCompleteLuaList [i].fun == fun) {
				return;
			}
		}
		LuaCallBack lcb = new LuaCallBack ();
		lcb.table = table;
		lcb.fun = fun;
		loadCompleteLuaList.Add (lcb);
	}

	public void removeLoadCompleteFun(LuaTable table, LuaFunction fun)
	{
		for (int i = 0; i < loadCompleteLuaList.Count; i++) {
			if (loadCompleteLuaList [i].table == table && loadCompleteLuaList [i].fun == fun) {
				this.loadCompleteLuaList.RemoveAt (i);
				// Only the first matching entry is removed.
				break;
			}
		}
	}
	
	void onImageLoaded(LoadRequest lr,object obj)
	{
        // If the GameObject is already gone, the load result is ignored.
        if(LuaUtil.isNull(mainContent)) return;

		res = LoadManager.getInstance().getResource(lr,"Image") as TextureLoadParam;
		(widget as UITexture).mainTexture = res.texture2d;

		// With no size set, the texture's native pixel size is adopted and the scale is applied
		// again.
		if(_w==0 && _h == 0)
		{
			(widget as UITexture).MakePixelPerfect();
			_w = widget.width;
			_h = widget.height;
			this.setSacle(_scaX,_scaY,_scaZ);
		}
		else if(resetBgSize)
		{
			//无界面市场展示 高度 不变 ，宽度根据比例调整
			// 无界面市场 高度
			_h = MainWinDefine.V_height;
			// Height is fixed to MainWinDefine.V_height and width keeps the texture's aspect
			// ratio; for example, height 720 with a 1024×512 texture gives width 1440.
			_w = (int)(_h * ((res.texture2d.width*1.0f) / res.texture2d.height));
			this.SetDimensions(_w,_h);
		}
		else
		{
			this.SetDimensions(_w,_h);
		}

		(widget as UITexture).uvRect = imgRect;
		(widget as UITexture).color = _color*PlayerData.getInstance().phpData.color;
		// When the flag is 1, a new material built from the widget shader carries hue, saturation
		// and brightness. A stored mask gets its aspect ratio (showRadius.w) refreshed from the
		// widget size.
		if(PlayerData.getInstance().phpData.no_func_open_tips == 1)
		{
			Material mat = new Material(widget.shader);
			mat.mainTexture = res.texture2d;
			(widget as UITexture).material = mat;
			Material m = (widget as UITexture).material;
			if(m!=null){
				m.SetInt("_Hue", PlayerData.getInstance().phpData.hue);
				m.SetFloat("_Saturation", PlayerData.getInstance().phpData.saturation);
				m.SetFloat("_Bright", PlayerData.getInstance().phpData.bright);
				if(roundSize == 1)
				{
					showRadius.w = (float)widget.width/widget.height;
					m.SetColor("_showRadius", showRadius);
					m.SetColor("_showCenter", showCenter);
				}
			}
		}
		else
		{
			if(roundSize == 1){
				// Reapplies the mask stored by an earlier setRoundSize: showRadius.x holds the
				// type, z the radius, and showCenter x and y the centre.
				setRoundSize((int)showRadius.x, showCenter.x, showCenter.y, showRadius.z);
			}
			else
			{
				(widget as UITexture).material = null;
			}
		}
	
		//调用回调
		if (callBack != null) {
			callBack(this);	
		}
		
		for (int i = 0; i < loadCompleteLuaList.Count; i++) {
			// Each Lua callback receives its own table and the GameObject.
			loadCompleteLuaList [i].fun.Call(loadCompleteLuaList [i].table, mainContent);
		}
	}

	public void clearRes(bool removeNow = false)
	{
		if (res != null) {
			LoadManager.getInstance ().returnResource (res, "Image", removeNow);
			res = null;
		}
		//只回收ture ，false资源没有加载线程，不用移除
		if (_url != null) {
			LoadManager.getInstance().removeLoad (_url, onImageLoaded);
			_url = null;
		}
		(widget as UITexture).mainTexture = null;
		// Clearing drops the mask flag, so a mask has to be set again after each clear.
		roundSize = 0;
	}
	
	public void setShader(string str)
	{
		if((widget as UITexture) != null)
		{
			(widget as UITexture).shader = Shader.Find(str);
		}
	}

	public void setRoundSize (int type, float centerX, float centerY, float r) {//type 1 椭圆， type 2 六边形
		// With a loaded resource and a widget, the mask material is built at once, using the
		// texture's ratio if the widget has no size yet. Otherwise only the vectors are stored,
		// with ratio 1, for onImageLoaded to use.
		roundSize = 1;
		if( res != null)
		{
            if (widget != null)
            {
				//当图片未加载出来的时候，别的接口使用setRoundSize 需要传入一个默认的宽高比，以供图片加载出来之后重新修改
				if(widget.width == 0 || widget.height == 0)
				{
					showRadius = new Vector4 (type, 0, r, (float)res.texture2d.width/res.texture2d.height);
					showCenter = new Vector4(centerX,centerY,0,1);
				}
				else
				{
					showRadius = new Vector4 (type, 0, r, (float)widget.width/widget.height);
					showCenter = new Vector4(centerX,centerY,0,1);
				}

				Material mat = new Material(widget.shader);
				mat.mainTexture = res.texture2d;
				if(mat != null)
				{
					mat.SetColor("_showRadius", showRadius);
					mat.SetColor("_showCenter", showCenter);
				}
				(widget as UITexture).mainTexture = null;//解决shader_variant.cpp line 265 ，这个其实是材质的bug 但是没有空的材质球
				(widget as UITexture).material = mat;
				widget.Update();
				return;
			}
			showRadius = new Vector4 (type, 0, r, 1);
			showCenter = new Vector4(centerX,centerY,0,1);
		}
		else
		{
			showRadius = new Vector4 (type, 0, r, 1);
			showCenter = new Vector4(centerX,centerY,0,1);
		}
	}

	/// <summary>
	/// Resets the widget to a full UV rect, the default transparent shader and the Simple type,
	/// with no texture or material. It then disposes each Lua callback table while emptying the
	/// list.
	/// </summary>
	[NoToLuaAttribute]
	public override void doWhenReturnPool()
	{
		if((widget as UITexture) != null)
		{
			imgRect = new Rect(0,0,1,1);
			(widget as UITexture).uvRect = new Rect(0,0,1,1);
			(widget as UITexture).shader = Shader.Find("Unlit/Transparent Colored");
		}
		base.doWhenReturnPool();
		if(mainContent!=null) 
		{
			mainContent.name = "Image";
		}
		roundSize = 0;
		_imgType = UIBasicSprite.Type.Simple;
		((UIBasicSprite)(widget as UITexture)).type = UIBasicSprite.Type.Simple;
		clearRes(false);
		(widget as UITexture).mainTexture = null;
		(widget as UITexture).material = null;
		resetBgSize = false;
		
		callBack = null;		
		while (loadCompleteLuaList.Count > 0) {
			loadCompleteLuaList [0].table.Dispose ();
			loadCompleteLuaList.RemoveAt (0);
		}
	}
}
