/*
 * Static helpers that play fixed AudioManager sound keys for login music, button and tab clicks
 * and task results. There is also a reset to run before a map loads, which takes all music down to
 * 0 and stops channel 2.
 */
using UnityEngine;
using LuaInterface;


public class AudioUtil
{
	public AudioUtil ()
	{
	}
	
	private static string curOther;

	public static void resetBeforeLoadMap ()
	{
		AudioManager.allMusicDownTo (0, 6, true, false);
		AudioManager.stop(2, null, true);
	}

	//播放按钮声音
	public static void playBeginClickBtnSound ()
	{

	}


	public static void playBeginBgMusic ()
	{
		AudioManager.play ("LOGIN_WIN_BG");
	}

		
	public static void playClickBtnSound () {
		AudioManager.play ("ui_btn_1");
	}


	public static void biaoqianClickBtnSound()
	{
		AudioManager.play("ui_label_1");
	}
	/// <summary>
	/// The default isFinish of true plays "f_task"; passing false plays "a_task".
	/// </summary>
	public static void playFinishTask (bool isFinish = true) {
		if(isFinish){
			AudioManager.play("f_task");
		}else {
			AudioManager.play("a_task");
		}
			
	}

	public static bool isAllMute = false;
}
