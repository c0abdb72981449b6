/// <summary>
/// Log helpers: Log joins its parts into one line; showLog sends a line to the game's output (OutLog).
/// </summary>
public class LogManager
{
    private static LogManager _instance;

    public static LogManager getInstance()
    {
        if (_instance == null)
        {
            _instance = new LogManager();
        }
        return _instance;
    }

    public static void Log(params object[] parts)
    {
        UnityEngine.Debug.Log(string.Concat(parts));
    }

    /// <summary>
    /// isError false logs the line as a plain one.
    /// </summary>
    public static void LogError(string str, bool isError)
    {
        if (isError)
        {
            UnityEngine.Debug.LogError(str);
        }
        else
        {
            UnityEngine.Debug.Log(str);
        }
    }

    public void showLog(string str)
    {
        OutLog.Log(str);
    }
}
