/// <summary>
/// Adds nothing to BaseSceneConfigData; its constructor is empty.
/// </summary>
public class MonsterSceneConfigData : BaseSceneConfigData
{
    public MonsterSceneConfigData()
    {
    }
}
