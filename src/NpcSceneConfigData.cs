/// <summary>
/// One entry of a scene's npc list (MapConfigData.npcs): position, id, facing, name, description,
/// and noTurn = 1 for an NPC that does not turn to the player.
/// </summary>
public class NpcSceneConfigData : BaseSceneConfigData
{
    public int id;
    public int dir;
    public string name;
    public string desc;
    public int noTurn;
}
