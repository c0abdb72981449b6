/// <summary>
/// An outgoing chat line: the channel and the text.
/// </summary>
public class ChatSendVO
{
    public int channel;
    public string wcontent;
}
