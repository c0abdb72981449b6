/*
 * Watches the local player against this exit on each "CheckEixt" event and starts a scene transfer
 * when the player walks in. A player who spawned inside the area must leave it before the exit can
 * fire. The level gate shows its alert only once per entry, and the transfer itself is a request
 * sent to connection 1.
 */
using UnityEngine;

public class ExitPlayer : ThingPlayer
{
	private const int TRIGGER_RANGE = 10000;

	private bool firstCheck = true;

	private bool bornInArea;

	private bool bShowTips = true;

	public ExitPlayer(GameObject p = null)
		: base(p)
	{
		MsgUtil.addEventListener("CheckEixt", onCheckRolePlayerPos);
	}

	private void onCheckRolePlayerPos(object evt)
	{
		// On the first check the flag only records whether the player was born inside; the exit
		// can trigger only after an outside reading.
		bool flag = isInExitArea();
		if (firstCheck)
		{
			firstCheck = false;
			bornInArea = flag;
		}
		else if (bornInArea)
		{
			if (!flag)
			{
				bornInArea = false;
			}
		}
		else if (flag)
		{
			doTrance();
			if (bShowTips)
			{
				// The first in-area tick has already used bShowTips in doTrance, so the level
				// alert shows once until the player leaves.
				bShowTips = false;
			}
		}
		else if (!bShowTips)
		{
			bShowTips = true;
		}
	}

	private bool isInExitArea()
	{
		RolePlayer obj = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
		if (obj.curAction != 0 && obj.curAction != 1)
		{
			return false;
		}
		// The distance is measured in the x-z plane and its square is compared, so 10000 means a
		// radius of 100 units.
		float num = data.px - PlayerData.getInstance().data.px;
		float num2 = 0f;
		float num3 = data.pz - PlayerData.getInstance().data.pz;
		return num * num + num2 * num2 + num3 * num3 <= TRIGGER_RANGE;
	}

	private void doTrance()
	{
		int targetScene = (data as ExitData).targetScene;
		MapConfigData configData = MapConfigData.getConfigData(targetScene);
		if (configData != null)
		{
			int minLv = configData.minLv;
			if (minLv > PlayerData.getInstance().data.lvl)
			{
				if (bShowTips)
				{
					OperateAlert.show(LanUtil.formateStr(LanUtil.getValue(123316), minLv.ToString(), configData.name));
				}
				return;
			}
		}
		RolePlayer obj = ThingUtil.instance.getThingById(GlobalVar.roleId) as RolePlayer;
		// Movement stops and action state 5 is set before the transfer request goes out.
		obj.stopMove(true);
		obj.ac.setActionState(5, false, false, false, false, false, false, false);
		Proto.Proto10400111 proto10400111 = new Proto.Proto10400111();
		proto10400111.scene_id = targetScene;
		proto10400111.pixel_x = (data as ExitData).targetX;
		proto10400111.pixel_y = (data as ExitData).targetY;
		proto10400111.pixel_z = (data as ExitData).targetZ;
		proto10400111.client_type = 0;
		proto10400111.type = 1;
		ConnectionManager.getInstace().getConnection(1).sendMsg(proto10400111);
	}

	public override void dispose()
	{
		base.dispose();
		MsgUtil.removeEventListener("CheckEixt", onCheckRolePlayerPos);
	}
}
