/*
 * Lets the game start with no server by building a fixed player record and passing it through the
 * normal server-data reader.
 */
using Proto;

public class NoServerUtil
{
    public static bool isLocalRes = false;
    public static bool noServer = false;//不使用服务端，测试在
    public static void init()
    {
       
    }

    /// <summary>
    /// 没有服务端则直接进入游戏
    /// </summary>
    public static void enterGame()
    {
        Proto.Proto80400101 data = new Proto.Proto80400101();
        data.role_id = 12345;
        data.name = "玩家";
        data.level = 1;
        data.sex = 1;
        data.scene_id = 10102;
        data.blood = 100;
        data.max_blood = 100;
        data.speed = 500;
        PlayerData.getInstance().data.readFromServer(data);

        // Sent after readFromServer so listeners see the filled player data.
        MsgUtil.callFunc("userInfoComplete");
    }
}
