/*
 * Skill effect placed by the hang mode from config. Mode 2 attaches it to the caster's avatar and
 * mode 1 to the caster's root with an optional rotation. Any other mode puts it in the "Thing"
 * container at pos/100 and sets its rotation by direction mode. The instance is then scaled and
 * activated.
 */
using UnityEngine;

public class SkillEffect : BaseEffect
{
	protected int _deriction;

	protected int hang;

	protected string hangPath;

	public SkillEffect(string eId) : base(eId)
	{}

	protected override void initFromConfig()
	{
		base.initFromConfig();
		EffectConfigData eConfig = EffectConfigData.getEffectConfig(eId);
		_deriction = eConfig.direction;
		hang = eConfig.hang;
		hangPath = eConfig.hangPath;
	}

	protected override bool canPlayEffect()
	{
		// Playing needs a caster with a root, and for hang mode 2 also an avatar.
		if(_self == null || ((hang == 2) && _self.avatar == null) || _self.root == null)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// For hang modes 1 and 2, returns true when s has the same roleId as the caster. s and its
	/// data must be non-null.
	/// </summary>
	public override bool checkDisposeEffect(ThingPlayer s)
	{
		if(_self == null)
		{
			return false;
		}
		else if(hang == 1 || hang == 2)
		{
			if(s.data.roleId == _self.data.roleId)
			{
				return true;
			}
		}
		return false;
	}

	protected override void initEffectPos(ThingPlayer self, ThingPlayer targetPlayer, VecData pos, VecData rot = null, VecData scale = null)
	{
		base.initEffectPos(self,targetPlayer, pos, rot, scale);
		// The check is repeated because the caster may have lost its root or avatar while the
		// model was loading.
		if(self == null || ((hang == 2) && self.avatar == null) || self.root == null)
		{
			return;
		}
		Vector3 realpos = new Vector3(pos.sx, pos.sy, pos.sz);
		Quaternion realrot;
		if(hang == 2)
		{
			if(self.avatar != null)
			{
				avatar.transform.parent = self.avatar.transform;
				avatar.transform.localPosition = new Vector3(0, 0, 0);
				realrot = Quaternion.Euler(new Vector3(0f, 0f, 0f));
				avatar.transform.localRotation = realrot;
			}

		}else if(hang == 1){
			avatar.transform.parent = self.root.transform;
			avatar.transform.localPosition = new Vector3(0,0,0);
			if(rot == null){
				realrot = Quaternion.Euler(new Vector3(0f, 0f, 0f));
			}else{
				realrot = Quaternion.Euler(new Vector3(rot.sx, rot.sy, rot.sz));
			}

			avatar.transform.rotation = realrot;

		}else{
			if (ContainerUtil.getConainer ("Thing") != null) {
				avatar.transform.parent = ContainerUtil.getConainer ("Thing").transform;
			} else {
				avatar.transform.parent = null;
			}
			// pos is divided by 100: a pos of (250, 0, 100) becomes a local position of (2.5, 0,
			// 1).
			avatar.transform.localPosition = realpos / 100f;
			if(_deriction == 0)
			{
				realrot = Quaternion.Euler(new Vector3(0f, 0f, 0f));
				avatar.transform.rotation = realrot;
			}
			else if(_deriction == 1)
			{
				// Direction mode 1 gives a yaw of 90 minus the caster's direction: a direction of
				// 30 gives 60 degrees.
				realrot = Quaternion.Euler(new Vector3(0f, -(self.direction) + 90, 0f));
				avatar.transform.rotation = realrot;
			}
			else if(_deriction == 3)
			{
				// Direction mode 3 reads rot as raw quaternion components, so rot must be
				// non-null. Other direction values leave the rotation unchanged.
				avatar.transform.rotation = new Quaternion(rot.sx,rot.sy, rot.sz, rot.sw);
			}
		}

		// Uses the stored _scale, the same value play received; no scale means (1, 1, 1).
		avatar.transform.localScale = _scale == null ? new Vector3(1,1,1) : new Vector3(_scale.sx, _scale.sy, _scale.sz);

		setAvatarActice ();
	}

	private void setAvatarActice()
	{
		// Without an Animator, every descendant is switched on recursively. With an Animator, only
		// the root is activated.
		if(avatar.GetComponent<Animator>() == null)
		{
			avatar.SetActive (true);
			setChildActice (avatar.transform);

		}else{
			avatar.SetActive (true);
		}
	}

	private void setChildActice(Transform tf)
	{
		tf.gameObject.SetActive (true);
		int count = tf.childCount;
		for (int i = 0; i < count; i++) {
			setChildActice (tf.GetChild (i));
		}
	}
}
