/// <summary>
/// A received voice message (Proto50200006): its id, the encoded sound and its length in seconds.
/// </summary>
public class VoiceMsgVO
{
    public long voiceId;
    public byte[] vcontent;
    public int voiceLength;
}
