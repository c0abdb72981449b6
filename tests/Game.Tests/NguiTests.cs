using UnityEngine;
using Xunit;

public class NguiTests
{
    [Fact]
    public void TapOnUICreateButtonRunsItsClickHandler() => GameCopy.Run(ButtonTap);

    static void ButtonTap()
    {
        // A button needs the default font (its label) and style 1 (its skin); an empty atlas name loads nothing.
        MyUISettings.instance.setFontStyle(MyUISettings.defaultFontName, new GameObject("font").AddComponent<UIFont>());
        UICreate.addStyle(1, "", "btn_normal", "btn_down");

        Button button = UICreate.createButton(new GameObject("ngui test root"), "OK", 10, 20, 120, 40);
        GameObject clicked = null;
        button.addClickFuntion(go => clicked = go);
        GameObject target = button.mainContent.GetComponentInChildren<UIEventListener>().gameObject;

        Assert.True(UICamera.Click(target));
        Assert.Same(target, clicked);

        // Once the button is switched off its collider is too, so a tap no longer reaches it.
        clicked = null;
        button.setMouseEnable(false);
        Assert.False(UICamera.Click(target));
        Assert.Null(clicked);
    }
}
