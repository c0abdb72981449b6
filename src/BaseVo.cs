/// <summary>
/// Plain data holder for a named point: coordinates, scene and ids.
/// </summary>
public class BaseVo
{
	public string name = "";
	public int posX;
	public int posY;
	public int posZ;
	public int sceneId;
	public bool isExit;
	public int index;
	public string id;
	public string srcId;
}
