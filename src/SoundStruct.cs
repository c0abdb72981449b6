/// <summary>
/// Plain holder for one sound's settings, filled field by field by SoundConfigData's decoder.
/// </summary>
public class SoundStruct
{
    public string id;
    public int play_rate;
    public int kind;
    public string fileName;
    public int loop;
    public int player_id;
    public int unique;
    public int px;
    public int py;
    public int delay_time;
    public int maxDistance;
    public int minDistance;
}
