/// <summary>
/// Single-bit constants for wall, terrain and thing-object layers (bits 7 to 9).
/// </summary>
public class LayerDefine
{
	public const int WALL_LAYER = 128;
	public const int TERRAIN_LAYER = 256;
	public const int THINGOBJ_LAYER = 512;
}
