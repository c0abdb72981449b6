/// <summary>
/// What AnimalPlayer.addHangerEffect hangs on a body: the effect config entry named by id (model
/// path and folder, hangPath as the bone, "base" or empty meaning the root), and the hanger slot
/// (type) it occupies. Without a config entry the id is taken as the model under /effects.
/// </summary>
public class PlayerEffectData
{
    public const string BASE_BONE = "base";

    /// <summary>Where the effect hangs: a bone name of the avatar, or "base" for the root.</summary>
    public class PosData
    {
        public string bone;
    }

    public int type;
    public string path;
    public string floder;

    private PosData pos = new PosData();

    public PlayerEffectData(string id)
    {
        EffectConfigData config = EffectConfigData.getEffectConfig(id);
        pos.bone = BASE_BONE;
        if (config != null)
        {
            path = config.path;
            floder = config.floder;
            if (!string.IsNullOrEmpty(config.hangPath))
            {
                pos.bone = config.hangPath;
            }
        }
        if (string.IsNullOrEmpty(path))
        {
            path = id;
        }
        if (string.IsNullOrEmpty(floder))
        {
            floder = "effects";
        }
    }

    /// <summary>
    /// Hanging place for a ride state (ThingPlayer.getRideState). One place serves every state: the
    /// effect follows its bone wherever the avatar sits.
    /// </summary>
    public PosData getPosData(int rideState)
    {
        return pos;
    }

    /// <summary>Bundle path of the effect model, as BaseEffect builds it.</summary>
    public string filePath
    {
        get { return UrlManager.ModelPath(path, "/" + floder); }
    }
}
