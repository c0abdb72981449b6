/*
 * Base for UI windows. On Start it builds a content panel with an optional background, close
 * button and click-catching mask, then shows any data handed in earlier, and reapplies depth after
 * a 0.05 s delay. setShowData only stores data until Start has run; after that, every call reaches
 * doShowData. updateWindowDepth pushes the window back in z by zIndex and gives each nested
 * UIPanel a depth above the content panel, offsetDepth per level. Closing goes through a
 * WIN_SHOW_HIDE message rather than destroying directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class Window : MonoBehaviour, IWindow
{
	protected int offsetDepth = 10;
	
	protected AtlasImage btnClose;
	protected AtlasImage winBg,   bd;
	protected AtlasImage titleSp;
	protected UIPanel  contentPanel;
	protected bool _isModel = true;
	protected bool _showBlackMask;
	protected int _childIndex;
	private bool _isShow;
			    
	// 点击窗口是否关闭
	protected bool _isClickClose = false;
	
	protected int _depth=0;
	protected int _zIndex=0;
	public string winName {
		get{return this.gameObject.name;}
		set{
			this.gameObject.name=value;			
		}
	}	
	
	private bool isStart = false;
    protected GameObject content = null;
    protected Dictionary<string, UIComponent> skinItems;
	protected object _data = null;
	void Start()
    {
        buildShowItem();
        isStart = true;
		// Data set before Start was only stored, so it is shown now that the items exist.
		setShowData(_data);
        // Reapplying depth after the delay gives panels added during building or doShowData their
        // nested depths.
        FrameTimerManager.getInstance().delayCall(0.05f,onDelayUpdateDepth);        
    }
    protected void buildFromSkin(UIBaseSkin skin)
    {
        skinItems = new Dictionary<string, UIComponent>();
        skin.buildSkin(gameObject, skinItems);
    }
    
	private void onDelayUpdateDepth(float deltaTime = 0f)
	{		
		updateWindowDepth(_depth, _zIndex);
	}
    
    
	public void setShowData(object val)
	{
		_data = val;
		if(isStart)
		{
			doShowData(val);
		}
	}
	protected virtual void doShowData(object val)
	{
		
	}

    // image 的 float 值被强行取整
    protected virtual void buildShowItem()
    {        
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        gameObject.transform.localPosition = Vector3.zero;        
        content = UICreate.createGameObject(this.gameObject);
        content.transform.localScale = new Vector3(1, 1, 1);
        content.transform.localPosition = Vector3.zero;        
        contentPanel = content.AddComponent<UIPanel>();
		contentPanel.depth = _depth;
		contentPanel.startingRenderQueue = _depth;
		contentPanel.renderQueue = UIPanel.RenderQueue.StartAt;
        content.transform.localPosition = new Vector3(0, 0, 0);
        content.transform.localScale = new Vector3(1, 1, 1);
        if (_showBg)
        {
            winBg = UICreate.createUIAtlasImage(content, bgAtlas, bgSprite, 0, 0, 0, 0);
            winBg.setDepth(-1);
            winBg.SetDimensions(winWidth, winHeight);
        }
		if(_showClose)
        {
		    btnClose = UICreate.createUIAtlasImage(content,"common_atlas_1","ui_common_btn_gb",0,0,0,0);
            btnClose.SetDimensions(28, 31);
            btnClose.addClickFuntion(onClose);
            // The close button sits near the top right: at 1024 by 680 it lands at (412, 295).
            btnClose.setLocation(winWidth / 2 - 100, winHeight / 2 - 45);
            btnClose.depth = 3;
        }
        // checkUpdateComplete == 1 为在首次加载界面之后，防止已经使用遮罩
        if (isModel && AutoUpdateManager.getInstance().isUpdateEnd == 1 )
        {
		    bd = UICreate.createUIAtlasImage(content, maskBgAtlas, maskBgSprite, 0, 0, 0, 0);
            bd.setDepth(-10);
            // This 4000 by 4000 mask at depth -10 lies under everything and catches clicks outside
            // the window; OnWindowPress hides only when _isClickClose is set.
            bd.SetDimensions(4000, 4000);
			bd.alpha = maskBgAlpha;
		    bd.addClickFuntion(OnWindowPress);
        }
    }	
	
	protected virtual void onClose(GameObject go)
	{
		hide();				
	}
	
	protected void hide()
	{
		// Hiding sends WIN_SHOW_HIDE with 2 and this GameObject's name, while
		// CreateRoleSceneController shows its loading screen with 1.
		MsgUtil.callFunc("WIN_SHOW_HIDE", WinParam.getWinParam(this.gameObject.name, 2));
	}
	
	protected virtual void OnWindowPress(GameObject go)
	{
		if (_isClickClose)
		{
			hide();
		}
	}

	public void initTitle(string uiatleName, string spName,float posx,float posy,int w,int h)
	{
		if (titleSp == null)
		{
			// The title image is created once and reused, so later calls only move it and change
			// its sprite.
			titleSp = UICreate.createUIAtlasImage(content,null,null,0,0,0,0);
		}
		titleSp.setLocation(posx, posy);	
		titleSp.setDepth(3);
		titleSp.setAltas(uiatleName, spName);
		titleSp.SetDimensions(w,h);
	}

	public virtual bool isFullSizeWin
	{
		get
		{
			return false;
		}
	}
	
	public virtual int windowDepth
	{
		get
		{
			return _depth;
		}
	}

	public virtual bool showBlackMask
	{
		get
		{
			return _showBlackMask;
		}
	}
	
	public virtual bool isModel
	{
		get
		{
			return _isModel;
		}
	}
	
	public virtual void setBlackMaskFun(bool value)
	{
		if( bd!=null )
			bd.setEnable(value);
	}
	
	public virtual void dispose()
	{
		// The transform goes back through WindowMananger.returnToPool before the GameObject is
		// destroyed.
		WindowMananger.getInstance().returnToPool(transform);
		Destroy(this.gameObject);	
	}

    public void updateWindowDepth(int depth, int zIndex)
    {
		_depth=depth;
		_zIndex=zIndex;
		if (contentPanel != null)
		{
			// Each zIndex step moves the window 500 further back: zIndex 0 sits at z -200 and
			// zIndex 2 at -1200.
			gameObject.transform.localPosition = new Vector3(0, 0, -200 - 500 * zIndex);
			contentPanel.depth = _depth;
			contentPanel.startingRenderQueue = _depth;
			contentPanel.renderQueue = UIPanel.RenderQueue.StartAt;
			UIPanel[] panels = this.gameObject.GetComponentsInChildren<UIPanel>();
			for (int i = 0; i < panels.Length; i++)
			{
				if (panels[i] != contentPanel)
				{
					UIPanel panel = panels[i];
					int depth1 = 1;
					UIRect parent = panel.parent;
					// Walks UIRect parents up to contentPanel, counting each panel reached above
					// the direct parent, contentPanel included. With _depth 100, a panel directly
					// under contentPanel gets 110, and one inside a panel under contentPanel gets
					// 120.
					while (parent != contentPanel && parent != null)
					{
						parent = parent.parent;
						if (parent is UIPanel)
						{
							depth1++;
						}
					}
					// Start and render queue use the same value, so nested panels draw after the
					// content panel in nesting order.
					panel.depth = _depth + offsetDepth * depth1;
					panel.startingRenderQueue = _depth + offsetDepth * depth1;
					panel.renderQueue = UIPanel.RenderQueue.StartAt;
				}
			}
		}
    }



	protected int _layer = 3500;
	public int layer
	{
		get { return _layer; }
	}
	public int childIndex
	{
	    get {
	        return _childIndex;
	    }
	    set{
			_childIndex = value;
	    }
	}
	
	public List<PreLoadData> getPreLoadList()
	{
		return null;
	}
	
	public virtual bool setHasBlackMask
	{
		get
		{
			return true;
		}
	}


	protected string bgAtlas ="common_atlas_1";
	protected string bgSprite = "ui_common_widget_05";
	protected string maskBgAtlas = "common_atlas_1";
    protected string maskBgSprite = "ui_common_zhezhao";
    protected bool _showClose = true;
    protected bool _showBg = true;

	protected int winWidth = 1024;
    protected int winHeight = 680;
    protected float maskBgAlpha = 0.7f;
}
