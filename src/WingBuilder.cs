/// <summary>
/// Worn-item slots passed to MountPlayer.initPutOn (the MpData slot numbers of getPutOnData).
/// </summary>
public static class WingBuilder
{
    public const int TYPE_WING = MpData.WING;
    public const int TYPE_FAIRY = MpData.FAIRY;
    public const int TYPE_FAQI = MpData.FAQI;
    public const int TYPE_FOOTHOLD = MpData.SPOOR;
    public const int TYPE_FASHION = MpData.FASHIN_HEAD;
    public const int TYPE_LONGMAI = MpData.LONGMAI;
}
