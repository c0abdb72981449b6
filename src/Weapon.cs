/*
 * Loads a weapon model and registers it with AnimatorControl under the slot index. The slot is
 * removed again on dispose. The local transform comes from ZhanQiHanger data when present,
 * otherwise from the normal or fight offset fields.
 */
using UnityEngine;

/*
 * 武器，主要是资源加载逻辑，层次是在角色和坐骑上面
 * 
 */ 
public class Weapon : OtherBase
{
	private IPlayerEqu _weaponData;
	public string normalBone ;
	public string fightBone ;
	/// <summary>
	/// Slot passed to SetWeapon and removeWeapon. It must be set before the load completes so both
	/// calls use the same slot.
	/// </summary>
	public int index = 0;
	private AnimatorControl _ac;
	public Vector3 offsetNorPos;
	public Vector3 offsetFightPos;
	public Vector3 offsetNorSca;
	public Vector3 offsetFightSca;
	public Quaternion offsetNorRot;
	public Quaternion offsetFightRot;
	public Weapon(IPlayerEqu weaponData,Transform owner,AnimatorControl ac):base(owner)
	{
		_ac = ac;
		_weaponData = weaponData;
		if (_weaponData.exEffectList != null) {
			this.setAddEffects(_weaponData.exEffectList);
		}
	}

	protected override string getFilePath ()
	{
		string fileName = _weaponData.getModelFile();
		string floder = _weaponData.getFloder();
		// Uses the "/model" folder when the data names no folder.
		return UrlManager.ModelPath(fileName, floder ==null?"/model":floder);
	}
	
	protected override string getModelName ()
	{
		return _weaponData.getModelId();
	}

	public override void dispose ()
	{
		// The animator drops the weapon slot before the base disposal runs.
		_ac.removeWeapon (index);
		base.dispose ();
	}

	protected override void loadModelComplete (LoadRequest lr,object paramObj)
	{
		base.loadModelComplete (lr, paramObj);
		_ac.SetWeapon (index, _go);
	}


    public void updateConfigTrans(int type)
    {

        var hanger = _weaponData as ZhanQiHanger;
        if (hanger != null)
        {
            gameObject.transform.localScale = hanger.localscale;
            gameObject.transform.localPosition = hanger.localposion;
            gameObject.transform.localRotation = hanger.localrotion;
        }
        else
        {
            // type 1 uses the normal offsets; any other value uses the fight offsets.
            if (type == 1)
            {
                gameObject.transform.localPosition = offsetNorPos;
                gameObject.transform.localRotation = offsetNorRot;
                gameObject.transform.localScale = offsetNorSca;
            }
            else
            {
                gameObject.transform.localPosition = offsetFightPos;
                gameObject.transform.localRotation = offsetFightRot;
                gameObject.transform.localScale = offsetFightSca;
            }
        }
    }
}
