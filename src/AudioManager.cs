/*
 * Keeps pools of AudioItem components grouped by an integer player type (keys 0 to 7) and hands
 * out a free item for each sound to play. Sounds are started by id through AudioVo, which selects
 * the login pool, a positional scene object or the per-type pool. Key 0 carries chat voice clips:
 * while one plays, every other type is muted and volume changes are ignored until a frame timer
 * restores them. init must run first, because the dictionary starts with no keys and most methods
 * index it directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager
{
	public AudioManager ()
	{
	}
	public static void init(){
		// Disposes any items left from an earlier run before the pools are rebuilt.
		dispose();
		dic = new Dictionary<int, List<AudioItem>>();
		dic[0] = new List<AudioItem>();
		dic[1] = new List<AudioItem>();
		dic[2] = new List<AudioItem>();
		dic[3] = new List<AudioItem>();
		dic[4] = new List<AudioItem>();
		dic[5] = new List<AudioItem>();
		dic[6] = new List<AudioItem>();
		dic[7] = new List<AudioItem>();

		if(loginBgItem!=null){
			loginBgItem.dispose();
			loginBgItem = null;
		}

		while(loginList.Count>0){
			loginList[0].dispose();
			loginList.RemoveAt(0);
		}

	}

	public static void dispose(){
		if(dic!=null){
			foreach(int key in dic.Keys){
				List<AudioItem> list = dic[key];
				while(list.Count>0){
					list[0].dispose();
					list.RemoveAt(0);
				}
			}
			dic.Clear();
		}

	}
	public static void resetMosicVolumn(){
		// Only types 1, 2 and 4 are touched; each item's current volume is assigned back to it.
		_resetMosicVolumn(dic[1]);
		_resetMosicVolumn(dic[2]);
		_resetMosicVolumn(dic[4]);
	}
	private static void _resetMosicVolumn(List<AudioItem> list){
		int length = list.Count;
		for (int i = 0; i < length; i++) {
			list[i].volume = list[i].volume;
		}
	}

	public static bool isPlayingVioce = false;
	private static AudioItem chatAS;
	public static void play(AudioClip clip,int delaytimes){
		if(clip!=null){
			// The timer is given three units more than the caller asked for, so a delay of 5 is
			// registered as 8.
			delaytimes += 3;
			// mustGet forces an item even when type 0 has none yet; for type 0 an item is returned
			// whether or not it is playing, so a new clip interrupts the old one.
			chatAS = GetAudioItem(0, true);
			chatAS.Stop();
			chatAS.volume = 1.0f;
			chatAS.clip = clip;
			chatAS.mute = false;
			chatAS.play(0);
			isPlayingVioce = true;
			// Sets the global mute flag as well, so sounds started by play(string) during the
			// voice also start muted.
			muteAllMusic();
			FrameTimerManager.getInstance().add("msgHandler",delaytimes,msgHandler,1,msgOver);
		}
	}
	/// <summary>
	/// Timer callback that ends the voice: it stops the clip, clears the flag that blocks volume
	/// changes and unmutes the other types.
	/// </summary>
	public static void msgHandler(float deltaTime=0){
		if(chatAS!=null){
			chatAS.Stop();
		}
		chatAS=null;
		isPlayingVioce = false;
		playAllMusic();
	}

	public static void msgOver(float deltaTime=0){
		FrameTimerManager.getInstance().removeCallback(msgHandler);
	}

	public static void allMusicDownTo(float volume,int type = -1,bool stopWhenZero=false,bool isFade=true){
		// While a voice clip plays, volume changes are dropped so the muted music is not raised
		// under it.
		if(isPlayingVioce){
			return;
		}
		// A type of -1 means every type except 0; any other value must be an existing key.
		if(type==-1){
			foreach(int key in dic.Keys){
				if(key!=0){
					List<AudioItem> list = dic[key];
					if(list!=null){
						for (int i = 0; i < list.Count; i++) {
							if(isFade){
								list[i].fade(volume,stopWhenZero);
							}else{
								list[i].volume = volume;
							}
						}
					}
				}
			}
		}else{
			List<AudioItem> list = dic[type];
			for (int i = 0; i < list.Count; i++) {
				if(isFade){
					list[i].fade(volume,stopWhenZero);
				}else{
					list[i].volume = volume;
				}
			}
		}
	}
	public static void muteAllMusicByFadeOut(){
		foreach(int key in dic.Keys){
			if(key!=0){
				List<AudioItem> list = dic[key];
				for (int i = 0; i < list.Count; i++) {
					list[i].fadeOut();
				}
			}
		}
	}
	public static void muteAllMusicByFadeIn(){
		foreach(int key in dic.Keys){
			if(key!=0){
				List<AudioItem> list = dic[key];
				for (int i = 0; i < list.Count; i++) {
					list[i].fadeIn();
				}
			}
		}
	}
	public static void muteAllMusic(){
		AudioUtil.isAllMute =true;
		foreach(int key in dic.Keys){
			if(key!=0){
				List<AudioItem> list = dic[key];
				for (int i = 0; i < list.Count; i++) {
					list[i].mute = true;
				}
			}
		}
	}
	public static void playAllMusic(){
		AudioUtil.isAllMute =false;
		foreach(int key in dic.Keys){
			if(key!=0){
				List<AudioItem> list = dic[key];
				for (int i = 0; i < list.Count; i++) {
					list[i].mute = false;
				}
			}
		}
	}
	public static void stopLogin(string id){
		// The background item is checked first; otherwise only the first login item with that id
		// is stopped.
		if(loginBgItem!=null && loginBgItem.id==id){
			if(loginBgItem.isPlaying){
				loginBgItem.Stop();
			}
			return;
		}
		AudioItem item;
		int len = loginList.Count;
		for (int i = 0; i < len; i++) {
			item = loginList[i];
			if(item.id==id){
				if(item.isPlaying){
					item.Stop();
				}
				return;
			}
		}
	}
	public static void stop(int playerType,string name=null,bool isDispose = false){
		if(!dic.ContainsKey(playerType)){
			return;
		}
		List<AudioItem> list = dic[playerType];
		for (int i = 0; i < list.Count; i++) {
			
			// A null name stops every item of the type; with isDispose the items are disposed and
			// the list emptied.
			if(name==null || list[i].id==name){
				list[i].Stop();
				if(isDispose){
					list[i].dispose();
				}
			}
		}
		if(isDispose){
			list.Clear();
		}
	}
	public static bool isPlaying(int playerType,string name){
		List<AudioItem> list = dic[playerType];
		for (int i = 0; i < list.Count; i++) {
			if(list[i].id == name){
				return list[i].isPlaying;
			}
		}
		return false;
	}

	public static void removeAllSound(bool removeAll=false){

		// Unlike dispose, this keeps the type keys and only empties their lists, so the manager
		// stays usable.
		foreach(int key in dic.Keys){
			List<AudioItem> list = dic[key];
			while(list.Count>0){
					list[0].dispose();
					list.RemoveAt(0);
			}
		}

	}

	private static Dictionary<int,List<AudioItem>> dic = new Dictionary<int, List<AudioItem>>();
	private static List<AudioItem> loginList = new List<AudioItem> ();
	private static AudioItem loginBgItem;
	private static AudioItem GetLoginAudioItem(int playerType){
		// If Camera.main is missing, a camera named "Main Camera" is searched for; login sounds
		// attach to that camera's GameObject.
		Camera curr = Camera.main;
		if(curr==null){
			for (int i = 0; i < Camera.allCameras.Length; i++) {
				if(Camera.allCameras[i].name=="Main Camera"){
					curr = Camera.allCameras[i];
					break;
				}
			}
		}
		if(curr==null){
			return null;
		}
		// Type 1 shares one background item; other login sounds reuse an idle item or add one, up
		// to three in total.
		if(playerType==1){
			if(loginBgItem==null){
				loginBgItem = curr.gameObject.AddComponent<AudioItem>();
			}
			return loginBgItem;
		}
		for (int i = 0; i < loginList.Count; i++) {
			if(!loginList[i].isPlaying){
				return loginList[i];
			}
		}
		if(loginList.Count<3){
			AudioItem item = curr.gameObject.AddComponent<AudioItem>();
			loginList.Add(item);
			return item;
		}
		return null;
	}
	public static AudioItem GetAudioItem(AudioVo vo,bool mustGet = false){
		int playerType = vo.player_id;
		if(Camera.main==null || !dic.ContainsKey(playerType)){
			return null;
		}
		AudioItem res = null;
		List<AudioItem> list = dic[playerType];
		for (int i = 0; i < list.Count; i++) {
			// The loop does not stop at a match: res ends as the last usable item, and for types 0
			// and 1 any item counts even while playing. A unique sound already playing anywhere in
			// the list makes the call return null.
			if(!list[i].isPlaying || playerType == 0 || playerType == 1){
				res = list[i];
			}else if(vo.unique && list[i].isPlaying && list[i].id == vo.id){
				return null;
			}
		}
		if(res!=null){
			return res;
		}
		// With a limit of 3 and three busy items, no item is returned unless mustGet is set.
		if(list.Count<AudioDefine.getSoundLength(playerType) || mustGet){
			AudioItem item = Camera.main.gameObject.AddComponent<AudioItem>();
			list.Add(item);
			return item;
		}
		return null;
	}
	public static AudioItem GetAudioItem(int playerType,bool mustGet = false){
		if(Camera.main==null || !dic.ContainsKey(playerType)){
			return null;
		}
		AudioItem res = null;
		List<AudioItem> list = dic[playerType];
		for (int i = 0; i < list.Count; i++) {
			// Unlike the AudioVo overload, this returns the first usable item.
			if(!list[i].isPlaying || playerType == 0 || playerType == 1){
				return list[i];
			}
		}
		if(res!=null){
			return res;
		}
		if(list.Count<AudioDefine.getSoundLength(playerType) || mustGet){
			AudioItem item = Camera.main.gameObject.AddComponent<AudioItem>();
			list.Add(item);
			return item;
		}
		return null;
	}


	private static AudioItem GetSceneAudioItem(AudioVo vo){

		List<AudioItem> list = dic[vo.player_id];

		// Every scene sound gets a new GameObject at (px, 0, py), added to its pool with no size
		// limit.
		GameObject go = new GameObject();
		go.transform.localPosition = new Vector3(vo.px,0,vo.py);

		AudioItem item = go.AddComponent<AudioItem>();
		list.Add(item);

		return item;
	}
	public static void play(string id){
		
		AudioVo vo = new AudioVo(id);

		if(!vo.hasConfig){
			return;
		}
		if(!vo.canPlay){
			return;
		}

		AudioItem item=null;

		// kind 4 goes to the login items, player type 2 to a positional item with linear rolloff,
		// and everything else to the type pool.
		if(vo.kind==4){

			item = GetLoginAudioItem(vo.player_id);

		}else if(vo.player_id==2){
			item = GetSceneAudioItem(vo);
			item.maxDistance = vo.maxDistance;
			item.minDistance = vo.minDistance;
			item.rollOff = AudioRolloffMode.Linear;

		}else{
			item = GetAudioItem(vo);
		}

		

		if(item==null){
			return;
		}

		if (AudioUtil.isAllMute)
			item.mute = true;

		item.playData(vo);
	}

    public static void playNpcSound(string id)
    {
        // Stops every type-5 item first, so only one NPC sound plays at a time; playGuideSound
        // does the same for type 7.
        stop(5, null, false);
        play(id);
    }

    public static void playGuideSound(string id)
    {
        stop(7, null, false);
        play(id);
    }
}
