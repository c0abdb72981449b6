using UnityEngine;

/// <summary>
/// A scene NPC (data is a MonsterData of kind NPC). It plays its selection line when talked to and
/// can carry a task marker effect over its head.
/// </summary>
public class NpcPlayer : AnimalPlayer
{
    /// <summary>
    /// Hanger slot of the task marker, beside the fixed slots 2 to 5 and the buff slots from 10000.
    /// </summary>
    public const int TASK_EFFECT_TYPE = 6;

    private int _taskEffect;

    public NpcPlayer(GameObject p = null) : base(p)
    {
    }

    /// <summary>
    /// Id of the task marker effect, 0 for none. Setting it swaps the marker at once.
    /// </summary>
    public int taskEffect
    {
        get { return _taskEffect; }
        set
        {
            if (_taskEffect == value)
            {
                return;
            }
            _taskEffect = value;
            addHangerEffect(TASK_EFFECT_TYPE, value != 0 ? value.ToString() : null);
        }
    }

    /// <summary>
    /// The base replays the buff effects after clearing every hanger effect, so the task marker is
    /// put back here.
    /// </summary>
    public override void loadBodyComplete(LoadRequest lr, object paramObj)
    {
        base.loadBodyComplete(lr, paramObj);
        if (_taskEffect != 0)
        {
            addHangerEffect(TASK_EFFECT_TYPE, _taskEffect.ToString());
        }
    }

    /// <summary>
    /// Plays the monster config's selected_sound on the NPC channel, stopping the previous line.
    /// </summary>
    public void playSelectedSound()
    {
        MonsterData md = data as MonsterData;
        if (md == null || string.IsNullOrEmpty(md.selectedSound))
        {
            return;
        }
        AudioManager.playNpcSound(md.selectedSound);
    }
}
