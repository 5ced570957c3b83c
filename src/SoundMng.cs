using UnityEngine;

public class SoundMng : MonoBehaviour {
	public AudioClip[] sound;
	private AudioSource[] Sound;

	private static SoundMng instance;
	public static SoundMng Instance{get{return instance;}}

	/// <summary>
	/// Enum order must match the clip order in sound, because values are used as indexes.
	/// </summary>
	public enum soundName{bg_enter,bg_main,button,shoot,inPocket,star,money,destroty,levelWin};

	void Awake(){
		instance = this;
		Sound = new AudioSource[sound.Length];
		for(int i = 0;i<sound.Length;i++){
			Sound[i] = gameObject.AddComponent<AudioSource>();
			Sound[i].clip = sound[i];
		}
		// The first two clips are background music and loop. At least five clips are needed for
		// the index 4 line.
		for(int v = 0;v<2;v++){
			Sound[v].loop = true;
		}
		for(int v = 2;v<Sound.Length;v++){
			Sound[v].volume = 0.4f;
		}
		Sound [4].volume = 0.1f;//inPocket
	}
	public void Play(soundName sd){
		int i = (int)sd;
		// With music off, Play, Stop and Pause all do nothing.
		if (GlobelData.canPlayMusic) {
			Sound [i].Play ();
		}
	}
	public void Stop(soundName sd){
		int i = (int)sd;
		if (GlobelData.canPlayMusic) {
			Sound[i].Stop();
		}
	}
	public void Pause(soundName sd){
		int i = (int)sd;
		if (GlobelData.canPlayMusic) {
			Sound[i].Pause();
		}
	}
	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
