/*
 * Trigger zone that overwrites the velocity of any entering 2D body with addForce units per second
 * along the chosen direction.
 */
using UnityEngine;

public class accelerator : MonoBehaviour {

	public enum Direction{up,left,down,right}
	[SerializeField]
	public  Direction direction;
	[SerializeField]
	private int addForce=15;

	void OnTriggerEnter2D(Collider2D colliderEnter){
		print ("enter");
		// Earlier speed is discarded, not added to: with left and 15, the body leaves at (-15, 0).
		switch(direction){
		case Direction.up:
			colliderEnter.rigidbody2D.velocity=Vector2.up*addForce;
			break;
		case Direction.left:
			colliderEnter.rigidbody2D.velocity=new Vector2(-1*addForce,0);
			break;
		case Direction.down:
			colliderEnter.rigidbody2D.velocity= new Vector2(0,-1*addForce);
			break;	
		case Direction.right:
			colliderEnter.rigidbody2D.velocity=Vector2.right*addForce;
			break;	
		}
	}
}
