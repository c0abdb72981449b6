using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A whole number drawn with one atlas sprite per character, named prefix + character ("g_1",
/// "h_-"), laid left to right numWidth apart from the content's origin. Setting num draws it with
/// the prefix of that moment.
/// </summary>
public class NumberImage : DisplayObject
{
    public string numAtlas = "number_atlas";
    public int numWidth = 26;
    public string prefix = "";

    private int _num;
    private List<AtlasImage> digits = new List<AtlasImage>();

    public NumberImage(GameObject go) : base(go)
    {
    }

    public int num
    {
        get { return _num; }
        set
        {
            _num = value;
            build();
        }
    }

    private void build()
    {
        clearDigits();
        string str = _num.ToString();
        for (int i = 0; i < str.Length; i++)
        {
            AtlasImage img = UICreate.createUIAtlasImage(content, numAtlas, prefix + str[i]);
            img.setLocation(i * numWidth + numWidth / 2f, 0);
            img.depth = _depth;
            digits.Add(img);
        }
    }

    public int getWidth()
    {
        return digits.Count * numWidth;
    }

    public override void setDepth(int value)
    {
        base.setDepth(value);
        for (int i = 0; i < digits.Count; i++)
        {
            digits[i].depth = value;
        }
    }

    private void clearDigits()
    {
        for (int i = 0; i < digits.Count; i++)
        {
            PoolManager.returnPoolObject(digits[i]);
        }
        digits.Clear();
    }

    public override void dispose()
    {
        clearDigits();
        base.dispose();
    }
}
