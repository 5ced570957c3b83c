/*
 * Launched fastener that registers with Running and flies under a constant push until its first
 * collision, then falls with gravity 0.6. It removes itself on hitting a RedSquare or OutSpace
 * object.
 */
using UnityEngine;

public class childCrl : MonoBehaviour {

	tk2dSprite fastener;
	bool  canUseGravity;
	public GameObject fastenerPref;

	void Awake(){
		fastener=GetComponent<tk2dSprite>(); 
	}
	void OnEnable(){
		Running.Instance.RegisterFastener(gameObject);

	}
	
	Vector2 vectorVelocity;
	float velocityFastener=4f;
	void Start () {
		typeFastener type=(typeFastener)Random.Range(0,5);
		fastener.SetSprite(type.ToString());
		// Start runs after the shooter has set the launch velocity, so the push keeps that
		// direction at strength 4.
		vectorVelocity=rigidbody2D.velocity;
		vectorVelocity.Normalize();
		vectorVelocity*=velocityFastener;
	}
	void FixedUpdate(){
		if(!canUseGravity){
			rigidbody2D.AddForce(vectorVelocity);
		}
	}
	void OnCollisionEnter2D(Collision2D collision){
		if(!canUseGravity){
			canUseGravity=true;
			rigidbody2D.gravityScale=0.6f;
		}
		if(collision.transform.tag=="RedSquare"){

			SoundMng.Instance.Play(SoundMng.soundName.destroty);
			TriggerRemove();
			Destroy(gameObject);
		}


		if(collision.transform.tag=="OutSpace"){
			TriggerRemove();
			Destroy(gameObject);
		}
	}

	void TriggerRemove(){
		// The list check keeps a fastener from being removed twice; the spawned effect shares its
		// parent and draws at sorting order 5.
		if ( Running.Instance.fastenerList.Contains(gameObject))
		{
			Running.Instance.RemoveChild(gameObject);
			GameObject fastenerPrefTmp=GameObject.Instantiate(fastenerPref,transform.position,Quaternion.identity) as GameObject;
			fastenerPrefTmp.transform.parent=transform.parent;
			fastenerPrefTmp.particleSystem.renderer.sortingOrder=5;
		}
	}
}
