/// <summary>
/// The parameter of WIN_SHOW_HIDE: which window, what to do with it (ACTION_OPEN, ACTION_CLOSE, or
/// ACTION_AUTO to toggle) and the data the window is shown with. WindowMananger.onWinShowHide reads it.
/// </summary>
public class WinParam
{
    public const int ACTION_AUTO = 0;
    public const int ACTION_OPEN = 1;
    public const int ACTION_CLOSE = 2;

    public string type;
    public int action;
    public object data;

    public WinParam(string type, int action = ACTION_AUTO, object data = null)
    {
        this.type = type;
        this.action = action;
        this.data = data;
    }

    public static WinParam getWinParam(string type, int action = ACTION_AUTO, object data = null)
    {
        return new WinParam(type, action, data);
    }
}
