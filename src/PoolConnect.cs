/*
 * Data-only component: an IPoolable reference plus an isPool flag that defaults to true.
 */
using UnityEngine;
public class PoolConnect : MonoBehaviour
{
	/* 作为需要pool的对象的上层挂接这个脚本，便可在主类中通过foreach阅读目标对象进行其SetActive() 操作，以进行自动池化 */
	public IPoolable poolTarget=null;
	public bool isPool=true;
}
