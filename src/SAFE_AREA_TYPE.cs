/// <summary>
/// SafeAreaData.areaType. 0 is neither, which SafeAreaData.isInSafeArea treats as outside.
/// </summary>
public enum SAFE_AREA_TYPE
{
    CIRCULAR = 1,
    RECTANGLE = 2,
}
