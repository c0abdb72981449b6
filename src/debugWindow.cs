/*
 * Debug window with three controls. A button asks LuaManager to run a Lua garbage collection, a
 * checkbox change logs a sample map config name and monster nickname, and there is a text input.
 */
using UnityEngine;

public class DebugWindow : Window
{

	private Button btn;
	private CheckBox cBox;
	private TextInput input;
	

	public DebugWindow()
	{

	}
	protected override void buildShowItem()
	{
		base.buildShowItem();

		btn = UICreate.createButton(content,"btn",-200,-200,120,40);
		btn.addClickFuntion(onTxtClick2);

		cBox = UICreate.createCheckBox(content,"btn",200,-200,120,40);
		cBox.addBoxChange (onChangeFun);

		input = UICreate.createInput(content,"btn",-200,200,100,30,20);
	}
		
	protected void onTxtClick2(GameObject go)
	{
		LuaManager.getInstance().luaGC();

	}
	MapConfigData mcd;
	MonsterData md;
	/// <summary>
	/// Both data objects are built on the first change and reused afterward. Checking and
	/// unchecking log the same two lines.
	/// </summary>
	void onChangeFun(bool val)
	{
		if (mcd == null) {
			mcd = new MapConfigData (10101);
		}
		if (md == null) {
			md = new MonsterData (5, 801030008);
		}
		Debug.Log ("MapConfigData:" + mcd.name);
		Debug.Log ("MonsterData:" + md.nickname);
	}

}
