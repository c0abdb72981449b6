// Stand-in for NGUI: helpers and tweens (NGUIMath, UITweener).
using UnityEngine;

public static class NGUIMath
{
    /// <summary>Bounds of the enabled widgets under trans (itself included) in trans's space; zero when there are none.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        Bounds result = new Bounds(Vector3.zero, Vector3.zero);
        bool any = false;
        foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>())
        {
            if (!w.enabled) continue;
            Bounds b = w.CalculateBounds();
            for (int i = 0; i < 4; i++)
            {
                Vector3 corner = new Vector3(i < 2 ? b.min.x : b.max.x, i % 2 == 0 ? b.min.y : b.max.y, 0);
                Vector3 p = trans.InverseTransformPoint(w.transform.TransformPoint(corner));
                if (any) result.Encapsulate(p); else { result = new Bounds(p, Vector3.zero); any = true; }
            }
        }
        return result;
    }
}

/// <summary>Base of NGUI's tweens; only its play style is used.</summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
}
