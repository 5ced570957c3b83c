using UnityEngine;
using System.Collections;

/// <summary>
/// Fires ballAmount fasteners once, on the first mouse press, spawning them 0.25 s apart at
/// originalPosition. They share one launch velocity and are parented under this object.
/// </summary>
public class shootCrl : MonoBehaviour {

	public int ballAmount;
	public Transform originalPosition;
	public Transform originalRotation;

	public GameObject fastenerPrefs;

	GameObject itemFastener;
	Vector2 originalVelocity; 
	bool hasShoot;
	void Start () {
		CanClickMng.Instance.Enable_Click();
		// The direction runs from originalRotation's position to originalPosition's, normalised
		// and scaled to speed 2.
		Vector3 direction=(originalPosition.position-originalRotation.position);
		originalVelocity=new Vector2(direction.x,direction.y);
		originalVelocity.Normalize();
		originalVelocity*=2;

	}
	
	IEnumerator Shoot(int numBall){
		for(int i=0;i<numBall;i++){
			yield return new WaitForSeconds(0.25f);
			SoundMng.Instance.Play(SoundMng.soundName.shoot);
			itemFastener=GameObject.Instantiate(fastenerPrefs,originalPosition.position,originalRotation.rotation) as GameObject;
			itemFastener.rigidbody2D.velocity=originalVelocity;
						
			itemFastener.transform.parent=transform;
		}
	}
	void Update () {
		// hasShoot makes every later press do nothing.
		if(!hasShoot && Input.GetMouseButtonDown(0)){

			hasShoot=true;
			StartCoroutine(Shoot(ballAmount));
		}
	}


}
