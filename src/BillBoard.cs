using UnityEngine;

public class BillBoard : MonoBehaviour
{
	public float tx;
	public float ty;
	public float tz;
	public bool faceMain = false;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// With faceMain set, the sprite copies the main camera's rotation and ignores tx, ty and
		// tz.
		if (faceMain)
		{
			transform.rotation = Camera.main.transform.rotation;
			return;
		}

		// Otherwise it turns every frame toward the fixed world point (tx, ty, tz).
		transform.LookAt(new Vector3(tx, ty, tz));
	}
}
