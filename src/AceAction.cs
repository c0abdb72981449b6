/// <summary>
/// Animation action ids RolePlayer casts to int (AnConst.STAND, AnConst.COLLECT).
/// </summary>
public enum AceAction
{
    Stand = AnConst.STAND,
    Collect = AnConst.COLLECT,
}
