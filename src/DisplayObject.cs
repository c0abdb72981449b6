/*
 * Wraps one GameObject that UICreate.createGameObject builds from the prefab or object passed in.
 * The wrapper mirrors position, scale, depth and active state in fields. Virtual setters update
 * those fields and apply them to the transform only while content exists. dispose destroys the
 * object and nulls content, after which setters change only the fields. Subclasses override the
 * virtual members and buildShowItem to add their own visuals.
 */
using UnityEngine;
using System;

public class DisplayObject
{
    protected GameObject content;
    // 父控件
    protected GameObject _parent;
    // 显示深度
    protected int _depth;
    // x轴位置
    protected float _posX;
    // y轴位置 
    protected float _posY;
    // Z轴位置 
    protected float _posZ;
    // x轴比例
    protected float _scaX = 1;
    // y轴比例
    protected float _scaY = 1;
    // Z轴比例
    protected float _scaZ = 1;
    // 已被销毁
    protected bool isDispose;
    // 是否显示
    private bool _isActive = true;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="go">可以是prefab也可以是GameObject</param>
    public DisplayObject(GameObject go)
    {
        content = UICreate.createGameObject(go);
        // _parent keeps the source object given to the constructor, not the transform parent;
        // setParent never updates it.
        _parent = go;
    }
    /// <summary>
    /// 重对象主要子类继承重写，父类生成对象，子类生成一个显示对象,HP条一类的
    /// </summary>
    protected virtual void buildShowItem() { }
    // 名称
    public virtual string name {
        
        get
            {
            return content.name;
            }
        set{
            content.name = value;
        }
    }
    // 父控件
    public GameObject parent
    {
        get
        {
            return this._parent;
        }
    }
    // 设置父控件
    public virtual void setParent(Transform p){
        // Needs content to exist: after dispose, mainContent is null and this line, like the name
        // property, cannot run.
        mainContent.transform.parent = p;
    }
    // 获取主显示对象
    public GameObject mainContent
    {
        get {
            return content; 
        }
    }
    // 设置位置
    public virtual void setLocation(float posX, float posY)
    {
        // The two-argument form always passes z = 0, overwriting any earlier z position.
        this.setLocation(posX, posY, 0);
    }

    // 设置位置
    public virtual void setLocation(float posX, float posY, float posZ) {
        _posX = posX;
        _posY = posY;
        _posZ = posZ;
        if (content != null)
        {
            content.transform.localPosition = new  UnityEngine.Vector3 (posX, posY, posZ);
        }
    }
    // 设置缩放
    public virtual void setScale(float sx, float sy) {
        _scaX = sx;
        _scaY = sy;
        if (content != null) {
            // The two-argument scale forces the transform's z scale to 1 but leaves _scaZ
            // unchanged, so the field can differ from the transform.
            content.transform.localScale = new UnityEngine.Vector3(sx, sy, 1);
        }
    }
    /// <summary>
    /// 缩放
    /// </summary>
    /// <param name="sx"></param>
    /// <param name="sy"></param>
    /// <param name="sz"></param>
    public virtual void setScale(float sx, float sy, float sz)
    {
        _scaX = sx;
        _scaY = sy;
        _scaZ = sz;
        if (content != null)
        {
            content.transform.localScale = new UnityEngine.Vector3(sx, sy, sz);
        }
    }
    // 设置缩放
    public virtual void setSacle(float sx, float sy) {
        // Has the same effect as the two-argument setScale, including forcing z scale to 1.
        _scaX = sx ;
        _scaY = sy ;
        if (content != null) {
            content.transform.localScale = new UnityEngine.Vector3(sx, sy, 1);
        }
    }
    /// <summary>
    /// 缩放
    /// </summary>
    /// <param name="sx"></param>
    /// <param name="sy"></param>
    /// <param name="sz"></param>
    public virtual void setSacle(float sx, float sy, float sz)
    {
        _scaX = sx;
        _scaY = sy;
        _scaZ = sz;
        if (content != null)
        {
            content.transform.localScale = new UnityEngine.Vector3(sx, sy, sz);
        }
    }
    /// <summary>
    /// 旋转角度
    /// </summary>
    /// <param name="rx"></param>
    /// <param name="ry"></param>
    /// <param name="rz"></param>
    public void setRot(float rx, float ry, float rz)
    {
        if (content != null)
        {
            // Angles are in degrees, as Unity's localEulerAngles expects; unlike the position and
            // scale setters, nothing is stored in fields.
            content.transform.localEulerAngles = new UnityEngine.Vector3(rx, ry, rz);
        }
    }
    /// <summary>
    /// 方向
    /// </summary>
    /// <param name="rx"></param>
    /// <param name="ry"></param>
    /// <param name="rz"></param>
    /// <param name="rw"></param>
    public void setRot(float rx, float ry, float rz, float rw)
    {
        if (content != null)
        {
            // The four components go straight into a Quaternion without normalization, so callers
            // must pass a unit quaternion.
            content.transform.localRotation = new UnityEngine.Quaternion(rx, ry, rz, rw);
        }
    }
    // 销毁
    public virtual void dispose ()
    {
        // The flag is set before Unity's deferred Destroy; nulling content makes later setters
        // skip the transform.
        isDispose = true;
        UnityEngine.Object.Destroy (content);
        content = null;
    }
    // 设置是否显示
    public virtual void setEnable(bool value) {
        // The value is stored even with no content, so isActive reports the last requested state
        // rather than the GameObject's actual state.
        _isActive = value;
        if (content != null)
        {
            content.SetActive(value);
        }
    }
    public bool isActive
    {
        get
        {
            return _isActive;
        }
    }




    // 表示显示深度
    public virtual void setDepth(int value) {
        // The base class only records the value; the depth property setter goes through here so
        // that subclass overrides also run on assignment.
        _depth = value;
    }
    public virtual int depth {
        get
        {
            return _depth;
        }
        set {
            this.setDepth(value);
        }
    } 
}
