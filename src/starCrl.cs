/*
 * Pickup star that spins by rotateSpeed degrees each fixed step. On any trigger entry it plays a
 * sound, hides itself, adds 10 to the score and plays its particle.
 */
using UnityEngine;
using System.Collections;

public class starCrl : MonoBehaviour {

	public ParticleSystem starParticle;
	public float rotateSpeed=1;
	void Start () {
				StartCoroutine("RotateStep");
	}
	
	IEnumerator RotateStep()

	{
		transform.Rotate(new Vector3(0,0,rotateSpeed));
		yield return new WaitForFixedUpdate();
		// Each run restarts itself, so the spin lasts until deactivation stops the object's
		// coroutines.
		StartCoroutine("RotateStep");

	}
	IEnumerator OnTriggerEnter2D(){
		starParticle.renderer.sortingOrder=10;
		SoundMng.Instance.Play(SoundMng.soundName.star);
		yield return new WaitForEndOfFrame();
		gameObject.SetActive(false);
		Running.Instance.ScoreInGame+=10;
		starParticle.Play();

	}
	void OnDisable(){
	}
}
