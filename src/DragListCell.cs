/*
 * A list cell base whose setData calls doSetData only when the data reference changes, while the
 * selection is refreshed on every call.
 */
using UnityEngine;

public class DragListCell : DisplayObject
{
	protected object _data;

	public DragListCell(GameObject go) : base(go)
	{
		buildShowItem();
	}
	//设置数据
	public void setData(object obj)
	{
		if (_data != obj)
		{
			doSetData(obj);
		}
		updateSelected();

	}
	public virtual void updateSelected()
	{
		
	}
	protected virtual void doSetData(object obj)
	{
		_data = obj;
	}
	// 选中后再次点击
	public virtual void onCellClick()
	{ 
	}
}
