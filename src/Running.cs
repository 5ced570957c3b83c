using UnityEngine;
using System.Collections;
using System.Collections.Generic;


#if UNITY_EDITOR
using UnityEditor;
#endif

public class Running : MonoBehaviour
{
	//Running-----------------------------------------------------------------
	public tk2dUIItem btn_Pause;
	public GameObject pauseObj;
	public GameObject endObj;
	//记录手指按下的位置
	private Vector3 itemPositionMouse;
	//--------------------------------------------------------------------------

	public GameObject handCircle;
	public GameObject handCircle2;

	//管理腰带栓被点击
	public List<GameObject> fastenerList;
	//文本杯子列表
	private List<tk2dTextMesh> circleList;
	//腰带栓分数
	public tk2dTextMesh scoreTextMesh;
	//分数
	private int scoreInGame;
	//钥匙数
	public tk2dTextMesh keyNumber;
	public int ScoreInGame{
		get{ return scoreInGame;}
		set{ scoreInGame = value; 
			scoreTextMesh.text = scoreInGame.ToString ();
			scoreTextMesh.Commit ();
		}
	}


	//是否可以拖动
	private bool canDrag;


	private static Running instance;
	public static Running Instance {
		get{ return instance; }
	}

	void Awake ()
	{
		instance = this;
		fastenerList = new List<GameObject> ();
		circleList = new List<tk2dTextMesh> ();
	}

	void OnEnable ()
	{
	
		SoundMng.Instance.Play (SoundMng.soundName.bg_main);
		SoundMng.Instance.Stop (SoundMng.soundName.bg_enter);
		CanClickMng.Instance.Enable_Click ();
		btn_Pause.OnClick += Btn_Pause_Click;
		RefreshTm ();
	}

	void OnDisable ()
	{

		btn_Pause.OnClick -= Btn_Pause_Click;
	}
 

	void Update ()
	{
		if (!GlobelData.isComputer) {
			if (Input.touchCount > 0 && (Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position).x >= -3.5f || Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position).y <= 2f)) {
				if (Input.GetTouch (0).phase == TouchPhase.Began) {
					handCircle.SetActive (true);
				}
				itemPositionMouse = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
				itemPositionMouse.z = 0;
				if (handCircle.activeSelf) {
					handCircle.transform.position = itemPositionMouse;
				} else if (handCircle2.activeSelf) {
					handCircle2.transform.position = itemPositionMouse;
				}
				if (Input.GetTouch (0).phase == TouchPhase.Ended) {
					if (handCircle.activeSelf) {
						handCircle.SetActive (false);
					} else if (handCircle2.activeSelf) {
						handCircle2.SetActive (false);
					}
				}
			}

			if (Input.touchCount > 1 && (Camera.main.ScreenToWorldPoint (Input.GetTouch (1).position).x >= -3.5f || Camera.main.ScreenToWorldPoint (Input.GetTouch (1).position).y <= 2f)) {
				if (Input.GetTouch (1).phase == TouchPhase.Began) {
					if (handCircle.activeSelf) {
						handCircle2.SetActive (true);
					} else if (handCircle2.activeSelf) {
						handCircle.SetActive (true);
					}
				}
				itemPositionMouse = Camera.main.ScreenToWorldPoint (Input.GetTouch (1).position);
				itemPositionMouse.z = 0;
				handCircle2.transform.position = itemPositionMouse;
				if (Input.GetTouch (1).phase == TouchPhase.Ended) {
					handCircle2.SetActive (false);
				}
			}
		}else{
			Vector3 tempMousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			if(tempMousePos.x >= -3.5f || tempMousePos.y <= 2f){
				if (Input.GetMouseButtonDown (0)) {
					handCircle.SetActive (true);
					canDrag = true;
				}
				if (canDrag) {
					itemPositionMouse = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					itemPositionMouse.z = 0;
					handCircle.transform.position = itemPositionMouse;
				}
				if (Input.GetMouseButtonUp (0)) {
					handCircle.SetActive (false);
					canDrag = false;
				}
			}
		}
	}

	//Call By ItemCircle-----------------------------------------

	public void RegisterCircle (tk2dTextMesh itemCircleTM)
	{
		circleList.Add (itemCircleTM);
	}

	//--------------------------------------------------------------------

	//Call By Fastener----------------------------------------------
	public void RegisterFastener (GameObject fastenerItem)
	{
		fastenerList.Add (fastenerItem);
	}

	public void RemoveChild (GameObject fastenerItem)
	{

		fastenerList.Remove (fastenerItem);
		JudgeGameOver ();
	}

	//--------------------------------------------------------------------

	public void JudgeGameOver ()
	{
		if (fastenerList.Count > 0) {
			foreach (GameObject i in fastenerList) {
				if (i.layer == 8) {
					return;
				}
			}	
		}
		if (enabled && gameObject.activeSelf)
			StartCoroutine ("_GameOver");


	}

	IEnumerator _GameOver ()
	{
		print ("end");
		CanClickMng.Instance.Disable_Click ();
		yield return new WaitForSeconds (1.5f);
		endObj.SetActive (true);
	}

	private void Btn_Pause_Click ()
	{
		Time.timeScale = 0;
		pauseObj.SetActive (true);
	}

	public bool JudgeLevelPass ()
	{
		string s = string.Empty;
		foreach (tk2dTextMesh i in circleList) {
			s += i.text;
		}
		if (s == string.Empty) {
			return true;
		}
		return false;
	}

	public void ResetAll ()
	{
		print ("resetDate");
		scoreInGame = 0;
		scoreTextMesh.text = scoreInGame.ToString ();
		circleList.Clear ();
		fastenerList.Clear ();
		MainMng.Instance.DestroyLevel ();
	}

	public void RefreshTm ()
	{
		keyNumber.text = GlobelData.KeyNumber.ToString ();
	}
}
