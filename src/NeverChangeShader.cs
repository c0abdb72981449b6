using UnityEngine;

/// <summary>
/// Marks a model part whose shaders EffectUitl.setShader leaves alone (with all its children).
/// </summary>
public class NeverChangeShader : MonoBehaviour
{
}
