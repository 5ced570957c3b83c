/*
 * Shares one camera fade. Awake adds a white iTween fade texture, and MyCameraChange fades it to
 * 0.5 over 1 s, then back to 0 over 0.8 s.
 */
using UnityEngine;
using System.Collections;

public class MyCameraFad : MonoBehaviour {
	private static MyCameraFad instance;
	public static MyCameraFad Instance{get{return instance;}}
	void Awake(){
		instance = this;
		iTween.CameraFadeAdd(iTween.CameraTexture(new Color(1,1,1,1f)));
	}

	public void MyCameraChange(){
		StartCoroutine("ChangeCamera");
	}
	IEnumerator ChangeCamera(){
		iTween.CameraFadeTo(0.5f,1);
		yield return new WaitForSeconds(1f);
		iTween.CameraFadeTo(0f,0.8f);
	}
}
