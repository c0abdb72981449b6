/*
 * Scene effect data that exposes the effect file and name as its source and model, with its own
 * scale and rotation.
 */
using UnityEngine;

public class SceneEffectData : ThingData
{
	public string effectFile;

	public string effectName;

	public float scaX = 1f;

	public float scaY = 1f;

	public float scaZ = 1f;

	public float rotX;

	public float rotY;

	public float rotZ;

	public override string srcCid
	{
		get
		{
			return this.effectFile;
		}
	}

	public override string modelSrc
	{
		get
		{
			return this.effectName;
		}
	}

	public override Vector3 scale
	{
		get
		{
			// All-zero scale counts as unset and falls back to unit scale. A partly zero scale is
			// kept as given.
			if (this.scaX == 0f && this.scaY == 0f && this.scaZ == 0f)
			{
				return Vector3.one;
			}
			return new Vector3(this.scaX, this.scaY, this.scaZ);
		}
	}

	public override Vector3 rot
	{
		get
		{
			return new Vector3(this.rotX, this.rotY, this.rotZ);
		}
	}
}
