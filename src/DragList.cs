/*
 * Lays out data items as a scrolling grid and keeps live cell objects only for the slots that
 * overlap the clip rectangle. setListCell must come first: it fixes the cell size, the column
 * count and the cell constructor. setArrayData then turns each item into a ShowCellData slot with
 * a precomputed position. After every scroll move, updateViewItem sends cells that leave the view
 * to hideList and gives cells to slots that come into view. createCellItem takes a cell from
 * hideList when it can and builds a new one by reflection otherwise.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class DragList : DragContainer
{
	private Type _cellType;

	private int _cellWidth;

	private int _cellHeight;

	private int _perLine;

	/// <summary>
	/// Constructor of the cell type that takes a single GameObject; createCellItem invokes it with
	/// container as the parent.
	/// </summary>
	private ConstructorInfo ct1;

	private List<ShowCellData> showCellList;

	/// <summary>
	/// Pool of disabled cells; updateViewItem and clearList add to it, and createCellItem takes
	/// from its front.
	/// </summary>
	private List<DragListCell> hideList = new List<DragListCell>();

	private List<DragListCell> showList = new List<DragListCell>();

	public DragList(GameObject parent, Vector4 _clipRange, int dt)
		: base(parent, _clipRange, dt)
	{
	}

	public void updateListSelected()
	{
		int count = showCellList.Count;
		for (int i = 0; i < count; i++)
		{
			if (showCellList[i].cell != null && showCellList[i].cell.isActive)
			{
				showCellList[i].cell.updateSelected();
			}
		}
	}

	/// <summary>
	/// Must run before setArrayData, because _perLine drives the grid math there and a zero would
	/// make i % _perLine throw.
	/// </summary>
	public void setListCell(Type type, int cellHeight, int cellWidth, int perLine)
	{
		_cellType = type;
		_cellWidth = cellWidth;
		_cellHeight = cellHeight;
		_perLine = perLine;
		ct1 = _cellType.GetConstructor(new Type[1] { typeof(GameObject) });
	}

	public void setArrayData(List<object> list)
	{
		// Earlier slots give their cells to hideList, so refilling the list reuses them instead of
		// building new cells.
		clearList();
		showCellList = new List<ShowCellData>();
		int count = list.Count;
		for (int i = 0; i < count; i++)
		{
			// Slot i sits at column i % _perLine and row i / _perLine; with _perLine 3, item 7
			// lands at posX = _cellWidth and posY = -2 * _cellHeight.
			int num = i % _perLine;
			int num2 = (int)((float)i * 1f / (float)_perLine);
			ShowCellData showCellData = new ShowCellData();
			showCellData.posX = num * _cellWidth;
			showCellData.posY = -1 * num2 * _cellHeight;
			showCellData.data = list[i];
			showCellList.Add(showCellData);
		}
		// Scroll bounds are set before updateViewItem binds cells for the current position;
		// checkPosFix runs last.
		updateSize();
		updateViewItem();
		checkPosFix();
	}

	protected override void checkClick()
	{
		// The mouse point is moved into content space and tested against each bound slot offset by
		// the container position; only the first hit is clicked.
		Vector3 position = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		Vector3 vector = content.transform.InverseTransformPoint(position);
		float x = container.transform.localPosition.x;
		float y = container.transform.localPosition.y;
		for (int i = 0; i < showCellList.Count; i++)
		{
			if (showCellList[i].cell == null)
			{
				continue;
			}
			// _cellWidth / 2 is integer division, so an odd size loses half a unit on each side.
			int num = (int)((float)showCellList[i].posX - (float)(_cellWidth / 2) + x);
			int num2 = (int)((float)showCellList[i].posX + (float)(_cellWidth / 2) + x);
			int num3 = (int)((float)showCellList[i].posY - (float)(_cellHeight / 2) + y);
			int num4 = (int)((float)showCellList[i].posY + (float)(_cellHeight / 2) + y);
			if ((float)num < vector.x && (float)num2 > vector.x && (float)num3 < vector.y && (float)num4 > vector.y)
			{
				showCellList[i].cell.onCellClick();
				break;
			}
		}
	}

	private void clearList()
	{
		if (showCellList == null)
		{
			return;
		}
		while (showCellList.Count > 0)
		{
			if (showCellList[0].cell != null)
			{
				showCellList[0].cell.setEnable(false);
				hideList.Add(showCellList[0].cell);
			}
			showCellList.RemoveAt(0);
		}
		showCellList.Clear();
	}

	protected override void setCurContainerPos(float val)
	{
		base.setCurContainerPos(val);
		updateViewItem();
	}

	protected override void updateSize()
	{
		// Row count rounded up; for example, 10 items at 3 per line give 4 rows, and with
		// _cellHeight 100 and _rect.w 250 _maxPos becomes _offsetY + 150.
		float num = Mathf.Ceil((float)showCellList.Count * 1f / (float)_perLine);
		if (_dragType == DragContainer.Horizontal)
		{
			_minPos = _offsetY;
			if (num * (float)_cellHeight >= _rect.w)
			{
				_maxPos = _offsetY + num * (float)_cellHeight - _rect.w;
			}
			else
			{
				_maxPos = _offsetY;
			}
		}
		else
		{
			// Columns grow along +x: num becomes the column count, and the container moves left of its
			// offset to show the last ones.
			num = Mathf.Min(showCellList.Count, _perLine);
			_maxPos = _offsetX;
			if (num * (float)_cellWidth >= _rect.z)
			{
				_minPos = _offsetX - (num * (float)_cellWidth - _rect.z);
			}
			else
			{
				_minPos = _offsetX;
			}
		}
	}

	private void updateViewItem()
	{
		float x = container.transform.localPosition.x;
		float y = container.transform.localPosition.y;
		// _rect is read as a centre (x, y) with width z and height w.
		float num = _rect.x - _rect.z / 2f;
		float num2 = _rect.x + _rect.z / 2f;
		float num3 = _rect.y - _rect.w / 2f;
		float num4 = _rect.y + _rect.w / 2f;
		for (int i = 0; i < showCellList.Count; i++)
		{
			int num5 = (int)((float)showCellList[i].posX - (float)(_cellWidth / 2) + x);
			int num6 = (int)((float)showCellList[i].posX + (float)(_cellWidth / 2) + x);
			int num7 = (int)((float)showCellList[i].posY - (float)(_cellHeight / 2) + y);
			int num8 = (int)((float)showCellList[i].posY + (float)(_cellHeight / 2) + y);
			// Fully outside on any side releases the cell; otherwise a slot without a cell gets
			// one.
			if ((float)num6 < num || (float)num5 > num2 || (float)num8 < num3 || (float)num7 > num4)
			{
				if (showCellList[i].cell != null)
				{
					showCellList[i].cell.setEnable(false);
					hideList.Add(showCellList[i].cell);
					showCellList[i].cell = null;
				}
			}
			else if (showCellList[i].cell == null)
			{
				showCellList[i].cell = createCellItem();
				showCellList[i].cell.setData(showCellList[i].data);
				showCellList[i].cell.setLocation(showCellList[i].posX, showCellList[i].posY);
			}
		}
	}

	public override void dispose()
	{
		// Pooled cells, showList entries and cells still bound to slots are each disposed, and the
		// lists are set to null afterward.
		base.dispose();
		DragListCell dragListCell = null;
		if (hideList != null)
		{
			while (hideList.Count > 0)
			{
				dragListCell = hideList[0];
				hideList.RemoveAt(0);
				dragListCell.dispose();
			}
			hideList.Clear();
			hideList = null;
		}
		if (showList != null)
		{
			while (showList.Count > 0)
			{
				dragListCell = showList[0];
				showList.RemoveAt(0);
				dragListCell.dispose();
			}
			showList.Clear();
			showList = null;
		}
		if (showCellList != null)
		{
			while (showCellList.Count > 0)
			{
				dragListCell = showCellList[0].cell;
				showCellList.RemoveAt(0);
				if (dragListCell != null)
				{
					dragListCell.dispose();
				}
			}
			showCellList.Clear();
			showCellList = null;
		}
	}

	private DragListCell createCellItem()
	{
		DragListCell dragListCell = null;
		// Reused cells are enabled again here; new cells come straight from the constructor.
		if (hideList.Count > 0)
		{
			dragListCell = hideList[0];
			hideList.RemoveAt(0);
			dragListCell.setEnable(true);
		}
		else
		{
			dragListCell = (DragListCell)ct1.Invoke(new object[1] { container });
		}
		return dragListCell;
	}
}
