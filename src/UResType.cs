/// <summary>
/// Resource kinds as LoadManager.Load file types (GlobalVar.FILE_*).
/// </summary>
public enum UResType
{
    LoadBundleModel = GlobalVar.FILE_PRE,
}
