// Stand-in for NGUI: text (UILabel with its plain text measure, UIFont, UIInput).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A bitmap font; a label measures with its own font size, so the font only holds its name.</summary>
public class UIFont : MonoBehaviour { }

/// <summary>
/// Text measured in the simplest way: a character below 128 is half the font size wide, any other
/// character the full font size, plus spacingX between characters; a line is fontSize high, plus
/// spacingY between lines. NGUI markup ([ff0000], [-], [b], [url=...] ...) is not printed.
/// </summary>
public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }
    public enum Overflow { ClampContent, ResizeFreely, ResizeHeight }
    public enum Crispness { Never }

    struct Glyph { public string url; public float x, w; }

    string mText = "";
    int mFontSize = 16, mMaxLines, mSpacingX, mSpacingY;
    Overflow mOverflow = Overflow.ClampContent;
    Vector2 mPrinted;
    public UIFont bitmapFont;
    public Crispness keepCrispWhenShrunk;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

    public string text { get { return mText; } set { mText = value ?? ""; Process(); } }
    public int fontSize { get { return mFontSize; } set { mFontSize = value; Process(); } }
    public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; Process(); } }
    public int maxLineCount { get { return mMaxLines; } set { mMaxLines = value; Process(); } }
    public int spacingX { get { return mSpacingX; } set { mSpacingX = value; Process(); } }
    public int spacingY { get { return mSpacingY; } set { mSpacingY = value; Process(); } }

    /// <summary>Size of the text as printed with the current settings.</summary>
    public Vector2 printedSize { get { return mPrinted; } }

    /// <summary>Size that str would take with the current settings.</summary>
    public Vector2 lastPrintedSize(string str)
    {
        Vector2 size;
        Layout(str ?? "", out size);
        return size;
    }

    public void UpdateNGUIText() { Process(); }

    protected override void OnResize() { Process(); }

    /// <summary>Measures the text; ResizeFreely takes the printed size, ResizeHeight the printed height.</summary>
    void Process()
    {
        Layout(mText, out mPrinted);
        if (mOverflow == Overflow.ResizeFreely) { mWidth = Mathf.RoundToInt(mPrinted.x); mHeight = Mathf.RoundToInt(mPrinted.y); }
        else if (mOverflow == Overflow.ResizeHeight) mHeight = Mathf.RoundToInt(mPrinted.y);
        base.OnResize();
    }

    /// <summary>Lines of printed characters with their x and width; wraps at the width unless ResizeFreely.</summary>
    List<List<Glyph>> Layout(string s, out Vector2 size)
    {
        bool wrap = mOverflow != Overflow.ResizeFreely;
        int maxLines = mMaxLines > 0 ? mMaxLines : int.MaxValue;
        if (mOverflow == Overflow.ClampContent) maxLines = Math.Min(maxLines, (mHeight + mSpacingY) / Math.Max(1, mFontSize + mSpacingY));
        List<List<Glyph>> lines = new List<List<Glyph>>();
        List<Glyph> line = new List<Glyph>();
        string url = null;
        float x = 0;
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            if (c == '[')
            {
                int end = s.IndexOf(']', i);
                if (end > i && IsTag(s.Substring(i + 1, end - i - 1), ref url)) { i = end; continue; }
            }
            if (c == '\n') { lines.Add(line); line = new List<Glyph>(); x = 0; continue; }
            float w = c < 128 ? mFontSize * 0.5f : mFontSize;
            float gx = line.Count > 0 ? x + mSpacingX : 0;
            if (wrap && line.Count > 0 && gx + w > mWidth) { lines.Add(line); line = new List<Glyph>(); gx = 0; }
            line.Add(new Glyph { url = url, x = gx, w = w });
            x = gx + w;
        }
        if (s.Length > 0) lines.Add(line);
        if (lines.Count > maxLines) lines.RemoveRange(maxLines, lines.Count - maxLines);
        float maxW = 0;
        foreach (List<Glyph> l in lines) if (l.Count > 0) maxW = Math.Max(maxW, l[l.Count - 1].x + l[l.Count - 1].w);
        size = new Vector2(maxW, lines.Count == 0 ? 0 : lines.Count * mFontSize + (lines.Count - 1) * mSpacingY);
        return lines;
    }

    static bool IsTag(string t, ref string url)
    {
        if (t.StartsWith("url=")) { url = t.Substring(4); return true; }
        if (t == "/url") { url = null; return true; }
        switch (t)
        {
            case "-": case "b": case "/b": case "i": case "/i": case "u": case "/u": case "s": case "/s":
            case "sub": case "/sub": case "sup": case "/sup": case "c": case "/c": return true;
        }
        if (t.Length != 6 && t.Length != 8) return false;
        foreach (char ch in t) if (!Uri.IsHexDigit(ch)) return false;
        return true;
    }

    /// <summary>The [url=...] under a world point, or null. Text is aligned in the rectangle by the pivot.</summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        Vector2 size;
        List<List<Glyph>> lines = Layout(mText, out size);
        Vector3 p = transform.InverseTransformPoint(worldPos);
        Vector2 po = pivotOffset;
        float top = (1 - po.y) * size.y;
        int li = Mathf.FloorToInt((top - p.y) / Math.Max(1, mFontSize + mSpacingY));
        if (li < 0 || li >= lines.Count) return null;
        List<Glyph> line = lines[li];
        float lw = line.Count > 0 ? line[line.Count - 1].x + line[line.Count - 1].w : 0;
        float left = -po.x * lw;
        foreach (Glyph g in line) if (p.x >= left + g.x && p.x < left + g.x + g.w) return g.url;
        return null;
    }
}

/// <summary>An input field over a label: the label shows the value, or defaultText in defaultColor while it is empty.</summary>
public class UIInput : MonoBehaviour
{
    public enum Validation { None, Integer }
    public delegate char OnValidate(string text, int charIndex, char addedChar);

    string mValue = "", mDefaultText = "";
    public UILabel label;
    public Validation validation = Validation.None;
    public int characterLimit;
    public OnValidate onValidate;
    public Color activeTextColor = Color.white;
    public Color defaultColor = new Color(0.7f, 0.7f, 0.7f);

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (characterLimit > 0 && mValue.Length > characterLimit) mValue = mValue.Substring(0, characterLimit);
            UpdateLabel();
        }
    }

    public string defaultText { get { return mDefaultText; } set { mDefaultText = value ?? ""; UpdateLabel(); } }

    public void Start() { UpdateLabel(); }

    /// <summary>Text typed into an enabled field (raised as UICamera.Notify(go, "OnInput", text)): each character goes
    /// at the end unless characterLimit is reached, the validation refuses it (Integer: digits, '-' only first) or
    /// onValidate answers 0 for it.</summary>
    void OnInput(string text)
    {
        if (!enabled) return;
        foreach (char c in text)
        {
            if (characterLimit > 0 && mValue.Length >= characterLimit) return;
            if (validation == Validation.Integer && !char.IsDigit(c) && !(c == '-' && mValue.Length == 0)) continue;
            char ch = onValidate != null ? onValidate(mValue, mValue.Length, c) : c;
            if (ch != 0) value = mValue + ch;
        }
    }

    void UpdateLabel()
    {
        if (label == null) return;
        bool empty = mValue.Length == 0;
        label.text = empty ? mDefaultText : mValue;
        label.color = empty ? defaultColor : activeTextColor;
    }
}
