/// <summary>
/// Item helpers.
/// </summary>
public class MoreUtil
{
    /// <summary>
    /// A ToolVO of the item config id, e.g. to show its coloured name in a bulletin.
    /// </summary>
    public static ToolVO getVoById(int id)
    {
        return new ToolVO(id);
    }
}
