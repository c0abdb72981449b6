using UnityEngine;

/// <summary>
/// Settings for one TipsWindow; a null button text falls back to a localized default.
/// </summary>
public class TipsData
{
	/// <summary>
	/// 描述str
	/// </summary>
	public string des;

	/*
	 * 类型：1确定+取消，2确定，3都没有
	 */
	public int type = 1;
	/// <summary>
	/// 确定+多选框
	/// </summary>
	public bool showCheckBox;

	private string _checkBoxStr;

	/// <summary>
	/// 确定+多选框
	/// </summary>
	public string checkBoxStr
	{
		get
		{
			// Null falls back to the localized default; an empty string is kept as set.
			return _checkBoxStr != null ? _checkBoxStr : LanUtil.getValue(107108);
		}
		set
		{
			_checkBoxStr = value;
		}
	}
	/// <summary>
	/// 是否对多选框做记录
	/// </summary>
	public string prefsName;
	/// <summary>
	/// 确定时执行的方法
	/// </summary>
	public MsgUtil.funcDelegate onSubClick;

	private string _subName;
	/// <summary>
	/// 确定按钮的文本
	/// </summary>
	public string subName
	{
		get
		{
			return _subName != null ? _subName : LanUtil.getValue(105029);
		}
		set
		{
			_subName = value;
		}
	}
	/// <summary>
	/// 取消时执行的方法
	/// </summary>
	public MsgUtil.funcDelegate onCancelClick;

	private string _cancelName;
	/// <summary>
	/// 取消按钮的文本
	/// </summary>
	public string cancelName
	{
		get
		{
			return _cancelName != null ? _cancelName : LanUtil.getValue(10016);
		}
		set
		{
			_cancelName = value;
		}
	}
	/// <summary>
	/// 自动确定倒计时
	/// </summary>
	public int countDown = -1;


	public object data;
	/// <summary>
	/// 是否不检测相同弹出
	/// </summary>
	public int notHide = 0;
}
