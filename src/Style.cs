/*
 * Lazily creates one shared registry that maps style ids to an atlas name and a list of sprite
 * names, one per skin index. init seeds it with two entries, and addStyle can add more.
 */
using System.Collections.Generic;

public class Style
{
	public const int STYLE1 = 1;
	public const int STYLE2 = 2;

	private static Style _instance;
	private Dictionary<int,StyleStruct> styles;
	public static Style getInstance()
	{
		if (_instance == null)
		{
			_instance = new Style();
            _instance.init();
			
		}
		
		return _instance;
	}
    public void init()
    {
		styles = new Dictionary<int, StyleStruct>();
		StyleStruct tmpStyleStruct1 = new StyleStruct();
		tmpStyleStruct1.uiatlas = "common_atlas_1";
		List<string> list = new List<string>();
		list.Add("ui_common_btn_02");//skin 0
		list.Add("ui_common_btn_02");//skin 1
		tmpStyleStruct1.spriteNames = list;
		styles[STYLE1] = tmpStyleStruct1;

		StyleStruct tmpStyleStruct2 = new StyleStruct();
		tmpStyleStruct2.uiatlas = "common_atlas_1";
		List<string> list2 = new List<string>();
		list2.Add("ui_common_widget_gouxuan2");//skin 0
		list2.Add("ui_common_widget_gouxuan");//skin 1
		tmpStyleStruct2.spriteNames = list2;
		styles[STYLE2] = tmpStyleStruct2;

	}

	/// <summary>
	/// Falls back to defaultStyle when style is missing; if that id is missing too, the dictionary
	/// indexer throws KeyNotFoundException.
	/// </summary>
	public StyleStruct getStyleSkin(int style,int defaultStyle=1){
		StyleStruct result;
		if(styles.TryGetValue(style,out result)){
			return result;
		}
		return styles[defaultStyle];
	}

	public void addStyle(int t,string atlas,params string[] arr){
		StyleStruct tmpStyleStruct1 = new StyleStruct();
		List<string> list = new List<string>();
		int num = arr.Length;
		for(int i=0;i<num;i++){
			string spname = arr[i];
			list.Add(spname);
		}
		tmpStyleStruct1.spriteNames = list;
		tmpStyleStruct1.uiatlas = atlas;
		// An existing id is replaced, not merged.
		styles[t] = tmpStyleStruct1;
	}

	public void setStyleUIAtlas(int t,string str){
		if(styles.ContainsKey(t)){
			// StyleStruct is a class, so this changes the object that any earlier getStyleSkin
			// caller already holds.
			styles[t].uiatlas = str;
		}
	}

}
