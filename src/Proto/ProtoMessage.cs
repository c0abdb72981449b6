namespace Proto
{
    /// <summary>
    /// Base of the protocol messages. Connection takes a message's id from its type name
    /// ("Proto.Proto10400111" gives 10400111), so messages keep the default ToString.
    /// </summary>
    public abstract class ProtoMessage
    {
    }
}
