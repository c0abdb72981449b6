/*
 * A timeline entry that reads a jump target and two speeds from one entry of a Lua config table,
 * then makes the target character jump there. Speeds missing from the entry fall back to the
 * shared map jump settings in CommonConfig.
 */
using UnityEngine;




public class TimeLineJumpPoint : TimeLineData
{
	
    public override void decodeConfig(string configStr, int i)
    {
        base.decodeConfig(configStr, i);

        pos = new Vector3();
        // Each axis is read as an integer from elements 1 to 3 of the entry's pos list.
        pos.x = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "pos", 1);
        pos.y = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "pos", 2);
        pos.z = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "pos", 3);

        if (LuaConfigUtil.hasConfig(configStr, "timeList", i, "speed"))
        {
            speed = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "speed");
        }
        else
        {
            speed = CommonConfig.getMapJumpSpeed();
        }

        if (LuaConfigUtil.hasConfig(configStr, "timeList", i, "actSpeed"))
        {
            actSpeed = LuaConfigUtil.getConfigInt(configStr, "timeList", i, "actSpeed");
        }
        else
        {
            actSpeed = CommonConfig.getMapJumpAcc();
        }

    }
	
    public override void doAction()
    {

        base.doAction();

        AnimalPlayer player = getAnimalPlayer(targetId);
        if (player == null)
        {
            return;
        }
		
        // If action state 13 is active it is cleared first and the root is moved under the Thing
        // container; Unity keeps the world position when reparenting, so the new localPosition is
        // relative to that container and is passed scaled by 100, e.g. 1.5,0,2 becomes 150,0,200.
        if (player.ac.isDoingAction(13))
        {
            player.ac.disableActionState(13);

            player.root.transform.parent = ContainerUtil.getConainer("Thing").transform;
            Vector3 npos = player.root.transform.localPosition;
            player.setPosPoint(npos.x * 100, npos.y * 100, npos.z * 100);
            player.root.transform.localRotation = Direction2D.ZERO;
            player.setShadowState(true);
        }
		
		player.jumpTo(pos, speed, actSpeed);
    }

    /** 信息块位置 */
    private Vector3 pos;
    private int speed;
    private int actSpeed;
}
