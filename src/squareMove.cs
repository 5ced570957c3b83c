/*
 * Moves the object back and forth forever between two local positions at a constant speed. Each
 * tween's oncomplete calls the other method by name on this object.
 */
using UnityEngine;

public class squareMove : MonoBehaviour {

	public	Vector3 position1;
	public 	Vector3 position2;
	public float velocity;

	void Start () {
		iTween.Init(gameObject);
		MoveToPosition1();
	}
	
	void MoveToPosition1(){
		// With speed set, iTween derives the time from the distance, so velocity is in units per
		// second.
		iTween.MoveTo(gameObject,
		              iTween.Hash("position",position1,
		            	"speed", velocity,
		            	"islocal",true,
		            	"easetype",iTween.EaseType.linear,
		            	"oncomplete","MoveToPosition2")
		              );	
	}
	void MoveToPosition2(){
		iTween.MoveTo(gameObject,
		              iTween.Hash("position",position2,
		            	"speed", velocity,
		           	 	"islocal",true,
		            	"easetype",iTween.EaseType.linear,
		            	"oncomplete","MoveToPosition1")
		              );
	}
}
