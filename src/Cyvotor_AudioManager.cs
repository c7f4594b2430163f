using UnityEngine;

/// <summary>
/// Plays every sound setting on one AudioSource that outlives scene loads.
/// </summary>
public class Cyvotor_AudioManager : MonoBehaviour {

	private static Cyvotor_AudioManager _inter=null;
	private AudioSource audioSource;

	public static Cyvotor_AudioManager inter{
		get{
			if(_inter==null){
				GameObject obj=new GameObject();
				obj.name="AudioManager";
				_inter=obj.AddComponent<Cyvotor_AudioManager>();
				_inter.audioSource=obj.AddComponent<AudioSource>();
				DontDestroyOnLoad(obj);
			}
			return _inter;
		}
	}

	//播放声音, 没有设置或声音片段时不播放
	public void Play(Cyvotor_AudioSetting setting){
		if(setting==null||setting.clip==null)
			return;
		audioSource.PlayOneShot(setting.clip,setting.volume);
	}
}
