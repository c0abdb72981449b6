using UnityEngine;

/// <summary>
/// Bloom: pass 0 keeps the pixels brighter than threshold in a quarter-size copy, pass 1 blurs it
/// (iterations times, the sample spread growing each time), pass 2 adds it back over the frame
/// through _BloomTex, scaled by intensity.
/// </summary>
public class BloomEffect : PostEffectBase
{
    [Range(0, 1)]
    public float threshold = 0.6f;

    [Range(0, 4)]
    public float intensity = 1.2f;

    [Range(0, 4)]
    public float blurSize = 1.5f;

    [Range(1, 4)]
    public int iterations = 2;

    protected override string shaderStr
    {
        get { return "BloomShader"; }
    }

    protected override void doRenderImage(RenderTexture source, RenderTexture destination)
    {
        int w = source.width / 4;
        int h = source.height / 4;
        _Material.SetFloat("_Threshold", threshold);
        _Material.SetFloat("_Intensity", intensity);

        RenderTexture bright = RenderTexture.GetTemporary(w, h, 0, RenderTextureFormat.Default);
        bright.filterMode = FilterMode.Bilinear;
        Graphics.Blit(source, bright, _Material, 0);

        for (int i = 0; i < iterations; i++)
        {
            _Material.SetFloat("_BlurSize", blurSize * (1 + i));
            RenderTexture blurred = RenderTexture.GetTemporary(w, h, 0, RenderTextureFormat.Default);
            blurred.filterMode = FilterMode.Bilinear;
            Graphics.Blit(bright, blurred, _Material, 1);
            RenderTexture.ReleaseTemporary(bright);
            bright = blurred;
        }

        // Pass 2 samples _BloomTex, so the texture is released only after the last Blit.
        _Material.SetTexture("_BloomTex", bright);
        Graphics.Blit(source, destination, _Material, 2);
        RenderTexture.ReleaseTemporary(bright);
    }
}
