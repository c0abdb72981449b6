using UnityEngine;


/// <summary>
/// 游戏场景加载-----》getData(int maxValue,int curValue,string str=null,int type=3)
/// </summary>
public class LoadingScreenData
{
	/// <summary>
	/// 登陆数据加载</summary>
	public const int LOADING_CODE = 1;
	/// <summary>
	/// 游戏资源加下</summary>
	public const int LOADING_RES = 2;
	/// <summary>
	/// 进度条加载</summary>
	public const int LOADING_NOR = 3;
	/// <summary>
	/// 有进度条的123 云旺登陆时无背景</summary>
	public const int LOADING_NO_BG = 4;
	/// <summary>
	/// 配置信息下载</summary>
	public const int LOADING_CONFIG = 5;

	private static LoadingScreenData _data;

	public int maxValue;
	public int curValue;
	public string str;
	public int type;




	/// <summary>
	/// Always returns the one shared instance and overwrites all four fields. A caller holding an
	/// earlier result sees it change on the next call. The default type 3 is LOADING_NOR.
	/// </summary>
	public static LoadingScreenData getData(int maxValue, int curValue, string str = null, int type = 3)
	{
		if (_data == null)
		{
			_data = new LoadingScreenData();
		}

		_data.maxValue = maxValue;
		_data.curValue = curValue;
		_data.str = str;
		_data.type = type;
		return _data;
	}




}
