// Stand-in for NGUI: input events (UIEventListener, UICamera with Notify and a plain touch on a GameObject).
using System.Collections.Generic;
using UnityEngine;

/// <summary>Holds handlers for the NGUI events that reach its GameObject.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

    /// <summary>The listener of go, added when it has none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

/// <summary>
/// Sits on the interface camera. Events go out by name to the MonoBehaviours of a GameObject
/// (Notify); Press and Click stand in for a touch on a GameObject: it reaches the object only while
/// the object is active and has an enabled collider, as NGUI's raycast needs.
/// </summary>
public class UICamera : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    static readonly List<UICamera> list = new List<UICamera>();

    /// <summary>Called for every click, before the clicked object hears of it.</summary>
    public static VoidDelegate onClick;

    /// <summary>The camera of the first enabled UICamera.</summary>
    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera c in list)
            {
                Camera cam = c.GetComponent<Camera>();
                if (cam != null) return cam;
            }
            return null;
        }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    /// <summary>Calls funcName(obj) on every MonoBehaviour of an active go, e.g. Notify(go, "OnPress", true).</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    static bool Touchable(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        foreach (Collider c in go.GetComponents<Collider>()) if (c.enabled) return true;
        return false;
    }

    /// <summary>A touch going down (true) or up (false) on go: OnPress(pressed). False when the touch can't reach go.</summary>
    public static bool Press(GameObject go, bool pressed)
    {
        if (!Touchable(go)) return false;
        Notify(go, "OnPress", pressed);
        return true;
    }

    /// <summary>A whole tap on go: OnPress(true), OnPress(false), then onClick and OnClick. False when the touch can't reach go.</summary>
    public static bool Click(GameObject go)
    {
        if (!Press(go, true)) return false;
        Notify(go, "OnPress", false);
        if (onClick != null) onClick(go);
        Notify(go, "OnClick", null);
        return true;
    }
}
