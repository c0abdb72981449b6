/*
 * Pops up a combat-power change as a rolling ChangeNumbers from the old to the new value, then
 * slides in the difference and an arrow and hides itself. doShowData reads the two values from a
 * LuaTable or a string-to-int dictionary. Once buildShowItem has created the widgets, it calls
 * showChangeFight, which starts both the digit roll and onTimerCount. onTimerCount reveals the
 * difference at showChangeTime and hides the window at allEndTime, and dispose unregisters it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LuaInterface;

public class FightChangeWindow : Window
{
	private AtlasImage fightBg;
	private AtlasImage fightIcon;
	private AtlasImage fightImg;
	private AtlasImage upIcon;
	private ChangeNumbers fightingImage;
	private NumberImage changeImage;

	private bool isInit;

	private long oldFight;

	private long curFight;

	private float startTime;
	private float showChangeTime;
	private float allEndTime;
	private bool isUp;

	public FightChangeWindow():base()
	{
		// Sets base-window flags: no _isModel, no background or close button, and layer 6500.
		_isModel = false;
		_showBg = false;
		_showClose = false;
		_layer = 6500;
	}

	public override void dispose()
	{
		base.dispose();


		FrameTimerManager.getInstance().removeCallback(onTimerCount);
		if (fightingImage != null)
		{
			fightingImage.dispose();
			fightingImage = null;
		}
	}

	protected override void buildShowItem()
	{
		base.buildShowItem();
		gameObject.name = "FightChangeWindow";

		fightBg = UICreate.createUIAtlasImage(content, "common_atlas_2", "ui_common_widget_zhanli2", 10, 0);
		fightBg.depth = 1;
		fightBg.name="fightBg";
		
		fightIcon = UICreate.createUIAtlasImage(content, "common_atlas_2", "ui_common_widget_zhanli3", -117, 0);
		fightIcon.depth = 2;
		fightIcon.name="fightIcon";
		fightImg = UICreate.createUIAtlasImage(content, "common_atlas_1", "ui_common_fonts_zhanli2", -35, 0);
		fightImg.depth = 3;
		fightImg.name="fightImg";
		upIcon = UICreate.createUIAtlasImage(content, "common_atlas_1", "ui_common_tishengjiantou", 0, 0);
		upIcon.depth = 3;
		upIcon.name="upIcon"; 

		fightingImage = new ChangeNumbers(content);
		fightingImage.setScale(0.8f, 0.8f);
		fightingImage.setLocation(16, -2);
		fightingImage.name= "fightingImage"; 

		changeImage = new NumberImage(content);
		changeImage.numAtlas="number_atlas";
		changeImage.numWidth=26;
		changeImage.setDepth(3);
		changeImage.setScale(0.8f, 0.8f);
		changeImage.name= "changeImage";

		content.transform.localPosition = new Vector3(0, 182 - MainWinDefine.V_height / 2);

		isInit = true;
	}

	protected override void doShowData(object val)
	{
		base.doShowData(val);

		if( val is LuaTable )
		{
			// Lua values arrive as objects, so they go through ToString and long.Parse.
			oldFight = long.Parse((val as LuaTable)["oldFight"].ToString());
			curFight = long.Parse((val as LuaTable)["curFight"].ToString());
		}
		else
		{
			Dictionary<string, int> tempInfo = val as Dictionary<string, int>;
			oldFight = tempInfo["oldFight"];
			curFight = tempInfo["curFight"];
		}
		
		// Values received before buildShowItem has run are stored but not shown.
		if( isInit )
		{
			showChangeFight(oldFight, curFight);
		}
	}

	private void showChangeFight(long cur, long target)
	{
		fightingImage.setData(cur, target);

		int numberChange = (int)target - (int)cur;
		// A zero change counts as a drop and takes the h_ prefix and the second arrow sprite.
		if (numberChange > 0)
		{
			isUp = true;
			changeImage.prefix = "g_";
			upIcon.setAltas("common_atlas_1", "ui_common_tishengjiantou");
		}
		else
		{
			isUp = false;
			changeImage.prefix = "h_";
			upIcon.setAltas("common_atlas_1", "ui_common_tishengjiantou1");
		}

		numberChange = (int)Math.Abs(target - cur);
		changeImage.num = numberChange;
		changeImage.setEnable(false);
		upIcon.setEnable(false);

		startTime = Time.realtimeSinceStartup;
		// The delay grows with the digit count of the difference: a change of 1234 shows after 0.6
		// + 0.2 × 4 = 1.4 s, and the window hides at 2.9 s.
		showChangeTime = startTime + 0.6f + 0.2f * numberChange.ToString().Length;
		allEndTime = showChangeTime + 1.5f;

		updateWindowDepth(_depth, _zIndex);
		FrameTimerManager.getInstance().add("onEnterFrame", 0.01f, onTimerCount, -1, null, 10);  
	}

	private void onTimerCount(float d)
	{
		float cur = Time.realtimeSinceStartup;
		// Refreshed on every tick, so digits that ChangeNumbers starts later take the window's
		// current depth plus 50.
		fightingImage.panelDepth = _depth + 50;

		if( cur >= showChangeTime )
		{
			// Pushing the time far ahead makes this reveal block run once per showChangeFight.
			showChangeTime = cur + 100000;
			changeImage.setEnable(true);
			upIcon.setEnable(true);

			// Right-aligns the difference with the end of the 0.8-scaled roll that starts at x 16,
			// and puts the arrow 12 units past it; four digits give 16 + 104 × 0.8 = 99.2.
			float changeNumberFx = 16 + fightingImage.getWidth() * 0.8f - changeImage.getWidth() * 0.8f;
			float changeNumberDX = 16 + fightingImage.getWidth() * 0.8f + 12;

			changeImage.setLocation(changeNumberFx, 0);
			upIcon.setLocation(changeNumberDX, 0);

			// The two branches differ only in the sign of the 40 passed to each tween, chosen by
			// isUp.
			if (isUp)
			{
				TweenUtil.getInstance().addTweenTargetPos(changeImage.mainContent, 0.3f, 0, changeNumberFx, 40, 0, 0, false);
				TweenUtil.getInstance().addTweenTargetPos(upIcon.mainContent, 0.3f, 0, changeNumberDX, 40, 0, 0, false);
			}
			else
			{
				TweenUtil.getInstance().addTweenTargetPos(changeImage.mainContent, 0.3f, 0, changeNumberFx, -40, 0, 0, false);
				TweenUtil.getInstance().addTweenTargetPos(upIcon.mainContent, 0.3f, 0, changeNumberDX, -40, 0, 0, false);
			}
		}

		if( cur >= allEndTime )
		{
			this.hide();
        }
    }
}
