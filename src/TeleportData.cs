/// <summary>
/// Holds a target position, a radius and a showBody flag. The flag gates both resource getters:
/// srcCid and modelSrc return the stored id when it is true and an empty string when it is false.
/// </summary>
public class TeleportData : ThingData
{
    /// <summary>
    /// x坐标
    /// </summary>
    public float targetX;
    /// <summary>
    /// y坐标
    /// </summary>
    public float targetY;
    /// <summary>
    /// z坐标
    /// </summary>
    public float targetZ;
    public float radius;

    private bool _showBody = true;
    public bool showBody
    {
        get
        {
            return _showBody;
        }
        set
        {
            _showBody = value;
        }
    }

    private string _srcCid = "chuansong";
    public override string srcCid
    {
        get
        {
            if (_showBody)
            {
                return _srcCid;
            }

            return "";
        }
    }

    /// <summary>
    /// This setter is write-only. Setting it while showBody is false only shows once showBody is
    /// true again, since until then both getters return an empty string.
    /// </summary>
    public string setSrcCid
    {
        set
        {
            _srcCid = value;
        }
    }

    public override string modelSrc
    {
        get
        {
            if (_showBody)
            {
                return _srcCid;
            }

            return "";
        }
    }
}
