/// <summary>
/// Named integer identifiers for kinds of currency, referenced elsewhere by these constant names.
/// </summary>
public class MoneyConfig
{
    public const int GOLD = 216500001;
    public const int BIND_GOLD = 216500002;
    public const int COPPER = 216500009;
    public const int BIND_COPPER = 216500010;
    public const int TOTAL_COPPER = 10001;
    public const int TOTAL_MONEY = 10003;
}
