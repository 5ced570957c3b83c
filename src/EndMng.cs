/*
 * Runs the end-of-level screen. When its object is enabled it reads the current level from
 * MainMng, asks Running whether the level was passed, labels the level and starts either the
 * success or the failure animation coroutine. The success path splits the level's table value into
 * star thresholds, saves a new best score and star grade to PlayerPrefs, unlocks the following
 * level and lights the stars one at a time. Both paths end in LaterWhite, which shows the matching
 * buttons, turns clicks back on and slides the panel in. The button coroutines reload, advance or
 * leave the level and then deactivate this object, and OnDisable then resets the stars, panels,
 * buttons and score texts for the next showing.
 */
using UnityEngine;
using System.Collections;

public class EndMng : MonoBehaviour {
	public GameObject passedObj;
	public GameObject failedObj;
	public GameObject passTip;
	public tk2dTextMesh needScoreTM;
	public tk2dTextMesh scoreGet;
	public tk2dTextMesh scoreRecord;
	public tk2dTextMesh level_colorTM,num_levelTM;
	public GameObject runningObj;
	public GameObject levelObj;
	private GameObject endObj;
	public tk2dSprite[] stars;
	private string levelName;
	private bool isPassed;
	public tk2dSprite[] spritesNeedATween;
	/// <summary>
	/// Any score of at least 1 earns the first star. The two- and three-star thresholds are filled
	/// in only on the passed path.
	/// </summary>
	private int gradeOneStar = 1;
	private int gradeThreeStar,gradeTwoStar;
	public GameObject QuickPassObj;
	public GameObject BuyKeyObj;
	public GameObject perfectObj;
	/// <summary>
	/// Set in OnEnable to the color plus the current number plus one, so "green" and "3" give
	/// "green4". Its "grade" key is set to 1 to unlock that level.
	/// </summary>
	private string tempNextLevelName;
	public GameObject whiteObj_child_Move;
	public GameObject Btn_Passed;
	public GameObject Btn_Failed;

	void Awake(){
		// Kept so the coroutines can hide the screen after their waits.
		endObj = this.gameObject;
	}
	void OnEnable(){
		//小关名
		tempNextLevelName = MainMng.Instance.levelColorNow+((int.Parse(MainMng.Instance.levelNumbNow))+1).ToString();
		//序列帧动画0
		Color color;
		// Sets the listed sprites to fully transparent so they start invisible each time the
		// screen opens.
		for(int i = 0;i<spritesNeedATween.Length;i++){
			color = spritesNeedATween[i].color;
			color.a = 0f;
			spritesNeedATween[i].color = color;
		}
		//获取相关数据 进行相关数据存储
		isPassed = Running.Instance.JudgeLevelPass();
		// Maps color names to display digits, green 1 through red 5. Any other name leaves "0".
		string level_color = "0";
		// Used as the key suffix for the "record" and "grade" PlayerPrefs entries and for the
		// grade table lookup, e.g. "orange7".
		levelName = MainMng.Instance.levelColorNow+MainMng.Instance.levelNumbNow;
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
		// Commit applies the new text to the tk2d meshes. Without it the labels keep showing their
		// old digits.
		level_colorTM.Commit ();
		num_levelTM.Commit ();


		// Thresholds are read only for a pass, because the failed path shows no stars.
		if (isPassed) {
			GetGradeDataAndAnalyse();
			StartCoroutine("AnimateEndView_success");//播放动画
		} else {
			StartCoroutine("AnimateEndView_failed");//播放动画
		}
	}
	void OnDisable(){
		//关闭相关动画效果 
		for(int i = 0;i<3;i++){
			// Only the first three entries are reset, so stars needs at least three sprites.
			stars[i].SetSprite("star_grey");
		}
		whiteObj_child_Move.SetActive(false);
		perfectObj.SetActive(false);
		passedObj.SetActive(false);
		failedObj.SetActive(false);
		passTip.SetActive(false);
		this.Btn_Failed.SetActive(false);
		this.Btn_Passed.SetActive(false);
		scoreGet.text = string.Empty;
		scoreRecord.text = string.Empty;
		this.QuickPassObj.SetActive(false);
	}
	private void GetGradeDataAndAnalyse(){
		int totalGrade = GlobelData.instance.GetDataByLevelName(levelName);
		// Worked example: a table value of 6050 gives a three-star threshold of 60 and a two-star
		// threshold of 50. A name missing from the table yields 0, so both thresholds become 0.
		gradeThreeStar = totalGrade/100;
		gradeTwoStar = totalGrade%100;
	}

	/// <summary>
	/// Waits 0.8 s so that ResetAll and the hiding happen while the camera fade started through
	/// MainToEnter is still running.
	/// </summary>
	IEnumerator BtnBackToMenuClick(){
		ViewMng.Instance.MainToEnter();
		yield return new WaitForSeconds(0.8f);
		Running.Instance.ResetAll();
		endObj.SetActive(false);
	}
	IEnumerator BtnReplayClick(){
		// ChoseLevel waits 1 s before it resets and loads, so this coroutine waits the same second
		// before hiding the screen.
		MainMng.Instance.ChoseLevel(MainMng.Instance.levelColorNow,MainMng.Instance.levelNumbNow);
		yield return new WaitForSeconds(1);
		endObj.SetActive(false);
	}
	//buy key is yellow 
	IEnumerator BtnKeyToNextClick(){
		// Waiting one frame delays the key check to the next frame.
		yield return null;
		// With at least one key, it spends the key (KeyNumber writes straight to PlayerPrefs),
		// unlocks the next level if needed and advances. With no key, it only opens the purchase
		// panel.
		if (GlobelData.KeyNumber >= 1) {
			--GlobelData.KeyNumber;
			if(this.gameObject.activeSelf){
				// Grade 0 means locked. Writing 1 unlocks the level with no stars and leaves any
				// grade already earned alone.
				if(PlayerPrefs.GetInt("grade"+tempNextLevelName) == 0){
					PlayerPrefs.SetInt("grade"+tempNextLevelName,1);
				}
				StartCoroutine("BtnNextLevelClick");
				Running.Instance.RefreshTm();
			}
		} else {
			BuyKeyObj.SetActive (true);
		}
	}
	private void BtnToQuickPassClick(){
		this.QuickPassObj.SetActive (true);
	}
	private void BtnQuitQuickPass(){
		this.QuickPassObj.SetActive (false);
	}
	IEnumerator BtnNextLevelClick(){
		// Checks the GlobelData table, not PlayerPrefs. Green has ten entries, so after green10
		// the lookup of "green11" returns 0 and the end-of-color branch runs.
		int nextLevelGrade = GlobelData.instance.GetDataByLevelName(MainMng.Instance.levelColorNow+((int.Parse(MainMng.Instance.levelNumbNow))+1).ToString());
		if(nextLevelGrade == 0){
			print ("没有下一关了....");
			MyCameraFad.Instance.MyCameraChange();
			yield return new WaitForSeconds(0.8f);
			Running.Instance.ResetAll();
			// For the last level of a color, it returns to the level view instead of loading a
			// level.
			levelObj.SetActive(true);
			runningObj.SetActive(false);

			// Green through pink pass 1 to 4 to MoveModuleInView. Red scrolls nothing.
			switch(MainMng.Instance.levelColorNow){
			case "green":
				print ("green");
				ScrollCrl.Instance.MoveModuleInView(1);
				break;
			case "orange":
				print ("yellow");
				ScrollCrl.Instance.MoveModuleInView(2);
				break;
			case "blue":
				print ("blue");
				ScrollCrl.Instance.MoveModuleInView(3);
				break;
			case "pink":
				print ("pink");
				ScrollCrl.Instance.MoveModuleInView(4);
				break;
			case "red":
				print ("redEnd");
				break;
			}
		}else{
			print ("nextLevel");
			// Otherwise it loads the next number of the same color and covers ChoseLevel's 1 s
			// delay before hiding.
			ChoseNextLevelBasedOnNow(MainMng.Instance.levelColorNow,MainMng.Instance.levelNumbNow);
			yield return new WaitForSeconds(1);
		}
		// Both branches end by hiding the screen, which runs the OnDisable reset.
		endObj.SetActive(false);
	}
	//点击下一关按钮
	private void ChoseNextLevelBasedOnNow(string nowColor,string nowNum){
		// int.Parse throws if the current number string is not an integer.
		MainMng.Instance.ChoseLevel (nowColor, (int.Parse (nowNum) + 1).ToString());
	}
	//过关
	IEnumerator AnimateEndView_success(){
		passedObj.SetActive (true);
		iTween.MyFadeTo (passedObj, 1, 1.5f);
		//动画时间
		yield return new WaitForSeconds(1.5f);

		// Only a score above the stored record rewrites the record, the grade and the next level's
		// unlock.
		int scoreTemp = Running.Instance.ScoreInGame;//temp socre
		int recordTemp = PlayerPrefs.GetInt ("record"+levelName);
		if (scoreTemp > recordTemp) {
			PlayerPrefs.SetInt ("record"+levelName, scoreTemp);
			recordTemp = scoreTemp;
			print("newrecord");
			// The stored grade is stars plus one: 4, 3 or 2. With thresholds of 60 and 50, a score
			// of 55 stores 3. A score below 1 leaves the grade unchanged.
			if(scoreTemp >= gradeThreeStar){
				PlayerPrefs.SetInt ("grade"+levelName, 4);
			}else if(scoreTemp >= gradeTwoStar){
				PlayerPrefs.SetInt ("grade"+levelName, 3);
			}else if(scoreTemp >= gradeOneStar){
				PlayerPrefs.SetInt ("grade"+levelName, 2);
			}
			if(PlayerPrefs.GetInt("grade"+tempNextLevelName) == 0){
				PlayerPrefs.SetInt("grade"+tempNextLevelName,1);
			}
		}
		// The stars shown use this run's score, not the record, so a weaker replay shows fewer
		// gold stars than were saved.
		if (scoreTemp >= gradeOneStar) {
			stars[0].SetSprite("star_gold");
			SoundMng.Instance.Play(SoundMng.soundName.money);
		}
		yield return new WaitForSeconds (0.5f);
		if (scoreTemp >= gradeTwoStar) {
			stars[1].SetSprite("star_gold");
			SoundMng.Instance.Play(SoundMng.soundName.money);
		}
		yield return new WaitForSeconds (0.5f);
		if (scoreTemp >= gradeThreeStar) {
			stars[2].SetSprite("star_gold");
			SoundMng.Instance.Play(SoundMng.soundName.levelWin);
			perfectObj.SetActive(true);
			SoundMng.Instance.Play(SoundMng.soundName.money);
		} else {
			passTip.SetActive(true);
			// Shows the points still missing for three stars, e.g. 60 - 55 = 5.
			needScoreTM.text = (gradeThreeStar - scoreTemp).ToString();
		}
		yield return new WaitForSeconds (0.5f);
		// The record text already holds this run's score when the record was just beaten.
		scoreGet.text = scoreTemp.ToString();
		scoreRecord.text = recordTemp.ToString();

		StartCoroutine("LaterWhite");
	}
	//未过关
	IEnumerator AnimateEndView_failed(){
		failedObj.SetActive (true);
		iTween.MyFadeTo (failedObj, 1, 1.5f);
		yield return new WaitForSeconds(1.5f);

		StartCoroutine("LaterWhite");
	}
	//显示全白 然后 移动
	IEnumerator LaterWhite(){
		// isPassed, set in OnEnable, picks which button set appears.
		if (isPassed) {
			this.Btn_Passed.SetActive (true);
		} else {
			this.Btn_Failed.SetActive(true);
		}
		yield return null;
		// Clicks come back one frame after the buttons are shown.
		CanClickMng.Instance.Enable_Click ();
		whiteObj_child_Move.SetActive (true);
		// MoveFrom places the panel at local (12, -2.08, 0) and moves it back to its set position
		// over 1 s.
		iTween.MoveFrom(whiteObj_child_Move,iTween.Hash("time",1f,"position",new Vector3(12.0f,-2.081575f,0),"islocal",true));
	}
}
