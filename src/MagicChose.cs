/*
 * Sets the blue layout values on ChoseBase and, in laterStart, drops fifteen level buttons into
 * view one at a time.
 */
using UnityEngine;
using System.Collections;

public class MagicChose : ChoseBase
{
	void Awake () {
		startPosition=new Vector2(-2.9f,1.37f);
		lineDistanceY=1.5f;
		yLine=3;
		colorBg="blue";
	}
	
	
	public override IEnumerator laterStart(){
		SetAllButtonInactive();
		// Buttons appear 0.2 s apart in a snake order: 15 down to 11, then 6 up to 10, then 5 down
		// to 1. So buttons needs at least 15 entries.
		for(int i=15;i>10;i--){
			yield return new WaitForSeconds(0.2f);
			buttons[i-1].SetActive(true);
			// MoveFrom starts each button 5.6 units higher, at z 0, and bounces it down to its
			// resting spot over 1.8 s.
			iTween.MoveFrom(buttons[i-1],iTween.Hash( "position",new Vector3(buttons[i-1].	transform.position.x,buttons[i-1].transform.position.y+5.6f,0),"time",1.8f,"easetype",iTween.EaseType.easeOutBounce));

		}
		
		
		for(int i =6;i<11;i++){
			yield return new WaitForSeconds(0.2f);
			buttons[i-1].SetActive(true);
			iTween.MoveFrom(buttons[i-1],iTween.Hash( "position",new Vector3(buttons[i-1].transform.position.x,buttons[i-1].transform.position.y+5.6f,0),"time",1.8f,"easetype",iTween.EaseType.easeOutBounce));
		}
		
		for(int i =5;i>0;i--){
			yield return new WaitForSeconds(0.2f);
			buttons[i-1].SetActive(true);
			iTween.MoveFrom(buttons[i-1],iTween.Hash( "position",new Vector3(buttons[i-1].transform.position.x,buttons[i-1].transform.position.y+5.6f,0),"time",1.8f,"easetype",iTween.EaseType.easeOutBounce));
		}

	}

}
