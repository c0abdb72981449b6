/// <summary>
/// The TipsWindow of the loading time (AutoUpdateManager's download questions and errors): the same
/// dialog on a layer above the LoadingScreenWindow (6500), which would otherwise cover it.
/// </summary>
public class LoadTipsWindow : TipsWindow
{
    public LoadTipsWindow()
    {
        _layer = 7000;
    }
}
