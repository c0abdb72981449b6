/*
 * A timeline entry that reads "eventName" from the i-th timeList entry of its config string. Its
 * action passes that name to MsgUtil.callFunc after the base action has run.
 */
using LuaInterface;
using UnityEngine;

/// <summary>
/// 只负责调用lua方法
/// </summary>
public class TimeLineLuaEvent : TimeLineData {
	string eventName;


	public override void decodeConfig(string configStr, int i) {
		base.decodeConfig(configStr, i);
		eventName = LuaConfigUtil.getConfigString(configStr, "timeList", i, "eventName");
	}

	override public void doAction() {
		base.doAction();
		MsgUtil.callFunc(eventName);
	}
}
