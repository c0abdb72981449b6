/// <summary>
/// Result of SafeAreaData.isInSafeArea. Callers treat 0 as outside every area and 1 as a controlled
/// (safeType 1) area.
/// </summary>
public enum SAFETY_STATUS
{
    OUTSAFE = 0,
    SAFE = 1,
    INSAFT = 2,
}
