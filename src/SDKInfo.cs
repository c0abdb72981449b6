/// <summary>
/// Facts about the device that the platform SDK reports. Without an SDK the strings stay null
/// (GameEnter then skips the notch check), the network counts as Wi-Fi and IPv4.
/// </summary>
public class SDKInfo
{
    public static string Imei;
    public static string PhoneModel;
    public static string SystemVersion;
    public static string MACAddress;
    public static string CustomDevice;
    public static bool isIPv4 = true;
    public static bool wifi = true;

    public static bool isWifi()
    {
        return wifi;
    }
}
