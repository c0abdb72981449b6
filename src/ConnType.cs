/// <summary>
/// Socket ids for ConnectionManager.getConnection (the same numbers as Connection.MAIN_SOCKET...).
/// </summary>
public static class ConnType
{
    public const int GAME = 1;
}
