/// <summary>
/// Empty class: its only constructor takes no arguments and does nothing.
/// </summary>
public class StyleManager
{
	public StyleManager()
	{
	}
}
