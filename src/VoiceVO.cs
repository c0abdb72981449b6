/// <summary>
/// Holds a voice message id with its channel and length.
/// </summary>
public class VoiceVO
{
    public long voice_id;

    /** 语音频道 */
    public int channel;

    /** 语音长度 */
    public int length;
}
