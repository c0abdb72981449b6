/// <summary>
/// Integer codes for kinds of scene objects, kept as public static fields that other code compares
/// an object's kind against. The values 1 to 18 each appear once, listed out of order. Because they
/// are mutable statics rather than constants, a switch cannot use them as case labels.
/// </summary>
public class AnKind
{
    public static int NPC = 7;
    public static int SCENE_EFFECT = 6;
    public static int EXIT = 5;
    public static int USER = 1;
    public static int MOUNTS = 4;
    public static int MONSTER = 3;
    public static int PLAYER = 2;
    public static int PET = 8;
    public static int ACTIVITY_THING = 9;  //活动物件
    public static int DROP_ITEM = 10; //掉落物品
    public static int CAR = 11; //运镖马车
    public static int FA_QI = 12; //发气
    public static int JUMP_POINT = 13; //舞动跳跃点
    public static int WALL = 14; //墙
    public static int MOUSE_EFFECT = 15; //鼠标选取点的特效
    public static int JINGLING = 16; //精灵宠物
    public static int CO_MOUNT = 17; //共乘坐骑
    public static int TELEPORT_POINT = 18;// 传送点
}
