/*
 * Static helpers for scene geometry: screen and downward raycasts that find the ground against one
 * layer mask, recursive component collection, lightmap texture unloading, camera corners and
 * screenshot capture, and NGUI collider fitting. GetGround and SetGroundPostion build on
 * GetGroundY, which wraps GetGroundY2 and falls back to the input height when nothing is hit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MapUtil
{
    /// <summary>
    /// 根据屏幕点获取场景中的落地点
    /// </summary>
    /// <param name="screenPos">屏幕点 z轴应为FAR</param>
    /// <param name="groundPos">场景中的落地点</param>
    public static bool GetGroundByScreenPoint(Vector3 screenPos, ref Vector3 groundPos, float len= 10000)
    {
        // Needs GlobalVar.gameWorld.main_camera to be set; the ray passes through the screen point
        // and reaches at most len units.
        Ray ray = GlobalVar.gameWorld.main_camera.ScreenPointToRay(screenPos);
        RaycastHit hitinfo = new RaycastHit();
        if (Physics.Raycast(ray, out hitinfo, len, 256))//MapLayer.terrain
        {
            // groundPos is written only on a hit, so on false it keeps whatever value the caller
            // passed in.
            groundPos.Set(hitinfo.point.x, hitinfo.point.y, hitinfo.point.z);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获得高度
    /// </summary>
    /// <returns></returns>
	public static float GetGroundY(Vector3 position, float offsetY =0.1f, float len = 10000, int offsetHeight =5)
	{
        float rs = position.y;
        // The default lift here is 5, unlike the 2 that GetGroundY2 uses on its own; on a miss the
        // input height is returned unchanged.
        if (GetGroundY2(position, ref rs, offsetY, len, offsetHeight))
        {
            return rs;
        }
        return position.y;
	}

    /// <summary>
    /// 获得高度
    /// </summary>
    /// <returns></returns>
    public static bool GetGroundY2(Vector3 position,ref float rs, float offsetY = 0.1f, float len = 10000, float offsetHeight = 2f)
    {
        // Starting the ray offsetHeight above the point lets ground slightly above it still be
        // found: y 10 with lift 5 casts from 15 downward, and a hit at 12 with offsetY 0.1 gives
        // 12.1.
        Ray ray = new Ray(position + Vector3.up * offsetHeight, Vector3.down);
        RaycastHit hitinfo = new RaycastHit();
        if (Physics.Raycast(ray, out hitinfo, len, 256))//MapLayer.terrain
        {
            rs = hitinfo.point.y + offsetY;
            return true;
        }

        return false;
    }

	public static Vector3 GetGround(Vector3 position, float offsetY = 0.03f, float len =25)
	{
		// With len 25 and the lift of 5 from GetGroundY, the search spans from 5 above to 20 below
		// the position.
		position.y = GetGroundY(position, offsetY,len);
		return position;
	}
	
	public static void SetGroundPostion(GameObject go)
	{
        if (null != go)
		{
			go.transform.position = GetGround(go.transform.position);
		}
	}



	public static List<T> GetComponentsInChildren<T>(Transform parent) where T : UnityEngine.Component
	{
		List<T> list = new List<T>();
		T t = parent.GetComponent<T>();
        if (null != t)
		{
			list.Add(t);
		}
		// Depth-first: the parent's own component comes first, then each child subtree in child
		// order.
		for (int i = 0; i < parent.transform.childCount; i++)
		{
			List<T> list2 = MapUtil.GetComponentsInChildren<T>(parent.transform.GetChild(i));
            if (list2.Count > 0)
			{
				list.AddRange(list2);
				list2.Clear();
			}
		}
		return list;
	}
    public static void DestoryAllLightmapData()
    {
        LightmapData[] datas = LightmapSettings.lightmaps;
        if (datas != null)
        {
            for (int i = 0; i < datas.Length; i++)
            {
                if (null != datas[i].lightmapColor)
                {
                    Resources.UnloadAsset(datas[i].lightmapColor);
                }
                if (null != datas[i].lightmapDir)
                {
                    Resources.UnloadAsset(datas[i].lightmapDir);
                }
                datas[i] = null;
            }
            // Entries are nulled and the global lightmap array cleared, so the scene keeps no
            // reference to the unloaded textures.
            LightmapSettings.lightmaps = null;
        }
    }





    //--------
	
	public static void DestoryLightMapData(LightmapData data)
	{
		// Unlike DestoryAllLightmapData, this leaves LightmapSettings.lightmaps untouched.
		if(data != null)
		{
			if(null != data.lightmapColor)
			{
				Resources.UnloadAsset(data.lightmapColor);
			}
			if(null != data.lightmapDir)
			{
				Resources.UnloadAsset(data.lightmapDir);
			}

		}
	}


	public static void CalcCameraCornersByDistance(Camera camera, float distance, ref UnityEngine.Vector3[] corners)
    {
		// Viewport z is the distance from the camera, so the corners lie on a plane that far out,
		// ordered top-left, top-right, bottom-left, bottom-right; corners needs at least four
		// slots.
		corners [0] = camera.ViewportToWorldPoint (new Vector3(0.0f, 1.0f, distance));
		corners [1] = camera.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, distance));
		corners [2] = camera.ViewportToWorldPoint (new Vector3(0.0f, 0.0f, distance));
		corners [3] = camera.ViewportToWorldPoint (new Vector3(1.0f, 0.0f, distance));
    }

    public static bool RectIntersectPoint(float rx, float ry,
            		float rw, float rh, float tx, float ty) {
        // Edges are inclusive: a rectangle at 0,0 sized 10 by 5 contains the point 10,5.
        return tx >= rx && tx <= rx + rw && ty >= ry && ty <= ry + rh;
    }

    public static bool IsOpenScene( string sceneName )
    {
        Scene scene = SceneManager.GetSceneByName( sceneName );
        return true;

       
    }

    public static Texture2D CaptureCamera(Camera camera, Rect rect,float textScale)
    {
        Rect oldRect = camera.pixelRect;
        // pixelRect is forced to the full screen for this render and restored before returning.
        camera.pixelRect = new Rect(0, 0, Screen.width, Screen.height);
        // Sizes are scaled and truncated: a 200 by 100 rect at scale 0.5 gives a 100 by 50 render
        // target and texture.
        RenderTexture rt = new RenderTexture((int)(rect.width * textScale), (int)(rect.height * textScale), 16);
        camera.targetTexture = rt;
        camera.Render();
        RenderTexture.active = rt;

        Texture2D screenShot = new Texture2D((int)(rect.width * textScale), (int)(rect.height * textScale), TextureFormat.RGB24, false);
        screenShot.wrapMode = TextureWrapMode.Clamp;
        screenShot.filterMode = FilterMode.Trilinear;
        // ReadPixels reads from RenderTexture.active, which is the render target set just above.
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();
        // Compress(false) applies the faster, lower quality compression, so the returned texture
        // is no longer plain RGB24.
        screenShot.Compress(false);

        camera.targetTexture = null;
        // Both references to the render target are cleared before it is destroyed.
        RenderTexture.active = null;
        GameObject.Destroy(rt);
        camera.pixelRect = oldRect;

        return screenShot;
    }

    /// <summary>
    /// 修正skyBoxShader
    /// </summary>
    public static void AdjustSkybox ()
    {
        try
        {
            if (RenderSettings.skybox != null)
            {
                string skyShaderName = RenderSettings.skybox.shader.name;
                // Reassigns the shader found under the skybox shader's own name; any exception
                // here is swallowed.
                RenderSettings.skybox.shader = Shader.Find(skyShaderName);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// 根据现有属性调整box 集中中心，真实大小
    /// </summary>
    /// <param name="go"></param>
    public static void CalcBoxCollider(GameObject go)
    {
        if (null == go)
        {
            return;
        }
        BoxCollider rc = go.GetComponent<BoxCollider>();
        if (null == rc)
        {
            return;
        }
        // The collider takes the widget bounds relative to go, with zero depth.
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(go.transform);

        rc.center = bounds.center;
        rc.size = new Vector3(bounds.size.x, bounds.size.y, 0);
    }




}
