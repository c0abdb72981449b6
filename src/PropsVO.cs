/// <summary>
/// Passes id, count and bind unchanged to ToolVO, with count and bind defaulting to 0.
/// </summary>
public class PropsVO : ToolVO
{
    public PropsVO(int id, int counts = 0, int bind = 0) : base(id, counts, bind)
    {
    }

}
