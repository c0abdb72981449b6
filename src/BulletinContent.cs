/*
 * Shows one white label that grows to fit its text, so getWidth reports the current text's
 * laid-out width.
 */
using UnityEngine;

public class BulletinContent : DisplayObject
{
    private TextField txt;

    public BulletinContent(GameObject go)
        : base(go)
    {
        buildShowItem();
    }

    protected override void buildShowItem()
    {
        base.buildShowItem();
        txt = UICreate.createLabel(content, "", 0, -2, 100, 30, 24);
        txt.overflowMethod = UILabel.Overflow.ResizeFreely;
        txt.color = Color.white;
        txt.setDepth(5);
    }

    public void setText(string str)
    {
        // Wraps the text in white color markup, which overrides any color tag the string itself
        // opens first.
        txt.text = LanUtil.StringProfile("[ffffff]", str, "[-]");
    }

    public float getWidth()
    {
        return txt.localSize.x;
    }
}
