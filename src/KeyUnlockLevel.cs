/*
 * Key-spend panel. OpenLevel stores the tapped level button, which Btn_SureBuy needs. If a key is
 * left, Btn_SureBuy spends one, marks that level in PlayerPrefs and starts it through MainMng;
 * otherwise it opens BuyObj.
 */
using UnityEngine;

public class KeyUnlockLevel : MonoBehaviour {
	public static KeyUnlockLevel instance;
	public GameObject BuyObj;
	public tk2dTextMesh keynum;
	ChoseButton choseBtn;
	void Awake(){
		instance=this;
	}
	void OnEnable(){
		RefreshTm ();
	}
	void Btn_Back(){
		this.gameObject.SetActive(false);
	}
	void Btn_SureBuy(){
		string colorTmp=choseBtn.sprites[0].CurrentSprite.name;
		string levelid=choseBtn.levelTextMesh.text;
		if(GlobelData.KeyNumber>=1){
			GlobelData.KeyNumber--;
			RefreshTm();

			// The key joins the first sprite's name with the level text; only a stored 0 is raised
			// to 1, and higher values are kept.
			if(PlayerPrefs.GetInt("grade"+colorTmp+levelid)==0){
				PlayerPrefs.SetInt("grade"+colorTmp+levelid,1);
			}
			MainMng.Instance.ChoseLevel(choseBtn);
		}else{
			BuyObj.SetActive(true);
		}
	}
	public void RefreshTm(){
		keynum.text=GlobelData.KeyNumber.ToString();

	}
	public void OpenLevel(ChoseButton chose){
		this.choseBtn=chose;

	}
}
