/// <summary>
/// Version of this client build: the program version, and the version shown to the player with its
/// number form (UrlManager.initResPath picks the resource folder listed for SHOW_VERSION).
/// Declared in the global namespace, so files with "using System;" reach it rather than System.Version.
/// </summary>
public class Version
{
    public static long PROGRAM_VERSION = 1;
    public static string SHOW_VERSION = "1.0.0";
    public static int SHOW_VERSION_NUM = 100;
}
