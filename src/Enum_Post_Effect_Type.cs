/// <summary>
/// Payload of ADD_POST_EFFECT / REMOVE_POST_EFFECT (sent as a number).
/// </summary>
public enum Enum_Post_Effect_Type
{
    Bloom = 1,
    WaterWave = 2,
}
