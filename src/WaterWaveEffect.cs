using UnityEngine;

/// <summary>
/// A ring of ripples spreading from the screen centre: the shader offsets the picture around the
/// circle of radius waveSpeed * elapsed time (in screen heights), waveWidth wide, fading out as it
/// spreads. Enabling the component starts a new wave.
/// </summary>
public class WaterWaveEffect : PostEffectBase
{
    [Range(0, 0.2f)]
    public float waveStrength = 0.03f;

    [Range(1, 100)]
    public float waveFactor = 50f;

    [Range(0, 1)]
    public float waveWidth = 0.3f;

    [Range(0, 2)]
    public float waveSpeed = 0.5f;

    private float waveStartTime;

    protected override string shaderStr
    {
        get { return "WaterWaveShader"; }
    }

    private void OnEnable()
    {
        waveStartTime = Time.time;
    }

    protected override void doRenderImage(RenderTexture source, RenderTexture destination)
    {
        float curWaveDis = (Time.time - waveStartTime) * waveSpeed;
        _Material.SetFloat("_WaveStrength", waveStrength);
        _Material.SetFloat("_WaveFactor", waveFactor);
        _Material.SetFloat("_WaveWidth", waveWidth);
        _Material.SetFloat("_CurWaveDis", curWaveDis);
        Graphics.Blit(source, destination, _Material, 0);
    }
}
