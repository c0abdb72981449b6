using UnityEngine;

/// <summary>
/// Base of the full-screen effects on the camera. The material is made on first use from the shader
/// the subclass names (shaderStr), taken from the shared shader bundle; OnRenderImage hands the
/// frame to doRenderImage, or copies it through unchanged while there is no material.
/// </summary>
public abstract class PostEffectBase : MonoBehaviour
{
    private Material _material;

    protected abstract string shaderStr { get; }

    protected Material _Material
    {
        get
        {
            if (_material == null && shaderStr != null)
            {
                Shader shader = ShaderMananger.getInstance().getShader(shaderStr);
                if (shader != null)
                {
                    _material = new Material(shader);
                }
            }
            return _material;
        }
    }

    protected abstract void doRenderImage(RenderTexture source, RenderTexture destination);

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (_Material == null)
        {
            Graphics.Blit(source, destination);
            return;
        }
        doRenderImage(source, destination);
    }

    protected virtual void OnDestroy()
    {
        if (_material != null)
        {
            Object.Destroy(_material);
            _material = null;
        }
    }
}
