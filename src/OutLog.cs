using UnityEngine;

/// <summary>
/// The game's log output, a component on the boot object (GameEnter switches it off with the UI
/// camera when the UI is hidden). Log writes one line to the log.
/// </summary>
public class OutLog : MonoBehaviour
{
    public static void Log(string str)
    {
        Debug.Log(str);
    }
}
