/// <summary>
/// Base of the server message handlers that ProxyManager builds once each and finds by name.
/// A proxy registers its MsgUtil listeners in init and sends on the connection of its conType.
/// </summary>
public class BaseProxy
{
    /// <summary>
    /// Socket id of the proxy's connection: the game connection unless a subclass sets another.
    /// </summary>
    protected int conType = ConnType.GAME;

    /// <summary>
    /// Looked up on every use, since ConnectionManager replaces a connection that was closed.
    /// </summary>
    protected Connection con
    {
        get { return ConnectionManager.getInstace().getConnection(conType); }
    }

    /// <summary>
    /// The key in ProxyManager; the class name unless a subclass names itself.
    /// </summary>
    public virtual string name
    {
        get { return GetType().Name; }
    }

    public virtual void init()
    {
    }

    public virtual void dispose()
    {
    }
}
