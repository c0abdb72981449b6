/*
 * Builds a soft-clipped NGUI panel with a drag collider and a child container, and scrolls that
 * container along one axis by following the pointer. A press records the pointer and container
 * positions and starts a frame timer that keeps the container at its start position plus the
 * pointer travel. Release stops the timer, treats travel under 2 units as a click, then eases the
 * container back inside the range from minPos to maxPos. That range is measured lazily from the
 * container bounds and cached until resetSize clears it. When the drag type equals Horizontal the
 * y axis is used, otherwise x.
 */
using System;
using UnityEngine;

public class DragContainer : DisplayObject
{

	public static int Horizontal = 1;
	public static int Vertical = 2;
	
	protected UIPanel _uiPanel;
	protected Vector4 _rect;
	protected int _dragType;
	protected BoxCollider dragcollider;
	
	protected float startMousePos;
	protected float startContainerPos;
	
	protected GameObject _container;
	protected float _offsetX;
	protected float _offsetY;

	/// <summary>
	/// -1 marks a limit as not yet measured; the minPos and maxPos getters call updateSize when
	/// they see it.
	/// </summary>
	protected float _minPos = -1;
	protected float _maxPos = -1;
	
	protected bool _dragable = true;
	
	

	public DragContainer (GameObject go, Vector4 rect, int dt) : base(go)
	{
		this._rect = rect;
		this._dragType = dt;
		
		this.buildShowItem();
	}

	public override void dispose ()
	{
		base.dispose ();

		// Removes all three frame callbacks so no timer keeps moving the container after disposal.
		FrameTimerManager.getInstance().removeCallback(onBackPos);
		FrameTimerManager.getInstance().removeCallback(onEnterFrame);
		FrameTimerManager.getInstance().removeCallback(onBackPostion);
	}
	

	protected override void buildShowItem()
	{
		base.buildShowItem();


		_uiPanel = content.AddComponent<UIPanel>();
		_uiPanel.clipping = UIDrawCall.Clipping.SoftClip;
		_uiPanel.clipSoftness = new Vector2(2f, 2f);
		_uiPanel.clipOffset = Vector2.zero;
		
		_uiPanel.anchorOffset = false;
		_uiPanel.widgetsAreStatic = false;
		_uiPanel.baseClipRegion = _rect;
		
		content.AddComponent<UIScrollView>();
		dragcollider = content.AddComponent<BoxCollider>();

		BoxCollider c = dragcollider;
		// The collider covers the clip region: rect z and w give its width and height, x and y its
		// center.
		c.size = new Vector3(_rect.z, _rect.w, 0);
		c.center = new Vector3(_rect.x, _rect.y, 0);

		UIEventListener.Get(content).onPress = this.onPress;
		
		_container = UICreate.createGameObject(content);
		_container.transform.localPosition =new Vector3(_offsetX, _offsetY, 0);
	}

	public GameObject container
	{
		get
		{
			return _container;
		}
	}


	public void setOffsetPos(float ox, float oy)
	{
		_offsetX = ox;
		_offsetY = oy;
		
		if(_container != null)
		{
			_container.transform.localPosition = new Vector3(_offsetX, _offsetY, 0);
		}
	}

    /// <summary>
    /// Call after the container content changes, so the next bound check measures the bounds again.
    /// </summary>
    public void resetSize()
    {
        _minPos = -1;
        _maxPos = -1;
    }

	protected virtual void updateSize()
	{
		UIBounds b = UICreate.caculateBounds ( _container.transform);
		
		float w = b.max.x - b.min.x;
		float h = b.max.y - b.min.y;
		
		
		// Example on the y axis: offset 0, content height 500 and clip height 300 give the range 0
		// to 200; content only 200 high gives 0 to 0, so the container always returns to the
		// offset.
		if(_dragType == Horizontal)
		{
			_minPos = _offsetY;
			_maxPos = Math.Max(_offsetY, _offsetY +  h - _rect.w);
		}
		else
		{
			_minPos = _offsetX;
			_maxPos = Math.Max(_offsetX, _offsetX + w - _rect.z);
		}
	}
	
	protected float minPos
	{
		get
		{
			if(_minPos == -1)
			{
                updateSize();
			}
			
			return _minPos;
		}
	}
	
	protected float maxPos
	{
		get
		{
			if(_maxPos == -1)
			{
				updateSize();
			}
			
			return _maxPos;
		}
	}

	private void onPress(GameObject go, bool state)
	{
		if(state)
		{
			startMousePos = getMousePos();
			startContainerPos = getCurContainerPos();
			
			// The easing timer is removed so it does not fight the pointer-driven position during
			// the drag.
			FrameTimerManager.getInstance().add("Drag", 0.01f, onEnterFrame);//启动精度高的（移动流畅）
			FrameTimerManager.getInstance().removeCallback(onBackPos);
			FrameTimerManager.getInstance().removeCallback(onBackPostion);

		}
		else
		{
			FrameTimerManager.getInstance().removeCallback(onEnterFrame);
			
			// Uses container travel since the press, not pointer travel, so a press that moved the
			// content less than 2 units counts as a click.
			if(Math.Abs(getCurContainerPos() - startContainerPos) < 2)
			{
				checkClick();
			}
			
			
			checkPosFix();
		}
	}

	protected virtual void checkClick()
	{
		
	}
	
	private void onEnterFrame(float deltaTime =0)
	{
		// Computed from the press point rather than summed per-tick deltas, so skipped ticks cause
		// no drift.
		float pos = getMousePos() - startMousePos + startContainerPos;
		
		setCurContainerPos(pos);
		
	}
	
	protected void checkPosFix()
	{
		float pos = getCurContainerPos();
		float re = -1;
		
		if(pos < minPos)
		{
			re = minPos;
		}
		else if(pos > maxPos)
		{
			re = maxPos;
		}
		
		if(re != -1)
		{
			gotoTargetPos(re);
		}
	}

	//同步
	private void gotoTargetPos(float pos)
	{
		_targetPos = pos;

        // Skips scheduling after disposal, because dispose has already removed this callback.
        if (!isDispose)
        {//启动精度高的（移动流畅）
            FrameTimerManager.getInstance().add("onBackPostion", 0.01f, onBackPostion);
        }

	}
	
	private float _targetPos;
	
	private void onBackPostion(float deltaTime = 0)
	{
		bool stop = false;
		
		float curPos = getCurContainerPos();
		// Each tick closes 15 percent of the remaining gap: from 0 toward 100 it goes to 15, then
		// 27.75, and once within 2 it snaps to the target and removes itself.
		if(Math.Abs(curPos - _targetPos) < 2)
		{
			stop = true;
			
			setCurContainerPos(_targetPos);
		}
		else
		{
			curPos = (_targetPos - curPos) * 0.15f + curPos;
			setCurContainerPos(curPos);
		}
		
		if(stop)
		{
			FrameTimerManager.getInstance().removeCallback(onBackPostion);
		}
	}
	
	
	private void onBackPos(float deltaTime=0)
	{
		
	}
	
	

	//-------------

	public bool dragable
	{
		get
		{
			return _dragable;
		}
		set
		{
			// The collider is what receives presses, so turning it off stops new drags without
			// removing the listener.
			_dragable = value;
			
			if(dragcollider != null)
			{
				dragcollider.enabled = _dragable;
			}
		}
	}
	
	protected float getMousePos()
	{
		if(_dragType == Horizontal)
		{
			return Input.mousePosition.y;
		}
		
		return Input.mousePosition.x;
		
	}
	
	protected virtual void setCurContainerPos(float val)
	{
		if(_dragType == Horizontal)
		{
			_container.transform.localPosition = new Vector3(_offsetX, val, 0);
			
		}
		else
		{
			_container.transform.localPosition = new Vector3(val, _offsetY, 0);
		}
	}
	
	protected float getCurContainerPos()
	{
		if(_dragType == Horizontal)
		{
			return _container.transform.localPosition.y;
		}
		
		return _container.transform.localPosition.x;
		
	}
}
