using UnityEngine;

/// <summary>
/// Auto play ("挂机"). The fighting itself runs in Lua, which c_start starts, as PlayerProxy does on
/// maps with enterAutoHook. Here: whether it is on, the monster kind to hunt (0 any), and the real
/// time until which the player's own control holds it back: a move, click or skill holds it for the
/// seconds given to resetControlTime. GlobalVar.hooking tells the rest of the code that it is on.
/// </summary>
public class HookControl
{
    private static HookControl _instance;
    public int monsterTarget;
    public float controlEndTime;

    public static HookControl getInstance()
    {
        if (_instance == null)
        {
            _instance = new HookControl();
        }
        return _instance;
    }

    public void setMonsterTarget(int monsterId)
    {
        monsterTarget = monsterId;
    }

    public void start(int dailytask)
    {
        GlobalVar.hooking = true;
        LuaInterface.LuaFunction func = LuaManager.getInstance().getFuntion("c_start");
        if (func != null)
        {
            func.Call<int>(dailytask);
            func.Dispose();
        }
    }

    /// <summary>
    /// keepTarget false also forgets the monster kind.
    /// </summary>
    public void stop(bool keepTarget)
    {
        GlobalVar.hooking = false;
        if (!keepTarget)
        {
            monsterTarget = 0;
        }
    }

    public void resetControlTime(float holdTime = 0)
    {
        controlEndTime = Time.realtimeSinceStartup + holdTime;
    }
}
