/*
 * Shows floating number sprites above a point and removes them when their time runs out.
 * beginTween positions and tweens a sprite by effect type and records it in proList with an expiry
 * time. The first entry starts a repeating frame timer that calls onMove, which disposes expired
 * sprites and stops the timer once the list is empty. updateFaceCam turns the live sprites toward
 * the camera, and destroy disposes all of them at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextTweenEffect
{
	public TextTweenEffect()
	{
		proList = new List<HeadTextStruct>();
	}
	public struct HeadTextStruct
	{
		public bool isInit;
		public long id;
		private float endTime;
		public NumberSprite numberEff;
		
		/// <summary>
		/// Returns this because HeadTextStruct is a struct: the caller must keep the returned copy,
		/// since the temporary the method ran on is discarded.
		/// </summary>
		public HeadTextStruct initData(long tId, float proTime, NumberSprite tEffect)
		{
			id = tId;
			endTime = proTime + Time.realtimeSinceStartup;
			numberEff = tEffect;
			isInit = true;
			return this;
		}
		
		public bool isEnd
		{
			get { 
				return Time.realtimeSinceStartup >= this.endTime;
			}
		}
	}
	
	private static int s_id = 0;
	private Vector3 timeOutVec3 = new Vector3(-150, 0, 0);
	private float lastTime;
	public List<HeadTextStruct> proList;
	
	bool isRunning = false;

	//下落式三段渐变
	public void beginTween(Vector3 point, NumberSprite numImg, Vector3 offset, int effectType=1)
	{
		// Static, so ids keep increasing across all instances.
		s_id += 1;
		/**********位置特效********/
		float proTime = 0;
		// Types 1 and 3 differ only in starting scale, and type 2 moves straight up to 2.5 above
		// the point, ignoring offset. Any other type starts no tween and gets a lifetime of 0, so
		// onMove removes it on its next pass.
		if(effectType == 1){
			proTime = 0.9f;
			//弹跳上升效果 :效果一
			buildEffectType1(numImg, point, offset);
		}else if(effectType == 2){
			proTime = 0.7f;
			//弹跳上升效果 :效果二
			buildEffectType2(numImg, point, offset);
		}else if(effectType == 3){
			proTime = 0.9f;
			//弹跳上升效果 :效果三
			buildEffectType3(numImg, point, offset);
		}
		addTextStruct(s_id, proTime, numImg);

		/*******计算动画时间*********/
		if (!isRunning)
		{
			// Registers the timer once; isRunning stops later calls from adding another until
			// onMove or destroy removes it.
			isRunning = true;
			FrameTimerManager.getInstance().add("onMove", 0.01f, onMove, -1, null, 10);
		}
		lastTime = Time.realtimeSinceStartup*1000;
	}
	
	//弹跳
	private void buildEffectType1(DisplayObject numImg, Vector3 point, Vector3 offset){
		//投影坐标,文本
		numImg.setLocation(point.x, point.y+2.2f, point.z);
		numImg.setSacle(0.01f, 0.01f, 0.01f);
		TweenUtil.getInstance().addTween(numImg.mainContent, 0.8f, 0, new Vector3(point.x+offset.x, point.y+2.2f, point.z+offset.z));
		TweenUtil.getInstance().addTween(numImg.mainContent, 0.3f, 0.5f, new Vector3(point.x+offset.x, point.y+2.2f, point.z+offset.z));
		        
	}

	//弹跳浮起
	private void buildEffectType3(DisplayObject numImg, Vector3 point, Vector3 offset){
		//投影坐标,文本
		numImg.setLocation(point.x, point.y+2.2f, point.z);
		numImg.setSacle(0.012f, 0.012f, 0.012f);
		TweenUtil.getInstance().addTween(numImg.mainContent, 0.8f, 0, new Vector3(point.x+offset.x, point.y+2.2f, point.z+offset.z));
		TweenUtil.getInstance().addTween(numImg.mainContent, 0.3f, 0.5f, new Vector3(point.x+offset.x, point.y+2.2f, point.z+offset.z));
	}
	//直接浮起
	private void buildEffectType2(DisplayObject numImg, Vector3 point, Vector3 offset){
		//投影坐标,文本
		numImg.setLocation(point.x, point.y+2.2f, point.z);
		numImg.setSacle(0.01f, 0.01f, 0.01f);
		TweenUtil.getInstance().addTween(numImg.mainContent, 0.6f, 0, new Vector3(point.x, 2.5f+point.y, point.z));
	}
	
	
	private void addTextStruct(long tId, float tFrameCount, NumberSprite tEffect){
		//必须把数据赋值给外围结构体，要不数据结构不会保存
		this.proList.Add(new HeadTextStruct().initData(tId, tFrameCount, tEffect));
	}
	
	
	public void updateFaceCam()
	{
		for (int i = 0; i < proList.Count; i++)
		{
			proList[i].numberEff.faceCam();
		}
	}
	
	public void destroy()
	{
		isRunning = false;
		FrameTimerManager.getInstance().removeCallback(onMove);
		int i = this.proList.Count;
		while (i > 0)
		{
			HeadTextStruct target = this.proList[i - 1];
			if (target.numberEff != null)
			{
				//比如光环之类的加上dispose一类照成报错
				target.numberEff.dispose();
				TweenUtil.getInstance().stop(target.numberEff.mainContent);
			}
			//逐一移除
			this.proList.RemoveAt(i - 1);
			i -= 1;
		}
	}
	
	private void onMove(float deltaTime = 0)
	{
		int i = proList.Count;
		
		// Walks from the end so RemoveAt does not shift entries still to be visited.
		while (i > 0)
		{
			HeadTextStruct target = proList[i - 1];
			
			if (target.isEnd)
			{
				//移除
				if (target.numberEff != null)
				{
					target.numberEff.dispose();
					TweenUtil.getInstance().stop(target.numberEff.mainContent);
				}
				//逐一移除
				proList.RemoveAt(i - 1);
			}
			else
			{
				//更新数据
				proList[i - 1] = target;
			}
			i -= 1;
		}
		
		// Clearing isRunning here lets the next beginTween register the timer again.
		if (proList.Count == 0)
		{
			isRunning = false;
			FrameTimerManager.getInstance().removeCallback(onMove);
		}
	}
}
