/*
 * Plays one configured visual effect. The constructor fills path, limit, recovery and folder from
 * EffectConfigData for eId. play stores the players and transform data, then either starts a
 * LoadManager load or places an instance that is already loaded. When the load finishes,
 * loadBodyComplete takes a GameObject from the resource and calls play again, which now reaches
 * initEffectPos. endTime works as a lifetime that canDispose compares with Time.time.
 * disposeObject and clearRes hand the instance and resource back to LoadManager and cancel any
 * pending load.
 */
using UnityEngine;

public class BaseEffect
{
	public string eId;

	protected string effPath;

	protected LoadParam effRes;

	protected string epath;

	protected GameObject avatar = null;

	/// <summary>
	/// Lifetime deadline in Time.time seconds. It is pushed 100 seconds ahead while loading, set to
	/// -1 on any load outcome, and reset by initEffectPos.
	/// </summary>
	protected float endTime = 0f;

	protected string floderStr = null;

	protected int limitNum = -1;

	protected int recovery = -1;

	protected VecData _pos;

	protected VecData _rot;

	protected VecData _scale;

	protected ThingPlayer _self;

	protected ThingPlayer _target;

	private string _effectPath = null;

	public object data;

    public BaseEffect(string eId)
	{
		this.eId = eId;
		// initFromConfig is virtual and runs from this constructor, so a subclass override runs
		// before the subclass constructor body.
		readConfig();
	}

	protected void readConfig()
	{
		initFromConfig();
	}

	public virtual void onEnterFrame()
	{}

	protected virtual void initFromConfig()
	{
		EffectConfigData eConfig = EffectConfigData.getEffectConfig(eId);
		epath = eConfig.path;
		limitNum = eConfig.limit_num;
		recovery = eConfig.time;
		floderStr = eConfig.floder;
	}

	protected string effectPath
	{
		get
		{
			if(_effectPath == null)
			{
				// Built on first access and then cached, so later changes to epath or floderStr
				// are not picked up.
				_effectPath = UrlManager.ModelPath(epath, "/" + floderStr);
			}
			return _effectPath;
		}
	}

	protected void loadBody()
	{
		// Releases any previous resource and cancels any earlier load before requesting a new one.
		clearRes();
		effPath = effectPath;
		LoadManager.getInstance().LoadSceneUnity3d(effectPath, loadBodyComplete, null, null, null, 50, 3600f, false, false);
	}

	protected virtual void loadBodyComplete(LoadRequest lr, object paramObj)
	{
		effRes = LoadManager.getInstance().getResource(lr, "Effect");
		if(effRes == null)
		{
			// A missing resource sets endTime to -1, so canDispose turns true at once.
			endTime = -1f;
			return;
		}

		avatar = (effRes as U3dLoadParam).getGameObject(epath, limitNum, true);
		if(avatar != null)
		{
			endTime = -1f;
			// Calls play again with the stored arguments. avatar is now set, so play goes through
			// to initEffectPos.
			play(_self, _target, _pos, _rot, _scale);

		}else{
			endTime = -1f;
		}
	}

	public bool canDispose()
	{
		return Time.time > endTime;
	}

	public void play(ThingPlayer startPlayer, ThingPlayer targetPlayer, VecData pos, VecData rot = null, VecData scale = null)
	{
		_self = startPlayer;
		_target = targetPlayer;
		if(!canPlayEffect())
		{
			return;
		}
		_pos = pos;
		_rot = rot;
		_scale = scale;
		// The 100-second window keeps canDispose false while the load is pending.
		endTime = Time.time+100f;
		if(avatar == null)
		{
			loadBody();
			return;
		}


		initEffectPos(_self, _target, pos, rot, scale);

	}

	protected virtual bool canPlayEffect()
	{
		return true;
	}

	public virtual bool checkDisposeEffect(ThingPlayer s)
	{
		return false;
	}

	protected virtual void initEffectPos(ThingPlayer self, ThingPlayer targetPlayer, VecData pos, VecData rot = null, VecData scale = null)
	{
		// recovery is divided by 30 to get seconds. A recovery of 60 ends the effect 2 seconds
		// after placement; the default of -1 gives a time already past.
		endTime = (float)recovery/30+Time.time;
	}

	public virtual void disposeObject()
	{
		_self = null;
		_target = null;
		if(avatar != null)
		{
			avatar.SetActive(false);
		}
		clearRes();
	}

	protected void clearRes()
	{
        if (effRes != null)
        {
            // Returns the instance together with the resource when one was taken, then forgets the
            // instance.
            if (avatar != null)
            {
                LoadManager.getInstance().returnResource(effRes, "Effect", epath, avatar, false);
                avatar = null;
            }
            else
            {
                LoadManager.getInstance().returnResource(effRes, "Effect", false);
            }
            effRes = null;
        }
		if(effPath != null)
		{
			// Removes this callback from a pending load so loadBodyComplete does not run after the
			// effect is cleared.
			LoadManager.getInstance().removeLoad(effPath,loadBodyComplete);
			effPath = null;
		}
	}
}
