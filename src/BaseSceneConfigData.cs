/// <summary>
/// Plain holder for a start position and a target position, each as three integer coordinates.
/// </summary>
public class BaseSceneConfigData
{
    public int posX;
    public int posY;
    public int posZ;
    public int targetPosX;
    public int targetPosY;
    public int targetPosZ;
}
