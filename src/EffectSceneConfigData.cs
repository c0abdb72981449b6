/// <summary>
/// 主界面特效配置
/// </summary>
public class EffectSceneConfigData : BaseSceneConfigData {
    /// <summary>
    /// 特效文件
    /// </summary>
    public string effectFile;
    /// <summary>
    /// 特效名字
    /// </summary>
    public string effectName;
    /// <summary>
    /// 特效X方向角度
    /// </summary>
    public float rotX;
    /// <summary>
    /// 特效Y方向角度
    /// </summary>
    public float rotY;
    /// <summary>
    /// 特效Z方向角度
    /// </summary>
    public float rotZ;
    /// <summary>
    /// 特效X方向缩放
    /// </summary>
    public float scaX;
    /// <summary>
    /// 特效Y方向缩放
    /// </summary>
    public float scaY ;
    /// <summary>
    /// 特效Z方向缩放
    /// </summary>
    public float scaZ;
}
