using UnityEngine;

/// <summary>
/// Builds the boot scene's fixed objects, which the code finds by name later (ContainerUtil.getConainer,
/// GameObject.Find): "UI Root" (UIRoot, layer UI) holding "Camera" (the UI camera, which the notch
/// offset moves), "uiContainer" (the windows' parent) and "mapClick" (the click plane behind the
/// windows); "camRoot" (CameraControl's object) / "camRoot2" (shaken by ShakeUtil) / "Main Camera"
/// (Camera.main, which also runs the LuaLooper); "Thing" (scene things); "pool" (pooled models).
/// CodeUpdate calls it first; a scene that has them already is left as it is.
/// </summary>
public class BuildSceneUtil
{
    private const int UI_LAYER = 5;

    public static void buildScene()
    {
        if (GameObject.Find("UI Root") != null)
        {
            return;
        }
        GameObject uiRoot = create("UI Root", null);
        uiRoot.layer = UI_LAYER;
        uiRoot.AddComponent<UIRoot>();
        GameObject uiCamera = create("Camera", uiRoot);
        uiCamera.AddComponent<Camera>();
        uiCamera.AddComponent<UICamera>();
        create("uiContainer", uiRoot);
        create("mapClick", uiRoot);

        GameObject mainCamera = create("Main Camera", create("camRoot2", create("camRoot", null)));
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();

        create("Thing", null);
        create("pool", null);
    }

    private static GameObject create(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.layer = parent.layer;
            go.transform.parent = parent.transform;
        }
        return go;
    }
}
