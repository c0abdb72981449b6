/*
 * Timeline step that runs the base action and then ends the current act.
 */
using UnityEngine;

public class TimeLineEnd : TimeLineData {
	public override void doAction() {
		base.doAction ();

		ActingManager.getInstance ().endAct ();
	}
}
