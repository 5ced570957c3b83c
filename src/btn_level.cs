/*
 * Level button that gathers its child sprites and text into a ChoseButton. On click, it either
 * passes that button to the key-unlock panel or starts the level through MainMng, depending on
 * whether the fifth child sprite renders.
 */
using UnityEngine;

public class btn_level : MonoBehaviour {

	private tk2dUIItem buttonThis;
	public GameObject BuyObj;

	private ChoseButton choseBtn;
	void Awake(){

		choseBtn=new ChoseButton();

		choseBtn.sprites =this.GetComponentsInChildren<tk2dSprite>();
		choseBtn.levelTextMesh =this.GetComponentInChildren<tk2dTextMesh>();
		buttonThis=this.GetComponent<tk2dUIItem>();
		buttonThis.OnClick+=Button_Click;
	}
	
	void Button_Click(){
		if( choseBtn.sprites[4].renderer.enabled){
			MainMng.Instance.ActiveKeyOpenObj();
			KeyUnlockLevel.instance.OpenLevel(choseBtn);
			
		}else
		{
			CanClickMng.Instance.Disable_Click();
			MainMng.Instance.ChoseLevel(choseBtn);
			
		}
		
	}

}
