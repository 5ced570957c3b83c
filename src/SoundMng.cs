/*
 * Creates one AudioSource per clip in sound, in array order, so each soundName value picks its
 * source by index. Play, Stop and Pause do nothing while GlobelData.canPlayMusic is false. Escape
 * quits the application.
 */
using UnityEngine;

public class SoundMng : MonoBehaviour {
	public AudioClip[] sound;
	private AudioSource[] audioSources;

	private static SoundMng instance;
	public static SoundMng Instance{get{return instance;}}

	/// <summary>
	/// The enum order must match the clip order in sound.
	/// </summary>
	public enum soundName{bg_enter,bg_main,button,shoot,inPocket,star,money,destroty,levelWin};

	void Awake(){
		instance = this;
		audioSources = new AudioSource[sound.Length];
		for(int i = 0;i<sound.Length;i++){
			audioSources[i] = gameObject.AddComponent<AudioSource>();
			audioSources[i].clip = sound[i];
		}
		// The first two clips are background music and loop. The inPocket line needs at least five clips.
		for(int v = 0;v<2;v++){
			audioSources[v].loop = true;
		}
		for(int v = 2;v<audioSources.Length;v++){
			// Effect sources play at 0.4 volume.
			audioSources[v].volume = 0.4f;
		}
		// Set after the loop, so it overrides the 0.4 for this source.
		audioSources[(int)soundName.inPocket].volume = 0.1f;
	}
	public void Play(soundName sd){
		if (GlobelData.canPlayMusic) {
			audioSources[(int)sd].Play ();
		}
	}
	public void Stop(soundName sd){
		if (GlobelData.canPlayMusic) {
			audioSources[(int)sd].Stop();
		}
	}
	public void Pause(soundName sd){
		if (GlobelData.canPlayMusic) {
			audioSources[(int)sd].Pause();
		}
	}
	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
