/// <summary>
/// Plain data holder for a faction's name, a presence flag and an index.
/// </summary>
public class FactionData
{
    public string name;
    public bool hasFaction;
    public int index;
}
