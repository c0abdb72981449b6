/*
 * A wall entity whose visibility follows the player's cleared-wall list and is checked again on
 * each WALL_CLEAR message. Type 3 walls are not hidden; instead their door animation is enabled
 * once the wall is cleared.
 */
using UnityEngine;

public class WallPlayer: ThingPlayer {


	public WallPlayer(GameObject p=null):base(p){

		MsgUtil.addEventListener("WALL_CLEAR",onWallClearChange);

	}

	public override void loadBodyComplete(LoadRequest lr, object obj)

	{

		base.loadBodyComplete(lr, obj);
		// The door check also runs after the body loads, because playOpenDoor needs _avatar, which
		// can be null before then.
		if ((data as TempWallData).type == 3) {
			playOpenDoor ();
		}
	}

	private void onWallClearChange(object o)
	{
		if ((data as TempWallData).type == 3) {
			playOpenDoor ();
			return;
		}
		if (PlayerData.getInstance().data.isWallClear(data.roleId))
		{
			root.SetActive(false);
		}
		else
		{
			root.SetActive(true);
		}

	}

	private void playOpenDoor()
	{
		if (PlayerData.getInstance().data.isWallClear(data.roleId))
		{
			if (_avatar != null)
			{
				Animation ani = _avatar.GetComponentInChildren<Animation>();
				if (ani != null)
				{
					ani.enabled = true;
				}
			}
		}
	}

	public override void dispose()
	{
		base.dispose();
		// Unsubscribes so that cleared-wall messages no longer reach a disposed wall.
		MsgUtil.removeEventListener("WALL_CLEAR",onWallClearChange);
	}
}
