/*
 * Singleton that wraps a BoxCollider, which starts disabled; Enable_Click switches the collider
 * off and Disable_Click switches it on.
 */
using UnityEngine;

public class CanClickMng : MonoBehaviour {
	BoxCollider boxCollider;
	private static CanClickMng instance;
	public static CanClickMng Instance{
		get{
			return instance;
		}
	}
	void Awake(){
		instance=this;
		boxCollider=GetComponent<BoxCollider>();
		boxCollider.enabled=false;
	}
 
	public void Enable_Click(){
		boxCollider.enabled=false;
	}
	public void Disable_Click(){
		boxCollider.enabled=true;
	}
}
