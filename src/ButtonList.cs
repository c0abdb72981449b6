/*
 * Builds a vertical column of TabItem buttons, one per name, and keeps one of them selected. Each
 * click comes in through an item's background, whose GameObject name was set to the item's index.
 * onClick parses that name back, and setSelected updates every item and then calls the onListClick
 * callback. The sprite setters only store names on the existing items, so the new sprites appear
 * at each item's next selection change.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ButtonList : DisplayObject {	
	
	public const int LEFT_SIDE=1;
	public const int RIGHT_SIDE=2;
	
	private ArrayList pageArr;
	private List<string> btnNames;
	private onBtnListClick _onListClick;

	private int side;
	public int btnW;
	public int btnH;
	public int spriteType;
	public int distance = 80;
	public bool isEffect = true;

	public ButtonList (GameObject go, List<string> btnNames, int side = LEFT_SIDE, int distance = 80, int btnW = 0, int btnH = 0, int spriteType = 0, bool isEffect = true) : base(go)
	{
		pageArr = new ArrayList ();
		this.side = side;
		this.btnNames = btnNames;
		this.distance = distance;
		this.btnW = btnW;
		this.btnH = btnH;
		this.spriteType = spriteType;
		this.isEffect = isEffect;
		buildShowItem ();
	}

	public string selectSprite
	{
		set
		{
			foreach (TabItem c in pageArr)
			{
				c.selectSprite = value;
			}
		}
	}

	public string unselectSprite
	{
		set
		{
			foreach (TabItem c in pageArr)
			{
				c.unselectSprite = value;
			}
		}
	}

	public onBtnListClick onListClick
	{
		set { _onListClick = value; }
	}

	public void setListName(int index, string name)
	{
		(pageArr[index] as TabItem).setText(name);
	}
	
	protected override void buildShowItem(){
		base.buildShowItem();
		
		for(int i=0;i<btnNames.Count;i++){
			TabItem item=new TabItem(content, btnNames[i], onClick, side, btnW, btnH, spriteType, isEffect);
			item.index=i;
			// Item i sits at y = -i * distance; with distance 80 the third item (i = 2) is at
			// -160.
			item.setLocation(0, -i * distance);
			pageArr.Add(item);

		}
	}

	public void setSelected(int index){
		for(int i=0;i<pageArr.Count;i++){
			TabItem item= pageArr[i] as TabItem;
			item.selected= (i==index);
		}
		// The callback fires even when the index was already selected, and also for an index
		// matching no item, in which case every item ends up unselected.
		if (_onListClick != null) _onListClick(index);
	}

	public override void setDepth(int d)
	{
		base.setDepth(d);
		for (int i = 0; i < pageArr.Count; i++)
		{
			TabItem item = pageArr[i] as TabItem;
			item.setDepth(d);
		}
	}
	private void onClick(GameObject go){
		// This depends on TabItem.index having written the index as the background's name; a
		// non-numeric name makes int.Parse throw FormatException.
		int index=int.Parse(go.name);
		setSelected(index);
		
	}
	
	public delegate void onBtnListClick(int index);


	#region 红点系统

	public void setRedDot(int index, bool bl = true)
	{
		// Indexes at or beyond the item count are ignored.
		if (pageArr.Count <= index) return;
		TabItem item = pageArr[index] as TabItem;
		item.isRedDot(bl);
	}
	#endregion
}
