/*
 * Applies a radial blur: the source is shrunk to one eighth size, blurred there by shader pass 0,
 * then pass 1 draws the full-size source into the destination with that blurred texture bound.
 */
using System;
using UnityEngine;
public class RadialBlurEffect : PostEffectBase {

	[Range(0, 1)]
	public float SampleDist = 0.17f;

	[Range(1, 5)]
	public float SampleStrength = 2.09f;


	protected override string shaderStr
	{
		get
		{
			return "RadialBlurShader";
		}
	}

	protected override void doRenderImage(RenderTexture source, RenderTexture destination)
	{
		// Integer division, so a 1920x1080 source gives a 240x135 blur target.
		int w = source.width / 8;
		int h = source.height / 8;
 
		_Material.SetFloat("_SampleDist", SampleDist);
		_Material.SetFloat("_SampleStrength", SampleStrength);
		RenderTexture rt1 = RenderTexture.GetTemporary(w, h, 0, RenderTextureFormat.Default);
 		rt1.filterMode = FilterMode.Bilinear;
 		Graphics.Blit(source, rt1);
 		RenderTexture rt2 = RenderTexture.GetTemporary(w, h, 0, RenderTextureFormat.Default);
 		rt2.filterMode = FilterMode.Bilinear;
 
 		Graphics.Blit(rt1, rt2, _Material, 0);
 		// Pass 1 reads the blur through _BlurTex, so this must be set before the final blit.
 		_Material.SetTexture("_BlurTex", rt2);
 
 		Graphics.Blit(source, destination, _Material, 1);
 
 		RenderTexture.ReleaseTemporary(rt1);
 		RenderTexture.ReleaseTemporary(rt2);
 
	}
}
