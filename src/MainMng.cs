/*
 * Tracks the current level as a color string and a number string and loads levels. Each ChoseLevel
 * overload starts a coroutine that fades the camera, waits 1 s, creates a new "levelBatch" under
 * RunningGame and puts into it a copy of the prefab loaded from Resources at "color/colorNumber".
 * Other scripts use it through the static Instance set in Awake, and read levelColorNow and
 * levelNumbNow from it.
 */
using UnityEngine;
using System.Collections;

public class MainMng : MonoBehaviour {

	public GameObject LevelView;
	public GameObject LevelChose;
	public GameObject RunningGame;
	public GameObject BuyKey;

	public string levelColorNow = "green";
	public string levelNumbNow = "1";

	private static MainMng instance;
	public static MainMng Instance{get{return instance;}}

	/// <summary>
	/// Parent of the loaded level. DestroyLevel removes it, together with its children.
	/// </summary>
	private GameObject levelBatch;
	public GameObject keyOpenObj;


	void Awake(){
		instance = this;
	}
	/// <summary>
	/// Each enable shows only the level view and hides the selection, running and key panels.
	/// </summary>
	void OnEnable () {
		keyOpenObj.SetActive(false);
		this.LevelView.SetActive (true);
		this.LevelChose.SetActive (false);
		this.RunningGame.SetActive (false);
		this.BuyKey.SetActive (false);
	}
	public void DestroyLevel(){
		Destroy(levelBatch);
	}
	//chose level from toggle
	public void ChoseLevel(ChoseButton target){
		StartCoroutine(_ChoseButton(target));
	}
	IEnumerator _ChoseButton(ChoseButton target){
		// A locked button only prints a message.
		if (!target.isLocked) {
			MyCameraFad.Instance.MyCameraChange ();
			yield return new WaitForSeconds(1);
			LevelChose.SetActive (false);
			RunningGame.SetActive (true);
			levelBatch = new GameObject();
			levelBatch.transform.parent = RunningGame.transform;
			levelBatch.name = "levelBatch";
			// The color comes from the name of the button's first sprite, so sprite names must
			// equal the Resources folder names. The number comes from the button's text.
			levelColorNow = target.sprites[0].CurrentSprite.name;
			levelNumbNow = target.levelTextMesh.text;
			string path = target.sprites[0].CurrentSprite.name+"/"+target.sprites[0].CurrentSprite.name+target.levelTextMesh.text;
			// Resources.Load returns null for a path it can't find, and the Instantiate below then
			// fails.
			GameObject source = (GameObject)Resources.Load(path);
			print(path);
			GameObject go = Instantiate(source) as GameObject;
			go.transform.parent = levelBatch.transform;
		}else{
			print ("lock");
		}
	}
	//chose level from botton("STYR")
	public void ChoseLevel(string targetColor,string targetNum){
		StartCoroutine(_ChoseLevel(targetColor,targetNum));
	}
	IEnumerator _ChoseLevel(string targetColor,string targetNum){
		MyCameraFad.Instance.MyCameraChange ();
		yield return new WaitForSeconds(1);

		// A level already loaded is cleared through ResetAll before the new batch is made.
		if(levelBatch != null) {
			Running.Instance.ResetAll();
		}
		levelBatch = new GameObject();
		levelBatch.transform.parent = RunningGame.transform;
		levelBatch.name = "levelBatch";
		levelColorNow = targetColor;
		levelNumbNow = targetNum;
		// For example, "blue" and "5" give "blue/blue5".
		string path = targetColor+"/"+targetColor+targetNum;
		GameObject source = (GameObject)Resources.Load(path);
		GameObject go = Instantiate(source) as GameObject;
		go.transform.parent = levelBatch.transform;
	}
	public void ActiveKeyOpenObj(){
		keyOpenObj.SetActive (true);
	}
}
