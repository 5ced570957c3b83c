/*
 * Goal circle whose label counts down the fasteners it still needs. Each layer-8 object that
 * enters is counted once by moving it to layer 9; Running then checks the game state and adds one
 * to the score.
 */
using UnityEngine;

public class circleCrl : MonoBehaviour {

	public tk2dTextMesh circleTextMesh;
	int numNeedFeed;
	void Awake(){
		if(circleTextMesh!=null){	
			numNeedFeed=int.Parse(circleTextMesh.text);
		}
	}

	void Start () {
		Running.Instance.RegisterCircle(circleTextMesh);
	}

	void OnTriggerEnter2D(Collider2D itemCollider){
		if(itemCollider.gameObject.layer==8){
			itemCollider.gameObject.layer=9;
			Running.Instance.JudgeGameOver();
			Running.Instance.ScoreInGame++;
			SoundMng.Instance.Play(SoundMng.soundName.inPocket);
			// Starting from 3, the label reads 2, then 1, then empty, and it stays empty after
			// that.
			if(numNeedFeed>1){
				numNeedFeed--;
				circleTextMesh.text=numNeedFeed.ToString();
			}else{
				circleTextMesh.text=string.Empty;
			}
			circleTextMesh.Commit();
		}
	}
}
