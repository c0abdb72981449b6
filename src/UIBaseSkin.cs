/*
 * Builds a UI hierarchy from a flat item list that a subclass supplies by overriding getSkinList.
 * buildSkin walks the list in order, creating each item through UICreate under the GameObject
 * registered for its parent name. It records each created GameObject by name so later items can
 * nest under it. Widgets are also returned through skinItems by name, while containers only join
 * the name map.
 */
using System.Collections.Generic;
using UnityEngine;

/**皮肤的基类
 * **/
public class UIBaseSkin {
    public const int UI_CONTAINER = 1;
    public const int UI_SPRITE = 2;
    public const int UI_LABEL = 3;
    public const int UI_CHECKBOX = 4;
    public const int UI_BUTTON = 5;
    public const int UI_COSTOM = 6;
    public const int UI_TEXTINPUT = 7;
    public const int UI_IMAGE = 8;
    public const int UI_PB = 9;
    /// <summary>
    /// go is registered as "content", the root parent name. An item whose parent name was not
    /// created by an earlier item makes the dictionary lookup throw, so parents must come before
    /// children in the list.
    /// </summary>
    public void buildSkin(GameObject go, Dictionary<string, UIComponent> skinItems) {
        List<UIItemStruct> dataList = getSkinList();

        if (dataList != null) {
            int len = dataList.Count;

            Dictionary<string, GameObject> objList = new Dictionary<string, GameObject>();
            objList["content"] = go;

            for (int i = 0; i < len; i++) {
                UIItemStruct data = dataList[i];

                // Types without a case, such as UI_COSTOM, are skipped silently; a repeated name
                // overwrites the earlier entry in both maps.
                switch (data.type) {
                    case UI_CONTAINER:
                        this.createContaner(objList, data);
                        break;
                    case UI_SPRITE:
                        skinItems[data.name] = this.createUIAtlasImage(objList, data);
                        break;
                    case UI_LABEL:
                        skinItems[data.name] = this.createLabel(objList, data);
                        break;
                    case UI_CHECKBOX:
                        skinItems[data.name] = this.createCheckBox(objList, data);
                        break;
                    case UI_BUTTON:
                        skinItems[data.name] = this.createButton(objList, data);
                        break;
                    case UI_TEXTINPUT:
                        skinItems[data.name] = this.createInput(objList, data);
                        break;
                    case UI_IMAGE:
                        skinItems[data.name] = this.createImage(objList, data);
                        break;

                    case UI_PB:
                        skinItems[data.name] = this.createProgressBar(objList, data);
                        break;
                }
            }
        }
    }

    private void createContaner(Dictionary<string, GameObject> objList, UIItemStruct data) {
        // Containers take a z position and are not added to skinItems.
        GameObject item = UICreate.createGameObject(objList[data.parent], data.x, data.y, data.z);
        item.name = data.name;
        objList[data.name] = item;
    }

    // 不动图片
    private UIComponent createUIAtlasImage(Dictionary<string, GameObject> objList, UIItemStruct data) {
        AtlasImage ai = UICreate.createUIAtlasImage(objList[data.parent], data.atlas, data.spriteName, data.x, data.y, data.width, data.height);
        ai.depth = data.depth;
        ai.pivot = this.getPivot(data.pivot);
        // The component's mainContent GameObject, not the component itself, is what children nest
        // under.
        objList[data.name] = ai.mainContent;
        return ai;
    }

    private UIComponent createLabel(Dictionary<string, GameObject> objList, UIItemStruct data) {
        // Labels and inputs also take fontsize; sprites, labels and inputs read their pivot
        // through getPivot.
        TextField label = UICreate.createLabel(objList[data.parent], data.txt, data.x, data.y, data.width, data.height, data.fontsize);
        label.depth = data.depth;
        label.pivot = this.getPivot(data.pivot);

        objList[data.name] = label.mainContent;
        return label;
    }

    private UIComponent createCheckBox(Dictionary<string, GameObject> objList, UIItemStruct data) {
        CheckBox cb = UICreate.createCheckBox(objList[data.parent], data.txt, data.x, data.y, data.width, data.height);
        cb.depth = data.depth;

        // Check boxes and buttons get a style from data instead of a pivot.
        cb.setStyle(data.style);
        objList[data.name] = cb.mainContent;
        return cb;
    }

    private UIComponent createButton(Dictionary<string, GameObject> objList, UIItemStruct data) {
        Button bt = UICreate.createButton(objList[data.parent], data.txt, data.x, data.y, data.width, data.height);
        bt.depth = data.depth;

        bt.setStyle(data.style);
        objList[data.name] = bt.mainContent;
        return bt;
    }

    private UIComponent createInput(Dictionary<string, GameObject> objList, UIItemStruct data) {
        TextInput ti = UICreate.createInput(objList[data.parent], data.txt, data.x, data.y, data.width, data.height, data.fontsize);
        ti.depth = data.depth;
        ti.pivot = this.getPivot(data.pivot);

        objList[data.name] = ti.mainContent;
        return ti;
    }


    private UIComponent createImage(Dictionary<string, GameObject> objList, UIItemStruct data) {
        // The image source is passed as null; only geometry and depth come from data.
        Image im = UICreate.createImage(objList[data.parent], null, data.x, data.y, data.width, data.height);
        im.depth = data.depth;
        objList[data.name] = im.mainContent;
        return im;
    }

    private UIComponent createProgressBar(Dictionary<string, GameObject> objList, UIItemStruct data) {
        ProgressBar pb = UICreate.createProgressBar(objList[data.parent], data.bgAtals, data.bgSpriteName, data.barAtals, data.barSpriteName, data.x, data.y, data.width, data.height);
        pb.setBarOffset(data.offsetWidth, data.offsetHeight);
        pb.depth = data.depth;
        objList[data.name] = pb.mainContent;
        return pb;
    }

    /// <summary>
    /// Maps 1–9 like a keypad read row by row, so 6 gives Right and 8 gives Bottom. 0, negatives
    /// and values above 9 fall back to Left, not Center.
    /// </summary>
    private UIWidget.Pivot getPivot(int v) {
        // 1,2,3
        // 4,5,6
        // 7,8,9
        // TopLeft, Top, TopRight,
        // Left, Center, Right,
        // BottomLeft, Bottom, BottomRight
        if (v == 1) {
            return UIWidget.Pivot.TopLeft;
        }
        if (v == 2) {
            return UIWidget.Pivot.Top;
        }
        if (v == 3) {
            return UIWidget.Pivot.TopRight;
        }

        if (v == 4) {
            return UIWidget.Pivot.Left;
        }
        if (v == 5) {
            return UIWidget.Pivot.Center;
        }
        if (v == 6) {
            return UIWidget.Pivot.Right;
        }

        if (v == 7) {
            return UIWidget.Pivot.BottomLeft;
        }
        if (v == 8) {
            return UIWidget.Pivot.Bottom;
        }
        if (v == 9) {
            return UIWidget.Pivot.BottomRight;
        }
        return UIWidget.Pivot.Left;
    }

    /// <summary>
    /// Subclasses override this to return their item list; null means buildSkin creates nothing.
    /// </summary>
    virtual protected List<UIItemStruct> getSkinList() {
        return null;
    }
}
