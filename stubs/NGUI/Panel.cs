// Stand-in for NGUI: panels and containers (UIPanel, UIDrawCall, UIRoot, UIScrollView, UIWidgetContainer).
using UnityEngine;

/// <summary>Groups the widgets below it: depth, render queue and clipping as the code sets them.</summary>
public class UIPanel : UIRect
{
    public enum RenderQueue { Automatic, StartAt, Explicit }

    UIDrawCall mDrawCall;
    public int depth;
    public RenderQueue renderQueue = RenderQueue.Automatic;
    public int startingRenderQueue = 3000;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public Vector2 clipSoftness = new Vector2(4, 4);
    public Vector2 clipOffset;
    public Vector4 baseClipRegion;
    public bool anchorOffset;
    public bool widgetsAreStatic;

    /// <summary>All widgets of a panel share one draw call here.</summary>
    internal UIDrawCall drawCall { get { return mDrawCall ?? (mDrawCall = new UIDrawCall(this)); } }
}

/// <summary>The batch a panel draws its widgets in; only its render queue is kept.</summary>
public class UIDrawCall
{
    public enum Clipping { None = 0, SoftClip = 3 }

    readonly UIPanel panel;
    internal UIDrawCall(UIPanel panel) { this.panel = panel; }

    /// <summary>The panel's startingRenderQueue when it sets one (StartAt, Explicit), else the transparent queue 3000.</summary>
    public int finalRenderQueue { get { return panel.renderQueue == UIPanel.RenderQueue.Automatic ? 3000 : panel.startingRenderQueue; } }
}

/// <summary>The root of the interface: how it scales to the screen.</summary>
public class UIRoot : MonoBehaviour
{
    public enum Scaling { Flexible }

    public Scaling scalingStyle = Scaling.Flexible;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;
}

public class UIScrollView : MonoBehaviour { }

public class UIWidgetContainer : MonoBehaviour { }
