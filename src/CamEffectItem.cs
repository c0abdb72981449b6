/*
 * Loads a named model from an effect bundle and hangs it under the scene object named "Main
 * Camera" so it follows that camera. loadEffect starts the asynchronous load, onEffectLoaded
 * builds and places the model when it arrives, setPos moves it now or on arrival, and dispose
 * undoes both the load and the object.
 */
using UnityEngine;

public class CamEffectItem
{
    public int cid;

    private U3dLoadParam res;
    private GameObject _go;
    private string _path;
    private string _modelName;
    private Vector3 pos;

    public CamEffectItem()
    {

    }

    public void setPos(Vector3 pos)
    {
        this.pos = pos;
        // Before the model exists, only the stored value changes; onEffectLoaded applies it when
        // the model arrives.
        if (_go != null)
        {
            _go.transform.localPosition = pos;
        }
    }

    public void loadEffect(string str, string modelName)
    {
        // This resets the stored offset, so a setPos made before this call is lost; call setPos
        // after loadEffect for the offset to be used on arrival.
        pos = Vector3.zero;
        _path = UrlManager.fixFileSuffix(str);
        _modelName = modelName;
        LoadManager.getInstance().LoadSceneUnity3d(_path, onEffectLoaded, null, null, null, 50, 60, false, false);
    }

    void onEffectLoaded(LoadRequest param, object paramObj)
    {
        res = LoadManager.getInstance().getResource(param, "CamEffectItem") as U3dLoadParam;
        if (res != null)
        {
            _go = res.getGameObject(_modelName, -1, true);
            // This requires a scene object named "Main Camera"; when Find returns null, the parent
            // assignment below throws.
            GameObject go = GameObject.Find("Main Camera");
            _go.transform.parent = go.transform;
            _go.transform.localPosition = pos;
            _go.transform.localRotation = Direction2D.ZERO;
            _go.transform.localScale = Vector3.one;
        }
    }

    void clearRes()
    {
        if (_go != null)
        {
            GameObject.DestroyImmediate(_go);
            _go = null;
        }
        if (_path != null)
        {
            // Unregisters using the same path and callback pair that was given to
            // LoadSceneUnity3d, before the path is cleared.
            LoadManager.getInstance().removeLoad(_path, onEffectLoaded);
            _path = null;
        }
        if (res != null)
        {
            LoadManager.getInstance().returnResource(res, "CamEffectItem", false);
            res = null;
        }
    }

    /**销毁对象*/
    public void dispose()
    {
        clearRes();
    }
}
