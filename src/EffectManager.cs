/*
 * Plays skill effects on a frame budget and tracks them until they end. Callers queue requests
 * with playActionEffect, and playCollectedEffect later sorts the queue and plays entries. Each
 * entry goes to _playActionEffect, which reads its EffectConfigData and either creates the effect
 * now or adds it to delayList. Effects made by createSkillEffect go into showingList, which a
 * repeating FrameTimerManager callback ticks and disposes. The two timer callbacks unregister
 * themselves when their list becomes empty.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

public enum EffectSortType
{
	SELF,
	FRIEND,
	OTHER
}

public class EffectManager
{
	private static EffectManager _instance;

	public static EffectManager getInstance()
	{
		if (_instance == null)
		{
			_instance = new EffectManager();
		}
		return _instance;
	}

	private List<EffectCollectData> collectList = new List<EffectCollectData>();

	private List<DelayEffect> delayList;

	private List<BaseEffect> showingList = new List<BaseEffect>();

	private bool isRunning;

	public EffectManager()
	{
		this.delayList = new List<DelayEffect>();
	}

	/// <summary>
	/// Registers onCheckEffectDispose only when FrameTimerManager does not already hold it
	/// (hasFunction gives -1), so the callback is never added twice.
	/// </summary>
	private void addShowingEffect(BaseEffect ef)
	{
		this.showingList.Add(ef);
		if (this.showingList.Count > 0 && FrameTimerManager.getInstance().hasFunction(new TimeFrameItem.OnTick0(this.onCheckEffectDispose)) == -1)
		{
			FrameTimerManager.getInstance().add("onCheckEffectDispose", 0.1f, new TimeFrameItem.OnTick0(this.onCheckEffectDispose), -1, null, 10);
		}
	}

	/// <summary>
	/// Disposes every showing effect that reports itself bound to the given player.
	/// </summary>
	[NoToLuaAttribute]
	public void checkDisposeEffectByPlayer(ThingPlayer s)
	{
		for (int i = 0; i < this.showingList.Count; i++)
		{
			// The index steps back after each RemoveAt so the item that moves into slot i is still
			// checked.
			if (this.showingList[i].checkDisposeEffect(s))
			{
				this.showingList[i].disposeObject();
				this.showingList.RemoveAt(i);
				i--;
			}
		}
	}

	/// <summary>
	/// Runs on the timer: disposes finished effects and calls onEnterFrame on the rest.
	/// </summary>
	private void onCheckEffectDispose(float deltaTime = 0f)
	{
		for (int i = 0; i < this.showingList.Count; i++)
		{
			if (this.showingList[i].canDispose())
			{
				this.showingList[i].disposeObject();
				this.showingList.RemoveAt(i);
				i--;
			}
			else
			{
				this.showingList[i].onEnterFrame();
			}
		}
		// The callback unregisters itself once nothing is showing, and the next addShowingEffect
		// registers it again.
		if (this.showingList.Count == 0)
		{
			FrameTimerManager.getInstance().removeCallback(new TimeFrameItem.OnTick0(this.onCheckEffectDispose));
		}
	}

	/// <summary>
	/// Builds a LuaEffect when the config's inLua is 1, backed by the table that the Lua
	/// createEffect function returns for this id; otherwise it builds a SkillEffect. Either way the
	/// effect is added to the showing list before it is returned.
	/// </summary>
	[NoToLuaAttribute]
	public BaseEffect createSkillEffect(string eId)
	{
		EffectConfigData effectConfig = EffectConfigData.getEffectConfig(eId);
		BaseEffect baseEffect = null;
		if (effectConfig.inLua == 1)
		{
			baseEffect = new LuaEffect(eId);
			LuaTable luaTable = LuaManager.getInstance().getTable("Lua_EffectMananger").GetLuaFunction("createEffect").Invoke<string, LuaTable>(eId);
			(baseEffect as LuaEffect).setLuaTable(luaTable);
		}
		else
		{
			baseEffect = new SkillEffect(eId);
		}
		this.addShowingEffect(baseEffect);
		return baseEffect;
	}

	/// <summary>
	/// Sorts the queue by playerType and plays entries from the front while under 0.1 s have passed
	/// since GlobalVar.frameStartTime.
	/// </summary>
	[NoToLuaAttribute]
	public void playCollectedEffect()
	{
		this.collectList = this.sort(this.collectList);
		while (this.collectList.Count > 0)
		{
			if (Time.realtimeSinceStartup - GlobalVar.frameStartTime > 0.1f)
			{
				break;
			}
			EffectCollectData effectCollectData = this.collectList[0];
			this._playActionEffect(effectCollectData.self, effectCollectData.eid, effectCollectData.posX, effectCollectData.posY, effectCollectData.posZ, effectCollectData.target);
			this.collectList.RemoveAt(0);
		}
		// When the time budget runs out, unplayed entries are cleared and not carried to the next
		// call. Sorting first means effects of the local role play before others.
		this.collectList.Clear();
	}

	/// <summary>
	/// Only queues the request. Nothing plays until playCollectedEffect runs, and requests with no
	/// player data or an empty id are ignored.
	/// </summary>
	public void playActionEffect(ThingPlayer self, string eid, float posX, float posY, float posZ, ThingPlayer target = null)
	{
		if (self == null || self.data == null)
		{
			return;
		}
		if (eid == null || eid.Length == 0)
		{
			return;
		}
		EffectCollectData effectCollectData = default(EffectCollectData);
		effectCollectData.self = self;
		effectCollectData.eid = eid;
		effectCollectData.posX = posX;
		effectCollectData.posY = posY;
		effectCollectData.posZ = posZ;
		effectCollectData.target = target;
		// Priority is 1 when the caster is the local role, 2 when the target is, and 3 otherwise.
		if (self.data.roleId == GlobalVar.roleId)
		{
			effectCollectData.playerType = 1;
		}
		else if (target != null && target.data.roleId == GlobalVar.roleId)
		{
			effectCollectData.playerType = 2;
		}
		else
		{
			effectCollectData.playerType = 3;
		}
		this.collectList.Add(effectCollectData);
	}

	/// <summary>
	/// Branches on the config's type. Type 0 places one effect, type 1 spawns a delayed burst, type
	/// 2 stretches an effect between caster and target on the ground, and type 3 stretches one from
	/// a bone to the target.
	/// </summary>
	private void _playActionEffect(ThingPlayer self, string eid, float posX, float posY, float posZ, ThingPlayer target = null)
	{
		EffectConfigData effectConfig = EffectConfigData.getEffectConfig(eid);
		if (effectConfig != null)
		{
			float delayTime = effectConfig.delayTime;
			int pos_type = effectConfig.pos_type;
			int type = effectConfig.type;
			float offsetY = effectConfig.getOffsetY(self.data.modelSrc);
			// currentShowPoint is scaled by 100 to match the units used by the other positions
			// passed to play.
			Vector3 vector = self.currentShowPoint * 100f;
			if (type != 0)
			{
				if (type == 1)
				{
					int num = effectConfig.num;
					float interval = effectConfig.interval;
					int range = effectConfig.range;
					// For example, num 3 and interval 0.2 schedule copies at now, now+0.2 and
					// now+0.4. Each copy gets its own random x and z offset, an integer from
					// -range up to but not including range.
					for (int i = 0; i < num; i++)
					{
						DelayEffect value = default(DelayEffect);
						value.player = self;
						value.eid = eid;
						value.time = Time.realtimeSinceStartup + (float)i * interval;
						value.posX = vector.x + (float)UnityEngine.Random.Range(-range, range);
						value.posY = vector.y + offsetY;
						value.posZ = vector.z + (float)UnityEngine.Random.Range(-range, range);
						value.posType = pos_type;
						this.addDelayEffect(value);
					}
					return;
				}
				if (type != 2)
				{
					if (type == 3)
					{
						if (target != null && self != null && self.avatar != null)
						{
							Transform transform = ContainerUtil.findBoneTransform(self.avatar.transform, effectConfig.hangPath);
							Vector3 vector4 = default(Vector3);
							// When the hangPath bone is missing, the start falls back to 500 units
							// above the caster's currentPoint. A found bone's world position is
							// scaled by 100.
							if (transform == null)
							{
								vector4.Set(self.currentPoint.x, self.currentPoint.y + 500f, self.currentPoint.z);
							}
							else
							{
								vector4.Set(transform.position.x * 100f, transform.position.y * 100f, transform.position.z * 100f);
							}
							Vector3 b = new Vector3(0f, offsetY, 0f);
							Vector3 vector5 = target.currentPoint + b;
							float num2 = Vector3.Distance(vector4, vector5);
							float base_len = effectConfig.base_len;
							// The length scale uses the full 3D distance from the start to the
							// target point raised by offsetY.
							float num3 = num2 / base_len;
							BaseEffect baseEffect = this.createSkillEffect(eid);
							Quaternion quaternion = Quaternion.LookRotation(vector5 - vector4);
							baseEffect.play(self, target, new VecData(vector4.x, vector4.y, vector4.z, 1f), new VecData(quaternion.x, quaternion.y, quaternion.z, quaternion.w), new VecData(1f, 1f, num3, 1f));
						}
					}
				}
				else if (target != null && self != null)
				{
					// The z scale is the ground distance divided by base_len. For example, a
					// distance of 600 with base_len 200 gives a scale of 3, and the effect sits at
					// the midpoint, facing along the line between the two.
					float distanceByTwoPoint = (float)MathUtil.getDistanceByTwoPoint(self.currentPoint.x, self.currentPoint.z, target.currentPoint.x, target.currentPoint.z);
					float base_len2 = effectConfig.base_len;
					float num4 = distanceByTwoPoint / base_len2;
					posX = (vector.x + target.currentPoint.x) / 2f;
					posZ = (vector.z + target.currentPoint.z) / 2f;
					BaseEffect baseEffect2 = this.createSkillEffect(eid);
					Quaternion quaternion2 = Quaternion.LookRotation(new Vector3(vector.x - target.currentPoint.x, 0f, vector.z - target.currentPoint.z));
					baseEffect2.play(self, target, new VecData(posX, posY + offsetY, posZ, 1f), new VecData(quaternion2.x, quaternion2.y, quaternion2.z, quaternion2.w), new VecData(1f, 1f, num4, 1f));
				}
			}
			else
			{
				int mirror_y = effectConfig.mirror_y;
				// A nonzero delayTime defers the effect to onDelayEffect, with offsetY already
				// added to the stored posY.
				if (delayTime != 0f)
				{
					DelayEffect value2 = default(DelayEffect);
					value2.player = self;
					value2.target = target;
					value2.eid = eid;
					value2.time = Time.realtimeSinceStartup + delayTime;
					value2.posX = posX;
					value2.posY = posY + offsetY;
					value2.posZ = posZ;
					value2.mirror_y = mirror_y;
					value2.posType = pos_type;
					this.addDelayEffect(value2);
				}
				else
				{
					BaseEffect baseEffect3 = this.createSkillEffect(eid);
					VecData v;
					// pos_type 0 uses the caster's show point and pos_type 3 uses the root
					// transform scaled by 100; any other value uses the caller's coordinates.
					if (pos_type == 0)
					{
						v = new VecData(vector.x, vector.y + offsetY, vector.z, 1f);
					}
					else if (pos_type == 3)
					{
						Vector3 position = self.root.transform.position;
						v = new VecData(position.x * 100f, position.y * 100f + offsetY, position.z * 100f, 1f);
					}
					else
					{
						v = new VecData(posX, posY + offsetY, posZ, 1f);
					}
					VecData rot;
					// A mirror_y of 1 turns the effect 180 on z.
					if (mirror_y == 1)
					{
						rot = new VecData(0f, 0f, 180f, 1f);
					}
					else
					{
						rot = new VecData(0f, 0f, 0f, 1f);
					}
					baseEffect3.play(self, target, v, rot, null);
				}
			}
		}
	}

	/// <summary>
	/// Queues a timed effect and registers the onDelayEffect callback with FrameTimerManager.
	/// </summary>
	private void addDelayEffect(DelayEffect value)
	{
		this.delayList.Add(value);
		if (!this.isRunning)
		{
			FrameTimerManager.getInstance().add("onDelayEffect", 1f, new TimeFrameItem.OnTick0(this.onDelayEffect), -1, null, 10);
		}
	}

	/// <summary>
	/// Plays each entry whose time has been reached and removes it, stepping the index back. It
	/// unregisters itself when the list is empty.
	/// </summary>
	private void onDelayEffect(float deltaTime = 0f)
	{
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		for (int i = 0; i < this.delayList.Count; i++)
		{
			if (realtimeSinceStartup >= this.delayList[i].time)
			{
				DelayEffect delayEffect = this.delayList[i];
				BaseEffect baseEffect = this.createSkillEffect(delayEffect.eid);
				VecData v;
				// posType 0 reads the player's show point at firing time, so the effect follows
				// the player's movement during the delay.
				if (delayEffect.posType == 0)
				{
					Vector3 vector = delayEffect.player.currentShowPoint * 100f;
					v = new VecData(vector.x, vector.y, vector.z, 1f);
				}
				else
				{
					v = new VecData(delayEffect.posX, delayEffect.posY, delayEffect.posZ, 1f);
				}
				VecData rot;
				// Delayed effects also get -90 on y, unlike the immediate path.
				if (delayEffect.mirror_y == 1)
				{
					rot = new VecData(0f, -90f, 180f, 1f);
				}
				else
				{
					rot = new VecData(0f, -90f, 0f, 1f);
				}
				baseEffect.play(delayEffect.player, delayEffect.target, v, rot, null);
				this.delayList.RemoveAt(i);
				i--;
			}
		}
		if (this.delayList.Count == 0)
		{
			FrameTimerManager.getInstance().removeCallback(new TimeFrameItem.OnTick0(this.onDelayEffect));
		}
	}

	/// <summary>
	/// Sorts the list in place by ascending playerType through pairwise swaps, and the order is not
	/// stable. For example, types [3,1,2] become [1,3,2] after the first pass and then [1,2,3].
	/// </summary>
	private List<EffectCollectData> sort(List<EffectCollectData> list)
	{
		int count = list.Count;
		if (count < 2)
		{
			return list;
		}
		for (int i = 0; i < count; i++)
		{
			for (int j = i + 1; j < count; j++)
			{
				int playerType = list[i].playerType;
				int playerType2 = list[j].playerType;
				if (playerType > playerType2)
				{
					EffectCollectData value = list[i];
					list[i] = list[j];
					list[j] = value;
				}
			}
		}
		return list;
	}
}
