using UnityEngine;

/// <summary>
/// A move request RolePlayer stores while moving is locked and replays from frameScript.
/// </summary>
public class DelayMoveTarget
{
    public Vector3 targetPos;
    public ArriveActionVo aav;
}
