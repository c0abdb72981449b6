/// <summary>
/// Proxy of the player's settings, one of the proxies ProxyManager builds; it is found under its class
/// name. No settings message is handled on the C# side: PlayerData keeps the values (setSettingValue,
/// getSettingValue with the PlayerPrefs defaults).
/// </summary>
public class SettingProxy : BaseProxy
{
}
