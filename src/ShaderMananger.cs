/// <summary>
/// Holds the shared shader bundle "/shader/shader" (the one MaskObj and UIEffect load too), loaded
/// once by init after the update, and hands out its shaders and materials by name. Before the bundle
/// has arrived both give null.
/// </summary>
public class ShaderMananger
{
    private static ShaderMananger _instance;
    private ShaderLoadParam slp;
    private bool loading;

    public static ShaderMananger getInstance()
    {
        if (_instance == null)
        {
            _instance = new ShaderMananger();
        }
        return _instance;
    }

    public void init()
    {
        if (slp != null || loading)
        {
            return;
        }
        loading = true;
        LoadManager.getInstance().LoadShader(UrlManager.fixFileSuffix("/shader/shader"), onShaderLoaded, null, onShaderLoadError);
    }

    private void onShaderLoaded(LoadRequest lr, object o)
    {
        loading = false;
        slp = LoadManager.getInstance().getResource(lr, "ShaderMananger") as ShaderLoadParam;
    }

    private void onShaderLoadError(LoadRequest lr)
    {
        loading = false;
    }

    public UnityEngine.Shader getShader(string name)
    {
        return slp == null ? null : slp.getShader(name);
    }

    public UnityEngine.Material getMaterial(string name)
    {
        return slp == null ? null : slp.getMaterial(name);
    }
}
