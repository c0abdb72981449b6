/*
 * A ThingPlayer subclass that always reports itself as in view.
 */
using UnityEngine;

public class MouseClickEffect : ThingPlayer
{
    public MouseClickEffect(GameObject p = null) : base(p)
    {
    }

    protected override bool isInView()
    {
        return true;
    }
}
