/// <summary>
/// Damage sources of fly text, indexing the TextTweenDefine sprite arrays (*_SOURCE): MINE is the own
/// role, whose crits use my_cri_txt; DAMAGE is the shield source, shown as hdcri when fully absorbed.
/// </summary>
public enum ATT_RADIO_TYPE
{
    MINE = TextTweenDefine.MY_SOURCE,
    DAMAGE = TextTweenDefine.HUDUN_SOURCE,
}
