// Stand-in for NGUI: the widget classes (UIRect, UIWidget, UIBasicSprite, UISprite, UITexture) and atlases (UIAtlas, UISpriteData).
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    /// <summary>The nearest UIRect on an ancestor of this object.</summary>
    public UIRect parent
    {
        get
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                UIRect r = t.GetComponent<UIRect>();
                if (r != null) return r;
            }
            return null;
        }
    }
}

/// <summary>A rectangle of width x height placed around its pivot; holds depth, colour and material. Nothing is drawn.</summary>
public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    protected int mWidth = 100, mHeight = 100;
    Pivot mPivot = Pivot.Center;
    UIPanel mPanel;
    public int depth;
    public Color color = Color.white;
    public bool autoResizeBoxCollider;

    public int width { get { return mWidth; } set { SetDimensions(value, mHeight); } }
    public int height { get { return mHeight; } set { SetDimensions(mWidth, value); } }
    public Pivot pivot { get { return mPivot; } set { mPivot = value; OnResize(); } }
    public float alpha { get { return color.a; } set { color.a = value; } }
    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }
    public virtual Material material { get; set; }
    public virtual Texture mainTexture { get; set; }
    // A plain widget draws with its material's shader; UITexture keeps a shader of its own.
    public virtual Shader shader { get { return material != null ? material.shader : null; } set { } }

    public void SetDimensions(int w, int h)
    {
        mWidth = w;
        mHeight = h;
        OnResize();
    }

    /// <summary>Called when the size or pivot changes: the collider follows the widget when autoResizeBoxCollider is set.</summary>
    protected virtual void OnResize()
    {
        if (!autoResizeBoxCollider) return;
        BoxCollider box = GetComponent<BoxCollider>();
        if (box == null) return;
        Bounds b = CalculateBounds();
        box.center = b.center;
        box.size = new Vector3(b.size.x, b.size.y, box.size.z);
    }

    /// <summary>Offset of the pivot inside the rectangle: x 0 left .. 1 right, y 0 bottom .. 1 top.</summary>
    internal Vector2 pivotOffset
    {
        get
        {
            int i = (int)mPivot;
            return new Vector2((i % 3) * 0.5f, 1f - (i / 3) * 0.5f);
        }
    }

    /// <summary>The rectangle in the widget's own space.</summary>
    public Bounds CalculateBounds()
    {
        Vector2 po = pivotOffset;
        Vector3 min = new Vector3(-po.x * mWidth, -po.y * mHeight, 0);
        Bounds b = new Bounds();
        b.SetMinMax(min, min + new Vector3(mWidth, mHeight, 0));
        return b;
    }

    /// <summary>The nearest UIPanel on this object or above it, looked up again after ParentHasChanged.</summary>
    internal UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = gameObject.GetComponentInParent<UIPanel>();
            return mPanel;
        }
    }

    /// <summary>The panel's draw call; null while the widget is hidden or has no panel.</summary>
    public UIDrawCall drawCall { get { return isActiveAndEnabled && panel != null ? panel.drawCall : null; } }

    public void ParentHasChanged() { mPanel = null; }
    public void MarkAsChanged() { OnResize(); }
    public void Update() { if (mPanel != null && !transform.IsChildOf(mPanel.transform)) mPanel = null; }
}

public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
    public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }
    public enum AdvancedType { Invisible, Sliced, Tiled }

    float mFillAmount = 1f;
    public Type type = Type.Simple;
    public FillDirection fillDirection = FillDirection.Radial360;
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

    /// <summary>Takes the native size of what the widget shows, when it has one.</summary>
    public virtual void MakePixelPerfect() { }
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;
    // A sprite draws with its atlas's material and texture.
    public override Material material { get { return atlas != null ? atlas.spriteMaterial : null; } set { } }
    public override Texture mainTexture { get { return material != null ? material.mainTexture : null; } set { } }

    public override void MakePixelPerfect()
    {
        UISpriteData sp = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (sp != null) SetDimensions(sp.width, sp.height);
    }
}

public class UITexture : UIBasicSprite
{
    Shader mShader;
    public Rect uvRect = new Rect(0, 0, 1, 1);
    public override Shader shader
    {
        get
        {
            if (material != null) return material.shader;
            if (mShader == null) mShader = Shader.Find("Unlit/Transparent Colored");
            return mShader;
        }
        set { mShader = value; }
    }

    public override void MakePixelPerfect()
    {
        Texture tex = mainTexture != null ? mainTexture : material != null ? material.mainTexture : null;
        if (tex != null) SetDimensions(tex.width, tex.height);
    }
}

/// <summary>A sprite of an atlas: its name and size.</summary>
public class UISpriteData
{
    public string name;
    public int width;
    public int height;
}

/// <summary>A set of named sprites sharing one material.</summary>
public class UIAtlas : MonoBehaviour
{
    public Material spriteMaterial;
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (UISpriteData s in spriteList) if (s.name == name) return s;
        return null;
    }
}
