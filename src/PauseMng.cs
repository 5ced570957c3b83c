/*
 * Runs the pause panel. On enable it labels the current level with the same color digits EndMng
 * uses. The buttons set Time.timeScale back to 1 before going to the menu, replaying or
 * continuing, and disabling this component turns clicks back on.
 */
using UnityEngine;
using System.Collections;

public class PauseMng : MonoBehaviour {
	public GameObject pauseObj;
	public tk2dTextMesh level_colorTM,num_levelTM;

	void OnEnable(){
		string level_color = "0";
		switch (MainMng.Instance.levelColorNow) {
		case "green":
			level_color = "1";
			break;
		case "orange":
			level_color = "2";
			break;
		case "blue":
			level_color = "3";
			break;
		case "pink":
			level_color = "4";
			break;
		case "red":
			level_color = "5";
			break;
		}
		level_colorTM.text = level_color;
		num_levelTM.text = MainMng.Instance.levelNumbNow;
		level_colorTM.Commit ();
		num_levelTM.Commit ();
	}

	IEnumerator BtnBackClick(){
		// WaitForSeconds counts scaled time, so the 0.9 s wait below needs timeScale back at 1.
		Time.timeScale = 1;
		// Clicks stay off during the switch. This component's OnDisable turns them back on.
		CanClickMng.Instance.Disable_Click ();
		ViewMng.Instance.MainToEnter ();
		yield return new WaitForSeconds(0.9f);
		Running.Instance.ResetAll ();
		this.pauseObj.SetActive (false);
	}
	
	void BtnReplayClick(){
		Time.timeScale = 1;
		this.pauseObj.SetActive (false);
		// The run is reset at once, and ChoseLevel then waits 1 s before loading the same level
		// again.
		Running.Instance.ResetAll ();
		CanClickMng.Instance.Disable_Click ();
		MainMng.Instance.ChoseLevel (MainMng.Instance.levelColorNow,MainMng.Instance.levelNumbNow);
	}
	
	void BtnContineClick(){
		Time.timeScale = 1;
		this.pauseObj.SetActive (false);
	}
	void OnDisable(){
		CanClickMng.Instance.Enable_Click ();
	}
}
