/*
 * A display object that adds a plane or quad under its content and keeps it hidden until the
 * shared shader bundle supplies the "mask" material. After SetRenderQueue, a frame timer keeps the
 * mesh's render queue just above a UI widget's draw call until dispose removes that timer.
 */
using UnityEngine;

public class MaskObj : DisplayObject
{
    private GameObject panel;
    private int t;
    private float lastSetTime;

    public MaskObj(GameObject go, int t) : base(go)
    {
        // t must be assigned before buildShowItem, because that method chooses the mesh from it: 0
        // gives a plane, any other value a quad.
        this.t = t; buildShowItem();
    }

    protected override void buildShowItem()
    {
        base.buildShowItem();
        if (t == 0)
        {
            panel = GameObject.CreatePrimitive(PrimitiveType.Plane);
        }
        else
        {
            panel = GameObject.CreatePrimitive(PrimitiveType.Quad);
        }
        panel.name = "MaskObj";
        panel.transform.parent = content.transform;
        panel.layer = content.layer;
        // CreatePrimitive adds a MeshCollider, and removing it keeps the mask out of physics and
        // raycasts.
        GameObject.Destroy(panel.GetComponent<MeshCollider>());
        panel.transform.localPosition = new Vector3(0, 0, -10f);
        panel.transform.localScale = Vector3.one;
        panel.transform.localRotation = Quaternion.Euler(-90, 0, 0);
        // The mesh stays hidden until onShaderLoaded assigns the mask material, so it never shows
        // with the primitive's default material.
        panel.SetActive(false);

        LoadManager.getInstance().LoadShader(
            UrlManager.fixFileSuffix(@"/shader/shader"), onShaderLoaded);
    }


    public void SetDimensions(int w, int h)
    {
        // Y scale does not matter for a plane, whose surface lies in local X and Z.
        // A quad's surface lies in local X and Y instead.
        panel.transform.localScale = t == 0 ? new Vector3(w, 0, h) : new Vector3(w, h, 1);
    }


    private void onShaderLoaded(LoadRequest param, object paramObj)
    {
        ShaderLoadParam temp = LoadManager.getInstance().getResource(param, "Map") as ShaderLoadParam;
        panel.GetComponent<MeshRenderer>().material = temp.getMaterial("mask");
        panel.SetActive(true);
    }



    /// <summary>
    /// A null component or widget leaves the state unchanged. Otherwise the queue is applied at
    /// once, then re-applied by a 0.01 second timer registered under a fixed name, so it keeps
    /// following the widget's draw call.
    /// </summary>
    public void SetRenderQueue(SimpleComponent sc, int offset = 1)
    {
        if (sc == null || null == sc.widget)
        {
            return;
        }

        widget = sc.widget;
        this.offset = offset;
        ResetQueue();
        FrameTimerManager.getInstance().add("UIEffect_SetRenderQueue", 0.01f, ResetQueue);
    }

    int renderQueue;
    private UIWidget widget;
    int offset;
    /// <summary>
    /// The last computed value is kept. While the widget has no draw call, the previous value is
    /// returned, which is 0 before any was seen. For example, a finalRenderQueue of 3000 with
    /// offset 1 gives 3001.
    /// </summary>
    int FinalRenderQueue
    {
        get
        {
            if (null != widget && null != widget.drawCall)
            {
                renderQueue = widget.drawCall.finalRenderQueue + offset;
            }
            return renderQueue;
        }
    }

    Renderer renderer;
    private void ResetQueue(float deltaTime = 0)
    {
        if (panel == null || widget == null) return;
        int fRQ = FinalRenderQueue;
        // A result of 0 means no draw call has been seen yet, so the material's queue is left
        // alone rather than set to 0.
        if (fRQ == 0) return;
        lastSetTime = Time.realtimeSinceStartup;
        if (renderer == null)
            renderer = panel.GetComponent<Renderer>();
        renderer.materials[0].renderQueue = fRQ;
    }



    public override void dispose()
    {
        base.dispose();
        // The timer callback is removed so ResetQueue stops running for a disposed object.
        FrameTimerManager.getInstance().removeCallback(ResetQueue);
    }

}
