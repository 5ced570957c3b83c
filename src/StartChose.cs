/*
 * Sets the green layout values on ChoseBase. In laterStart it reveals ten level buttons 0.2 s
 * apart, each bouncing down from 5.6 units above over 1.4 s.
 */
using UnityEngine;
using System.Collections;

public class StartChose : ChoseBase
{
	void Awake () {
		startPosition=new Vector2(-2.9f,0.66f);
		lineDistanceY=1.82f;
		yLine=2;
		colorBg="green";
	}
	
	
	public override IEnumerator laterStart(){
		SetAllButtonInactive();
		// The order is 10 down to 6, then 1 up to 5, so buttons needs at least ten entries.
		for(int i=10;i>5;i--){
			yield return new WaitForSeconds(0.2f);
			buttons[i-1].SetActive(true);
			iTween.MoveFrom(buttons[i-1],iTween.Hash( "position",new Vector3(buttons[i-1].transform.position.x,buttons[i-1].transform.position.y+5.6f,0),"time",1.4f,"easetype",iTween.EaseType.easeOutBounce));
		}
		
		
		for(int i=1;i<6;i++){
			yield return new WaitForSeconds(0.2f);
			buttons[i-1].SetActive(true);
			iTween.MoveFrom(buttons[i-1],iTween.Hash( "position",new Vector3(buttons[i-1].transform.position.x,buttons[i-1].transform.position.y+5.6f,0),"time",1.4f,"easetype",iTween.EaseType.easeOutBounce));
		}
	}

}
