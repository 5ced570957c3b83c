/*
 * Switches between the entry and main views behind a camera fade and does the first-run setup. A
 * first run is one where the "isFirstTime" entry is 0: it grants one key, sets the flag, picks a
 * random share code from GlobelData, saves it and shows the guide. Later runs restore the saved
 * code and show the entry view.
 */
using UnityEngine;
using System.Collections;

public class ViewMng : MonoBehaviour {

	public GameObject EnterObj;
	public GameObject MainObj;
	public GameObject firstInObj;

	private static ViewMng instance;
	public static ViewMng Instance{get{return instance;}}
	void Awake(){
		instance = this;
	}
	IEnumerator Start(){
		// Waiting one frame makes Init run after the other objects' Start methods.
		yield return null;
		Init ();
	}

	public void EnterToMain(){
		StartCoroutine(ChangeView(EnterObj,MainObj));
	}
	public void MainToEnter(){
		StartCoroutine(ChangeView(MainObj,EnterObj));
	}
	IEnumerator ChangeView(GameObject original,GameObject target){
		MyCameraFad.Instance.MyCameraChange ();
		yield return new WaitForSeconds(1f);
		// The target view is turned on before the original is turned off, 1 s into the fade.
		target.SetActive (true);
		original.SetActive (false);
	}
	public static void Share(){
		print ("share");
		// Passes a fixed title string to EasySDK.CallShare.
		EasySDK.CallShare ("纽扣的游戏");
	}
	//init
	private void Init(){
		bool isFirstIn = PlayerPrefs.GetInt ("isFirstTime") == 0;
		if (isFirstIn) {
			GlobelData.KeyNumber = 1;
			PlayerPrefs.SetInt ("isFirstTime", 1);
			//获得分享码
			string tempStr = GlobelData.instance.GetIDBynum (Random.Range (0, 32));
			PlayerPrefs.SetString ("myShareCode", tempStr);
			GlobelData.shareCode = tempStr;
			//显示引导页面
			GameObject go = Instantiate (firstInObj) as GameObject;
			go.transform.parent = this.transform;
		} else {
			GlobelData.shareCode = PlayerPrefs.GetString("myShareCode");
			EnterObj.SetActive (true);
			print (GlobelData.shareCode);
		}
	}

	public void SetActiveEnterGameObj(){
		EnterObj.SetActive (true);
	}
}
