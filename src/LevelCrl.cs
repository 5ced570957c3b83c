using UnityEngine;

public class LevelCrl : MonoBehaviour {

	public GameObject viewLevel;
	public tk2dUIItem btn_BackToViewLevel;
	public GameObject[] choseObjs;

	/// <summary>
	/// The handler is added on every enable and removed on disable.
	/// </summary>
	void OnEnable () {
		btn_BackToViewLevel.OnClick+=Btn_BackToViewLevel_Click;
		CanClickMng.Instance.Enable_Click();
	}
	void Btn_BackToViewLevel_Click(){

		viewLevel.SetActive(true);
		this.gameObject.SetActive(false);
		SetObjsInactive( );
	}
	
	void SetObjsInactive(){
		for(int i=0;i<choseObjs.Length;i++){
			choseObjs[i].SetActive(false);
		}
	}
	/// <summary>
	/// Hides every pack panel on disable, so the next open starts with none showing.
	/// </summary>
	void OnDisable(){
		btn_BackToViewLevel.OnClick-=Btn_BackToViewLevel_Click;
		SetObjsInactive();
	}
}
