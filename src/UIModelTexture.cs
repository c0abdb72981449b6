/*
 * Renders a 3D model into a RenderTexture through its own camera and shows that texture on a UI
 * image, with optional drag-to-rotate. init builds the texture and camera once, then the image and
 * a model root under the camera that holds a UIEffect. setUrl loads into that effect, and
 * onEffectLoaded fires a registered Lua callback once. For rotation, a near-invisible area starts
 * a frame timer on press that turns the root with horizontal mouse movement, and stops it on
 * release. dispose releases the texture, camera object, image, effect and timer.
 */
using UnityEngine;

public class UIModelTexture
{
    private UIEffect _uiEffect;
    private GameObject _parent;
    private GameObject _root;
    private GameObject _uiEffectCamGo;
    private RenderTexture _renderTexture;
    private Camera _uiEffectCam;
    private Vector2 _imgPos;
    private Vector3 _modelAngle;
    private float _modelScale;
    private AtlasImage _rotBg;
    private Image _effectImage;
    private int _imgDepth;
    private bool _rotEnable;
    private bool isRotStart;
    private float startRot;
    private float startPos;
	private string _shaderStr = "Unlit/Premultiplied Colored";
    public UIEffect uiEffect
    {
        get { return _uiEffect; }
    }

	public GameObject root
	{
		get{return _root;}
	}

    private Color _camColor;
    private LuaInterface.LuaTable callBackTable;
    private LuaInterface.LuaFunction callBackFun;

    public UIModelTexture()
    {
        _camColor = new Color(0, 0, 0, 0);
    }

	public void setShader(string shaderName)
	{
		_shaderStr = shaderName;
	}

    /// <summary>
    /// Parses a decimal string as a 32-bit ARGB value: "4278190335" (0xFF0000FF) gives a=1, r=0,
    /// g=0, b=1, which is opaque blue. Only createCamera reads this colour, so it must be set
    /// before the camera is first built. The default is transparent black.
    /// </summary>
    public void setCamColor(string color)
    {
        uint intColor = uint.Parse(color);
        float a = ((intColor & 0xff000000) >> 24) / 255.0f;
        float r = ((intColor & 0x00ff0000) >> 16) / 255.0f;
        float g = ((intColor & 0x0000ff00) >> 8 ) / 255.0f;
        float b = (intColor & 0x000000ff) / 255.0f;
        _camColor = new Color(r, g, b, a);
    }

    public void init(GameObject parent, Vector2 imgPos, Vector2 imgSize, int imgDepth, Vector3 modelAngle, Vector2 modelOffset, float modelScale = 360f)
    {
        _parent = parent;
        _imgPos = imgPos;
        _modelAngle = modelAngle;
        _modelScale = modelScale;
        _imgDepth = imgDepth;
        // The texture and camera are built only on the first call. Later calls keep the original
        // size, which only resetRenderTextureSize changes.
        if (_renderTexture == null)
        {
            _renderTexture = new RenderTexture((int)imgSize.x, (int)imgSize.y, 16);
            createCamera(_renderTexture);
        }

        if (null != _effectImage)
        {
            _effectImage.dispose();
        }
        _effectImage = UICreate.createImage(_parent, "", (int)imgPos.x, (int)imgPos.y, (int)imgSize.x, (int)imgSize.y);
		_effectImage.setShader(_shaderStr);
		_effectImage.mainContent.name = "effectImage";
        _effectImage.uiwidget.mainTexture = _renderTexture;
        _effectImage.depth = _imgDepth;

        // Each call replaces the model root and destroys the previous root along with any model it
        // held. The new root sits at z 5000 under the camera with zero rotation, so the model's
        // angle comes only from _modelAngle.
        if (_root != null)
        {
            GameObject.Destroy(_root);
        }
        _root = UICreate.createGameObject(_uiEffectCamGo, modelOffset.x, modelOffset.y, 5000);
		_root.transform.localEulerAngles = Vector3.zero;
        _root.name = "uiEffectRoot";
        _uiEffect = UICreate.createUIEffect(_root);
		_uiEffect.setSacle(modelScale, modelScale, modelScale);
        _uiEffect.mainContent.transform.localEulerAngles = _modelAngle;
    }

    public void init(GameObject parent, Vector2 imgPos, Vector2 imgSize, int imgDepth)
    {
        _parent = parent;
        _imgDepth = imgDepth;
        _imgPos = imgPos;
        if (_renderTexture == null)
        {
            _renderTexture = new RenderTexture((int)imgSize.x, (int)imgSize.y, 16);
            createCamera(_renderTexture);
        }

        // Unlike the other overload, this one creates no model root or UIEffect. setUrl and the
        // offset and position setters therefore do nothing unless the full init has run. An
        // existing image is kept as it is.
        if (_effectImage == null)
        {
            _effectImage = UICreate.createImage(_parent, "", (int)imgPos.x, (int)imgPos.y, (int)imgSize.x, (int)imgSize.y);
            _effectImage.mainContent.name = "effectImage";
            _effectImage.uiwidget.mainTexture = _renderTexture;
            _effectImage.depth = _imgDepth;
        }
    }

    public void resetRenderTextureSize(Vector2 imgSize)
    {
        // The camera and the image are both pointed at the new texture; if no camera exists yet,
        // one is created for it.
        _renderTexture = new RenderTexture((int)imgSize.x, (int)imgSize.y, 16);
        if (_uiEffectCam != null)
        {
            _uiEffectCam.targetTexture = _renderTexture;
        }
        else
        {
            createCamera(_renderTexture);
        }

        if (_effectImage != null)
        {
            _effectImage.SetDimensions((int)imgSize.x, (int)imgSize.y);
            _effectImage.uiwidget.mainTexture = _renderTexture;
        }
    }

    private void createCamera(RenderTexture rt)
    {
        if (_uiEffectCamGo != null)
        {
            GameObject.Destroy(_uiEffectCamGo);
        }
        // The camera object sits 10000 units to the side of the parent, away from the visible UI,
        // and sees only layer 5 through a narrow 15-degree view. It clears to _camColor, which is
        // transparent by default, so only the model shows on the image.
        _uiEffectCamGo = UICreate.createGameObject(_parent, -10000, 0, 0);
        _uiEffectCamGo.name = "uiEffectCam";
        _uiEffectCam = _uiEffectCamGo.AddComponent<Camera>();
        _uiEffectCam.clearFlags = CameraClearFlags.SolidColor;
        _uiEffectCam.backgroundColor = _camColor;
        _uiEffectCam.depth = 2;
        _uiEffectCam.fieldOfView = 15;
        _uiEffectCam.farClipPlane = 30;
        _uiEffectCam.cullingMask = 1 << 5;
        _uiEffectCam.targetTexture = rt;
    }

    public void setRotEnable(bool val, float px, float py, int width, int height, int depth)
    {
        if (val)
        {
            if (_rotBg == null)
            {
                _rotBg = UICreate.createUIAtlasImage(_parent, "iconantlas1", "xxpzdi", 0, 0, 400, 400);
                _rotBg.mainContent.name = "rotBg";
            }
            _rotBg.SetDimensions(width, height);
            _rotBg.setDepth(depth);
            _rotBg.setLocation(_imgPos.x + px, _imgPos.y + py);
            _rotBg.mainContent.transform.localScale = Vector3.one;
            // The near-zero alpha keeps the rotation area practically invisible over the model.
            _rotBg.alpha = 0.01f;
            // Handlers are attached only when switching from disabled to enabled, so repeated
            // enable calls do not add them twice.
            if (_rotEnable != val)
            {
                _rotBg.addClickFuntion(onMouseDown);
                _rotBg.addMouseUpFuntion(onMouseUp);
            }
        }
        else
        {
            if (_rotBg != null)
            {
                _rotBg.removeClickFuntion(onMouseDown);
                _rotBg.removeClickFuntion(onMouseUp);
                _rotBg.clearListener();
            }
        }
        _rotEnable = val;
    }

    //相机视野
    public void setCamView(float view)
    {
        _uiEffectCam.fieldOfView = view;
    }

    //px 相机位置
    public void setCamPos(float pos_x, float pos_y, float pos_z)
    {
        _uiEffectCamGo.transform.localPosition = new Vector3(pos_x, pos_y, pos_z);
    }

    //ms 图片层级
    public void setImgDepth(int depth)
    {
        _effectImage.depth = depth;
    }

    //px 图片尺寸
    public void setImgSize(int width, int height)
    {
        if (_effectImage != null)
        {
            _effectImage.SetDimensions(width, height);
        }
    }

    //px 图片位置
    public void setImgPos(float pos_x, float pos_y)
    {
        _imgPos = new Vector2(pos_x, pos_y);
        if (_effectImage != null)
        {
            _effectImage.mainContent.transform.localPosition = _imgPos;
        }
    }

    //°角度
    public void setModelAngle(float angle_x, float angle_y, float angle_z)
    {
        _modelAngle = new Vector3(angle_x, angle_y, angle_z);
        if (_uiEffect != null)
        {
            _uiEffect.mainContent.transform.localEulerAngles = _modelAngle;
        }
    }

    //px模型位置(module attach obj)
    public void setModelOffset(float offset_x, float offset_y)
    {
        if (_root != null)
        {
            // A z of 5000 matches the depth that init gives the root.
            _root.transform.localPosition = new Vector3(offset_x, offset_y, 5000);
        }
    }

    //px模型位置(module attach obj)
    public void setModelOffset(float offset_x, float offset_y, float offset_z)
    {
        if (_root != null)
        {
            _root.transform.localPosition = new Vector3(offset_x, offset_y, offset_z);
        }
    }

    //px模型位置(这个项目中的数值是作用在set下的)
    public void setEffectPos(float pos_x, float pos_y, float pos_z)
    {
        if (_uiEffect != null)
        {
            _uiEffect.mainContent.transform.localPosition = new Vector3(pos_x, pos_y, pos_z);
        }
    }

    public void setUrl(string url, string modelName)
    {
        if (_uiEffect != null)
        {
            // onEffectLoaded is hooked in before loading starts, so a Lua callback registered
            // through addLuaLoadedCallBack can fire.
            _uiEffect.callBack = onEffectLoaded;
            _uiEffect.setUrl(url, modelName);
        }
    }

    public void addLuaLoadedCallBack(LuaInterface.LuaTable tb, LuaInterface.LuaFunction lf)
    {
        callBackTable = tb;
        callBackFun = lf;
    }

    private void onEffectLoaded(UIEffect eff)
    {
        if (callBackTable != null && callBackFun != null)
        {
            //1、用完的时候直接调用call函数，这样进去就知道args不需要dispose掉了
            //2、用AddRef与call结合，call调用结束会自动dispose掉所有的args
            //3、除了以上两种方法外，在别的地方使用了要注意使用addref，用完了要注意要调用dispose方法
            callBackFun.Call(callBackTable);
            // Clearing both fields makes the Lua callback fire once; a later load needs another
            // addLuaLoadedCallBack.
            callBackTable = null;
            callBackFun = null;
        }
    }

    void onMouseDown(GameObject go)
    {
        if (_uiEffect == null)
        {
            return;
        }
        // Presses are ignored while a drag is active. The press x and the root's current yaw are
        // recorded, and the timer then calls onModelRoting on every tick until onMouseUp removes
        // it.
        if (!isRotStart)
        {
            isRotStart = true;
            startPos = Input.mousePosition.x;
            startRot = _root.transform.localEulerAngles.y;
            FrameTimerManager.getInstance().add("modelRot", 0.001f, onModelRoting, -1);
        }
    }

    void onMouseUp(GameObject go)
    {
        if (isRotStart)
        {
            isRotStart = false;
            FrameTimerManager.getInstance().removeCallback(onModelRoting);
        }
    }

    void onModelRoting(float val)
    {
        float currPos = Input.mousePosition.x;
        float dist = currPos - startPos;
        // Rotation is one degree per pixel, opposite to the drag: starting at yaw 30 and moving 50
        // pixels right gives -20. Only the y angle changes.
        float rot = startRot - dist;
        _root.transform.localEulerAngles = new Vector3(_root.transform.localEulerAngles.x, rot, _root.transform.localEulerAngles.z);
    }

    public void dispose()
    {
        if (_rotBg != null)
        {
            _rotBg.dispose();
        }
        if (_uiEffect != null)
        {
            _uiEffect.dispose();
        }
        if (_renderTexture != null)
        {
            if (_uiEffectCam != null)
            {
                // The camera is detached before the texture is released, so it no longer renders
                // into that texture.
                _uiEffectCam.targetTexture = null;
            }
            _renderTexture.Release();
            GameObject.Destroy(_renderTexture);
            _renderTexture = null;
        }
        if (_uiEffectCamGo != null)
        {
            GameObject.Destroy(_uiEffectCamGo);
        }
        if (_effectImage != null)
        {
            _effectImage.dispose();
        }
        // Removes the rotation timer in case dispose happens during a drag.
        FrameTimerManager.getInstance().removeCallback(onModelRoting);
    }

    public void setEffectActive(bool isActive)
    {
        _effectImage.uiwidget.gameObject.SetActive(isActive);
        // Deactivating the camera object also stops it from rendering into the texture.
        _uiEffectCamGo.SetActive(isActive);
        if (_rotBg != null)
        {
            _rotBg.uiwidget.gameObject.SetActive(isActive);
        }
    }

    public void setAction(int value)
    {
        _uiEffect.setAction(value);
    }
}
