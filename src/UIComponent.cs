/*
 * Pooled UI element that keeps a size, a color with a gray mode, and a PoolConnect component
 * linking its GameObject back to it. Returning it to the pool resets its tween, transform, parent
 * and gray state, and dispose runs that same reset.
 */
using System;
using LuaInterface;
using UnityEngine;

public class UIComponent : DisplayObject, IPoolable
{
	protected UnityEngine.Color _color = UnityEngine.Color.white;

	protected int _w = 100;

	protected int _h = 30;

	protected PoolConnect pc;

	protected bool _isPool = true;

	protected bool _isDispose;

	protected bool _isTweenState;

	protected bool isGray;

	protected UnityEngine.Color oldColor = UnityEngine.Color.white;

	public UIComponent(GameObject go) : base(go)
	{
	}

	[NoToLuaAttribute]
	public void setReturnTime()
	{
		this.returnTime = Time.realtimeSinceStartup;
	}

	private float returnTime;

	[NoToLuaAttribute]
	public bool checkGetInternval()
	{
		return Time.realtimeSinceStartup - this.returnTime > 0.5f;
	}

	[NoToLuaAttribute]
	public bool isPoolDispose
	{
		get
		{
			return this._isDispose;
		}
	}

	[NoToLuaAttribute]
	public bool isTweenState
	{
		get
		{
			return this._isTweenState;
		}
		set
		{
			this._isTweenState = value;
		}
	}

	/// <summary>
	/// Also pushes the flag into the PoolConnect once buildShowItem has created it.
	/// </summary>
	[NoToLuaAttribute]
	public void setIsPool(bool val)
	{
		this._isPool = val;
		if (this.pc != null)
		{
			this.pc.isPool = val;
		}
	}

	public virtual void SetDimensions(int w, int h)
	{
		this._w = w;
		this._h = h;
	}

	public virtual int width
	{
		get
		{
			return this._w;
		}
	}

	public virtual int height
	{
		get
		{
			return this._h;
		}
	}

	[NoToLuaAttribute]
	public void setParent(GameObject go)
	{
		this.mainContent.transform.parent = go.transform;
	}

	protected override void buildShowItem()
	{
		base.buildShowItem();
		// Attaches PoolConnect to content so the pool can find this component from its GameObject,
		// copying the current pool flag.
		this.pc = this.content.AddComponent<PoolConnect>();
		this.pc.poolTarget = this;
		this.pc.isPool = this._isPool;
	}

	[NoToLuaAttribute]
	public virtual Type getPoolType()
	{
		return null;
	}

	[NoToLuaAttribute]
	public virtual void doWhenReturnPool()
	{
		// Stops any running tween before the transform is reset, so the tween cannot move the
		// object after the reset.
		if (this.isTweenState)
		{
			TweenUtil.getInstance().stop(this.mainContent);
			this.isTweenState = false;
		}
		this.setEnable(false);
		if (this.content != null)
		{
			this.content.transform.localPosition = Vector3.zero;
			this.content.transform.localRotation = Direction2D.ZERO;
			this.content.transform.localScale = Vector3.one;
			this.content.transform.parent = null;
		}
		this.setGray(false);
		this.oldColor = UnityEngine.Color.white;
	}

	[NoToLuaAttribute]
	public virtual void doWhenGetOutPool()
	{
		this.setEnable(true);
	}

	[NoToLuaAttribute]
	public virtual void doWhenDestroy()
	{
		this.dispose();
	}

	public virtual void setGray(bool show)
	{
		if (this.isGray == show)
		{
			return;
		}
		this.isGray = show;
		if (show)
		{
			UnityEngine.Color color = this._color;
			// The color setter overwrites oldColor with the gray value, so the saved color must be
			// assigned back to oldColor afterward.
			this.color = new UnityEngine.Color(0f, 1f, 1f, 1f);
			this.oldColor = color;
		}
		else
		{
			// Restores the saved color. A color set while gray replaces the one restored here,
			// because the setter also updates oldColor.
			this.color = this.oldColor;
		}
	}

	public virtual UnityEngine.Color color
	{
		get
		{
			return this._color;
		}
		set
		{
			this._color = value;
			this.oldColor = this._color;
		}
	}

	/// <summary>
	/// Runs the pool reset before base disposal and marks the object disposed only afterward.
	/// </summary>
	public override void dispose()
	{
		this.doWhenReturnPool();
		base.dispose();
		this._isDispose = true;
	}

	[NoToLuaAttribute]
	public virtual void callUIItemClick()
	{
	}
}
