using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the four level choosers. The first show places xLine x yLine level buttons under this
/// object, row by row from startPosition with level 1 top left; every show gives them their number,
/// stars and lock from the saved grades, then starts the pack's drop-in (laterStart).
/// </summary>
public class ChoseBase : MonoBehaviour
{
	public GameObject levelButtonPrefab;
	protected Vector2 startPosition;
	protected float lineDistanceX=1.45f;
	protected float lineDistanceY;
	protected int xLine=5;
	protected int yLine;
	protected string colorBg;
	protected GameObject[] buttons;

	void OnEnable(){
		if(buttons==null){
			buttons=new GameObject[xLine*yLine];
			for(int i=0;i<buttons.Length;i++){
				buttons[i]=Instantiate(levelButtonPrefab) as GameObject;
				buttons[i].transform.parent=transform;
			}
		}
		for(int i=0;i<buttons.Length;i++){
			buttons[i].transform.localPosition=new Vector3(startPosition.x+i%xLine*lineDistanceX,startPosition.y-i/xLine*lineDistanceY,0);
			// The background sprite names the pack, which MainMng turns into the level path.
			tk2dSprite[] sprites=buttons[i].GetComponentsInChildren<tk2dSprite>();
			sprites[0].SetSprite(colorBg);
			// Grade 0 is locked, 1 open, and 2 to 4 one to three stars; level 1 is always open.
			int grade=PlayerPrefs.GetInt("grade"+colorBg+(i+1));
			for(int star=1;star<4;star++){
				sprites[star].SetSprite(grade>star?"star_gold":"star_grey");
			}
			sprites[4].renderer.enabled=(grade==0 && i>0);
			buttons[i].GetComponentInChildren<tk2dTextMesh>().text=(i+1).ToString();
		}
		StartCoroutine(laterStart());
	}

	public virtual IEnumerator laterStart(){
		yield break;
	}

	protected void SetAllButtonInactive(){
		for(int i=0;i<buttons.Length;i++){
			buttons[i].SetActive(false);
		}
	}
}
