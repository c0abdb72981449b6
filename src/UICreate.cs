/*
 * Builds UIWidget-based elements and plain GameObjects under a given parent, plus layout, style
 * and numeral helpers. Most widget factories first ask PoolManager for a recycled instance of the
 * requested type; when none comes back they construct one with the parent, and otherwise they
 * reparent the recycled one. In both cases they then reset scale to 1, apply position and, where
 * the type takes one, size, zero the content's rotation and set the type's own content.
 * caculateBounds measures active widgets in a transform's own space, the addStyle and
 * setStyleUIAtlas methods forward to the Style singleton, and createLabelnumBig turns a small
 * number string into Chinese numerals.
 */
using System;
using UnityEngine;
public class UICreate
{
    public static GameObject createGameObject(GameObject p, float x, float y)
    {
        // The shorter overloads fill missing coordinates with 0; createGameObject(p, 5) places the
        // object at local (5, 0, 0) under p.
        return createGameObject(p, x, y, 0);
    }

    public static GameObject createGameObject(GameObject p, float x)
    {
        return createGameObject(p, x, 0, 0);
    }

    public static GameObject createGameObject(GameObject p)
    {
        return createGameObject(p, 0, 0, 0);
    }

    public static GameObject createGameObject(GameObject p, float x, float y, float z)
    {
        // The parent is attached before the local values are set, because assigning
        // transform.parent keeps the world pose; setting rotation, scale and position afterwards
        // places the object relative to p. With p null it stays at the scene root on the default
        // layer, and the coordinates act as world coordinates.
        GameObject obj = new GameObject();
        obj.name = "gameObject";
        if (p != null)
        {
            // Copying the parent's layer lets the same cameras that draw the parent also draw the
            // child.
            obj.layer = p.layer;
            obj.transform.parent = p.transform;
        }
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }
    // 遮罩
    public static MaskObj createMask(GameObject p, int x = 0, int y = 0, int w = 100, int h = 30, int t = 0)
    {
        // Unlike the widget factories below, a mask is always newly constructed and never taken
        // from PoolManager; t is passed only to the MaskObj constructor.
        MaskObj obj = new MaskObj(p, t);
        obj.setLocation(x, y);
        obj.SetDimensions(w, h);
        return obj;
    }

    //lable
    public static TextField createLabel(GameObject p, string lab = "label", int x = 0, int y = 0, int w = 100, int h = 30, int fontSize = 20)
    {
        // The pooled branch reads p.transform, so p must not be null whenever PoolManager returns
        // an instance.
        TextField text = PoolManager.getPoolObject(typeof(TextField)) as TextField;
        
        if (text == null)
        {
            text = new TextField(p);
        }
        else
        {
            text.setParent(p.transform);
        }

        // Every property is reassigned on both paths, so a recycled label keeps none of its
        // previous text, pivot, size, position, rotation or font size.
        text.text = lab;
        text.setSacle(1, 1, 1);
        text.pivot = UIWidget.Pivot.Left;
        text.SetDimensions(w, h);
        text.setLocation(x, y);
        text.mainContent.transform.localEulerAngles = Vector3.zero;
        text.fontSize = fontSize;
        return text;
    }

    public static TextInput createInput(GameObject p, string lab = "label", int x = 0, int y = 0, int w = 100, int h = 30, int fontSize = 20)
    {
        PoolManager.getPoolObject(typeof(TextInput));
        // The input is always constructed new with the parent.
        TextInput input = new TextInput(p);
        input.text = lab;
        // The same string serves as both the current text and defaultText.
        input.defaultText = lab;
        input.setSacle(1, 1, 1);
        input.SetDimensions(w, h);
        input.setLocation(x, y);
        input.mainContent.transform.localEulerAngles = Vector3.zero;
        input.fontSize = fontSize;

        return input;
    }
    // UI图集图片
    public static AtlasImage createUIAtlasImage(GameObject p, string atlas, string spiteName, int x = 0, int y = 0, int w = 0, int h = 0)
    {
        // w and h default to 0 and go straight to SetDimensions; the atlas sprite is assigned
        // last, after size, position and a horizontal fill direction.
        AtlasImage image = PoolManager.getPoolObject(typeof(AtlasImage)) as AtlasImage;
        if (image == null)
        {
            image = new AtlasImage(p);

        }
        else
        {
            image.setParent(p.transform);
        }

        image.setSacle(1, 1, 1);
        image.SetDimensions(w, h);
        image.setLocation(x, y);
        image.mainContent.transform.localEulerAngles = Vector3.zero;
        image.fillDirection = UIBasicSprite.FillDirection.Horizontal;
        image.setAltas(atlas, spiteName);
        return image;
    }

    public static FlyNumSprite createFlyNumSp(GameObject p, string atlas, string spiteName, int x = 0, int y = 0, int w = 0, int h = 0)
    {
        // Follows the same pooled-or-new steps as createUIAtlasImage, but sets no fill direction.
        FlyNumSprite spirte = PoolManager.getPoolObject(typeof(FlyNumSprite)) as FlyNumSprite;
        if (spirte == null)
        {
            spirte = new FlyNumSprite(p);
        }
        else
        {
            spirte.setParent(p.transform);
        }
        spirte.setSacle(1, 1, 1);
        spirte.SetDimensions(w, h);
        spirte.setLocation(x, y);
        spirte.mainContent.transform.localEulerAngles = Vector3.zero;
        spirte.setAltas(atlas, spiteName);

        return spirte;
    }

    // 图片
    public static Image createImage(GameObject p, string url, int x = 0, int y = 0, int w = 0, int h = 0)
    {
        Image image = PoolManager.getPoolObject(typeof(Image)) as Image;
        if (image == null)
        {
            image = new Image(p);
        }
        else
        {
            image.setParent(p.transform);
        }

        image.setSacle(1, 1, 1);

        image.SetDimensions(w, h);
        image.setLocation(x, y);
        image.mainContent.transform.localEulerAngles = Vector3.zero;
        // url is applied only after size and position are set.
        image.setUrl(url);
        return image;
    }
    // 按钮
    public static Button createButton(GameObject p, string label, int x = 0, int y = 0, int w = 120, int h = 40)
    {
        Button button = PoolManager.getPoolObject(typeof(Button)) as Button;
        if (button == null)
        {
            button = new Button(p);
        }
        else
        {
            button.setParent(p.transform);
        }

        button.setSacle(1, 1, 1);
        button.SetDimensions(w, h);
        button.setLocation(x, y);
        button.mainContent.transform.localEulerAngles = Vector3.zero;
        // Buttons and check boxes share a default size of 120 by 40 and take their text through
        // label after the transform reset.
        button.label = label;
        return button;
    }

    // 选择框
    public static CheckBox createCheckBox(GameObject p, string label, int x = 0, int y = 0, int w = 120, int h = 40)
    {
        CheckBox check = PoolManager.getPoolObject(typeof(CheckBox)) as CheckBox;
        if (check == null)
        {
            check = new CheckBox(p);
        }
        else
        {
            check.setParent(p.transform);
        }

        check.setSacle(1, 1, 1);
        check.SetDimensions(w, h);
        check.setLocation(x, y);
        check.mainContent.transform.localEulerAngles = Vector3.zero;
        check.label = label;
        return check;
    }

    // 进度条
    public static ProgressBar createProgressBar(GameObject p, string bgAtals, string bgSpriteName, string barAtals, string barSpriteName, int x = 0, int y = 0, int w = 120, int h = 30)
    {
        ProgressBar bar = PoolManager.getPoolObject(typeof(ProgressBar)) as ProgressBar;
        if (bar == null)
        {
            bar = new ProgressBar(p);
        }
        else
        {
            bar.setParent(p.transform);
        }
        bar.setSacle(1, 1, 1);
        bar.SetDimensions(w, h);
        bar.setLocation(x, y);
        // The bar sprite is set before the background sprite, although the signature lists the
        // background atlas first.
        bar.setBarAtlas(barAtals, barSpriteName);
        bar.setBarBgAtlas(bgAtals, bgSpriteName);
        bar.mainContent.transform.localEulerAngles = Vector3.zero;
        
        return bar;
    }
    // 特效UI
    public static UIEffect createUIEffect(GameObject p, string url = null, string modelName = null, int x = 0, int y = 0)
    {
        UIEffect effect = PoolManager.getPoolObject(typeof(UIEffect)) as UIEffect;

        if (effect == null)
        {
            effect = new UIEffect(p);
        }
        else
        {
            effect.setParent(p.transform);
        }

        // This factory sets no size; url and modelName may both stay null and are passed unchanged
        // to setUrl.
        effect.setSacle(1, 1, 1);
        effect.setLocation(x, y);
        effect.setUrl(url,modelName);
        effect.mainContent.transform.localEulerAngles = Vector3.zero;
        return effect;
    }

    // 视频图片
    public static VideoImage createVideoImage(GameObject p, string url, int x = 0, int y = 0, int w = 100, int h = 100)
    {
        VideoImage image = PoolManager.getPoolObject(typeof(VideoImage)) as VideoImage;
        if (image == null)
        {
            image = new VideoImage(p);
        }
        else
        {
            image.setParent(p.transform);
        }

        image.setSacle(1, 1, 1);
        image.SetDimensions(w, h);
        image.setLocation(x, y);
        image.setUrl(url);
        image.mainContent.transform.localEulerAngles = Vector3.zero;

        return image;
    }

    public static UIBounds caculateBounds(Transform trans)
    {
        UIBounds bounds;
        bounds = new UIBounds();
        // The box starts inverted, with min at 2147483647 and max at -2147483647 on x and y, so
        // the first active widget replaces both corners; with no active widgets the inverted box
        // is returned unchanged, and z stays 0.
        bounds.min = new Vector3(2147483647, 2147483647, 0);
        bounds.max = new Vector3(-2147483647, -2147483647, 0); ;
        foreach (UIWidget item in trans.GetComponentsInChildren<UIWidget>())
        {
            if (item.gameObject.activeInHierarchy)
            {
                // Widget bounds are in the widget's local space, so each corner goes to world
                // space and then into trans's space before merging. Example: an unrotated,
                // unscaled child at (10, 0) with bounds (-5, -5) to (5, 5) contributes min (5, -5)
                // and max (15, 5).
                Bounds widgetBounds = item.CalculateBounds();
                Vector3 tempVector3 = item.transform.TransformPoint(widgetBounds.min);
                tempVector3 = trans.InverseTransformPoint(tempVector3);
                Vector3 tempVector32 = item.transform.TransformPoint(widgetBounds.max);
                tempVector32 = trans.InverseTransformPoint(tempVector32);
                bounds.min.x = Math.Min(bounds.min.x, tempVector3.x);
                bounds.min.y = Math.Min(bounds.min.y, tempVector3.y);
                bounds.max.x = Math.Max(bounds.max.x, tempVector32.x);
                bounds.max.y = Math.Max(bounds.max.y, tempVector32.y);
            }
        }

        return bounds;
    }

    public static void setStyleUIAtlas(int t, string s1)
    {
        // These methods add nothing; they pass their arguments unchanged to the Style singleton.
        Style.getInstance().setStyleUIAtlas(t, s1);
    }
    public static void addStyle(int t, string atlas, string s1)
    {
        Style.getInstance().addStyle(t, atlas, s1);
    }

    public static void addStyle(int t, string atlas, string s1, string s2)
    {
        Style.getInstance().addStyle(t, atlas, s1, s2);
    }

    public static void addStyle(int t, string atlas, string s1, string s2, string s3)
    {
        Style.getInstance().addStyle(t, atlas, s1, s2, s3);
    }

    public static void addStyle(int t, string atlas, string s1, string s2, string s3, string s4)
    {
        Style.getInstance().addStyle(t, atlas, s1, s2, s3, s4);
    }

    public static string createLabelnumBig(string str)
    {
        char[] strArr = { '一', '二', '三', '四', '五', '六', '七', '八', '九', '十' };
        // '7' gives strArr[6], 七; '10' gives 十; '15' exceeds the array length of 10, so it becomes
        // 十 plus strArr[15 - 11], 五, giving 十五. 20 needs its own case, because the 11 to 19 rule
        // would give 十十. Values below 1 or above 20 index outside strArr and throw
        // IndexOutOfRangeException, and non-numeric text makes Convert.ToInt32 throw
        // FormatException.
        if (Convert.ToInt32(str) == 20)
        {
            str = string.Format("{0}{1}", strArr[1], strArr[9]);
        }
        else if (Convert.ToInt32(str) > strArr.Length)
        {
            str = "十" + string.Format("{0}", strArr[Convert.ToInt32(str) - 11]);
        }
        else
        {
            str = string.Format("{0}", strArr[Convert.ToInt32(str) - 1]);
        }
        return str;
    }
}
