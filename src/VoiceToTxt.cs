/// <summary>
/// Speech-to-text helper ChatProxy keeps a field of; nothing calls it, so it holds nothing.
/// </summary>
public class VoiceToTxt
{
}
