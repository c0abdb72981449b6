/*
 * Keeps one lazily created instance that, after init, listens for add and remove messages carrying
 * a numeric effect type and switches bloom or water-wave components on or off on the object
 * returned for "Camera". init must run before any message arrives, because it sets uiCam; dispose
 * removes the listeners.
 */
using UnityEngine;

public class PostEffectManager {
	static private PostEffectManager _instance;

	GameObject uiCam;

	static public PostEffectManager getInstance() {
		if (_instance == null) {
			_instance = new PostEffectManager();
		}
		return _instance;
	}
	public void init() {
		uiCam = ContainerUtil.getConainer("Camera");
		MsgUtil.addEventListener("ADD_POST_EFFECT", onAddPostEffect);
		MsgUtil.addEventListener("REMOVE_POST_EFFECT", onRemovePostEffect);
	}

	public void dispose() {
		MsgUtil.removeEventListener("ADD_POST_EFFECT", onAddPostEffect);
		MsgUtil.removeEventListener("REMOVE_POST_EFFECT", onRemovePostEffect);
	}

	void onAddPostEffect(object o) {
		// The payload goes through ToString and then int.Parse, so a boxed int and a numeric
		// string both work, but non-numeric text throws.
		int type = int.Parse(o.ToString());
		if (type == (int)Enum_Post_Effect_Type.Bloom) {//泛光
			BloomEffect be = uiCam.GetComponent<BloomEffect>();
			if (be == null) {
				// The component is added on the first request and reused after that.
				be = uiCam.AddComponent<BloomEffect>();
			}
			be.enabled = true;
		} else if (type == (int)Enum_Post_Effect_Type.WaterWave) {//水波纹
			WaterWaveEffect wwe = uiCam.GetComponent<WaterWaveEffect>();
			if (wwe == null) {
				wwe = uiCam.AddComponent<WaterWaveEffect>();
			}
			wwe.enabled = true;
		}
	}

	void onRemovePostEffect(object o) {
		int type = int.Parse(o.ToString());
		if (type == (int)Enum_Post_Effect_Type.Bloom) {//泛光
			BloomEffect be = uiCam.GetComponent<BloomEffect>();
			// The component is only disabled, never destroyed, so a later add re-enables the same
			// instance; if no component exists, nothing happens.
			if (be != null) {
				be.enabled = false;
			}
		} else if (type == (int)Enum_Post_Effect_Type.WaterWave) {//水波纹
			WaterWaveEffect wwe = uiCam.GetComponent<WaterWaveEffect>();
			if (wwe != null) {
				wwe.enabled = false;
			}
		}
	}
}
