/// <summary>
/// Action ids Car casts to int: IDLE the stand action, RUN the walk action (and, as a capability,
/// "may move").
/// </summary>
public enum AnimationSystem
{
    IDLE = AnConst.STAND,
    RUN = AnConst.WALK,
}
