/// <summary>
/// Holds four floats that the effects read as a position, Euler angles, a scale or quaternion
/// components, with sw defaulting to 1.
/// </summary>
public class VecData
{
	public float sx = 1f, sy = 1f, sz = 1f, sw = 1f;

	public VecData(float sx,float sy,float sz,float sw = 1f)
	{
		this.sx = sx;
		this.sy = sy;
		this.sz = sz;
		this.sw = sw;
	}
}
