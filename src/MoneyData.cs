/// <summary>
/// The role's money holder, kept on RoleData for Lua (RoleDataWrap.moneyData); C# reads nothing from it.
/// </summary>
public class MoneyData
{
}
