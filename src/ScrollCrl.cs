/*
 * Drives the screen of level groups, whose five modules slide sideways by touch swipe. Each group
 * button either opens its level chooser or, while locked, leads to a key or invite-code unlock.
 * OnEnable rebuilds the lock state from PlayerPrefs and the star totals in Statistics, then
 * subscribes the click handlers that OnDisable removes. The module index lives in
 * GlobelData.levelChose_IdModuleInView. Unlocks are saved as IsLocked_ flags set to 1, reached by
 * star thresholds, by spending five keys or by a matching invite code.
 */
using UnityEngine;
using System.Collections;

public class ScrollCrl : MonoBehaviour {
	//public 
	public GameObject scrollGameObj;
	public GameObject[] Btns;
	public GameObject[] choseLevels;
	public GameObject levelChose;
	public tk2dUIItem btn_Back;
	public tk2dTextMesh[] starGetTextMeshs;
	public tk2dTextMesh[] starTotalTextMeshs;
	public tk2dSprite[] showBtns;

	public GameObject[] lockedObjs;
	
	//private
	tk2dUIItem[] btnsUiitem;
	
	/// <summary>
	/// Local x targets for scrollGameObj, one per module and 6.24 units apart; the module index
	/// picks the entry.
	/// </summary>
	UnityEngine.Vector3[] positionModule;

	private static ScrollCrl instance;

	//secret component
	public GameObject secretObj;
	bool isLocked_Funny=true;
	bool isLocked_Magic=true;
	bool isLocked_Secret=true;
	bool isInviteInput;
	public GameObject inviteCodeInputObj;
	public GameObject tipReinput;
	public tk2dTextMesh inviteCodeTM;
	public tk2dSprite bgInviteSprite;
	public GUISkin sKinn;
	Rect  screenRect;

	
	//key unlock level
	public GameObject UnlockLevelByKeyOBj;
	public GameObject ByKeyObj;
	public tk2dTextMesh yourKeyTM;
	/// <summary>
	/// Group picked for a key unlock (1 funny, 2 magic, 3 secret). It is set before the key panel
	/// opens and is read by BtnQuickUnlockedLevel.
	/// </summary>
	int idLevel;

	public static ScrollCrl Instance{
		get{
			return instance;
		}
	}
	void Awake(){
		instance=this;
		// btnsUiitem is sized from Btns, so Btns needs at least five entries for the handler
		// indices 0 to 4 used in OnEnable.
		btnsUiitem=new tk2dUIItem[Btns.Length];
		iTween.Init(scrollGameObj);
		for(int i=0;i<Btns.Length;i++){
			iTween.Init(Btns[i]);
			btnsUiitem[i]=Btns[i].GetComponentInChildren<tk2dUIItem>();
		}

		positionModule=new UnityEngine.Vector3[]{
			new UnityEngine.Vector3(0,0,0),
			new UnityEngine.Vector3(-6.24f,0,0),
			new UnityEngine.Vector3(-12.48f,0,0),
			new UnityEngine.Vector3(-18.72f,0,0),
			new UnityEngine.Vector3(-24.96f,0,0)};
		starTotalTextMeshs[4].text=GlobelData.shareCode;
	}

	/// <summary>
	/// Cleared when a swipe moves a module and set again when the touch ends, so one touch moves at
	/// most one module.
	/// </summary>
	bool canDrag=true;
	void OnEnable () {
		RefreshTM ();
		UnlockLevelByKeyOBj.SetActive(false);
		int allstar=Statistics.Instance.CountTotalStar();
		//funny
		if(PlayerPrefs.GetInt("IsLocked_Funny")==0){
			if(allstar>=20){
				PlayerPrefs.SetInt("IsLocked_Funny",1);
				isLocked_Funny=false;
				//level
				starGetTextMeshs[1].text="0";
				starTotalTextMeshs[1].text="45";
				//button bg
				lockedObjs[1].SetActive(false);
				showBtns[1].SetSprite("funnyBtn2");
			}else{
				isLocked_Funny=true;
				starGetTextMeshs[1].text=allstar.ToString();
				starTotalTextMeshs[1].text="20";
			}
		}else if(PlayerPrefs.GetInt("IsLocked_Funny")==1){
			isLocked_Funny=false;
			starGetTextMeshs[1].text=Statistics.Instance.GetNumStarByColor("orange",15)+"";
			starTotalTextMeshs[1].text="45";
			//button bg
			lockedObjs[1].SetActive(false);
			showBtns[1].SetSprite("funnyBtn2");
		}

		//magic
		if(PlayerPrefs.GetInt("IsLocked_Magic")==0){
			if(allstar>=75){
				PlayerPrefs.SetInt("IsLocked_Magic",1);
				isLocked_Magic=false;
				//level
				starGetTextMeshs[2].text="0";
				starTotalTextMeshs[2].text="45";
				//button bg
				lockedObjs[2].SetActive(false);
				showBtns[2].SetSprite("magicBtn2");
			}else{
				isLocked_Magic=true;
				starGetTextMeshs[2].text=allstar.ToString();
				starTotalTextMeshs[2].text="75";
			}
		}else if(PlayerPrefs.GetInt("IsLocked_Magic")==1){
			isLocked_Magic=false;
			starGetTextMeshs[2].text=Statistics.Instance.GetNumStarByColor("blue",15)+"";
			starTotalTextMeshs[2].text="45";
			//button bg
			lockedObjs[2].SetActive(false);
			showBtns[2].SetSprite("magicBtn2");
		}
		
		// No star threshold is checked for the secret group here; while its flag is 0, its object
		// stays hidden.
		if(PlayerPrefs.GetInt("IsLocked_Secret")==0){
			isLocked_Secret=true;
			secretObj.SetActive(false);
		}else if(PlayerPrefs.GetInt("IsLocked_Secret")==1){
			// Once unlocked, the key button is hidden, its parent is moved to the local origin,
			// and pink stars are shown over 24.
			btn_KeyPassSecret.SetActive(false);
			btn_KeyPassSecret.transform.parent.localPosition=new Vector3(0,0,0);
			isLocked_Secret=false;
			lockedObjs[3].SetActive(false);
			starGetTextMeshs[3].text=Statistics.Instance.GetNumStarByColor("pink",15)+"";
			starTotalTextMeshs[3].text="24";
			//button bg
			showBtns[3].SetSprite("secretBtn2");
			secretObj.SetActive(true);
		}
		
		starGetTextMeshs[0].text=Statistics.Instance.GetNumStarByColor("green",10).ToString();
		
		CanClickMng.Instance.Enable_Click();
		
		ResetButtons();
		// Handlers are added here and removed in OnDisable, so each enable keeps a single
		// subscription per button.
		btn_Back.OnClick+=Btn_Back_Click;
		btnsUiitem[0].OnClick+=BtnStart_Click;
		btnsUiitem[1].OnClick+=BtnFunny_Click;
		btnsUiitem[2].OnClick+=BtnMagic_Click;
		btnsUiitem[3].OnClick+=BtnSecret_Click;
		btnsUiitem[4].OnClick+=BtnPerfect_Click;
		
		// Each enable starts at module 0 with the strip placed at x 3.5, so the tween slides it in
		// to x 0.
		GlobelData.levelChose_IdModuleInView=0;
		scrollGameObj.transform.localPosition=new Vector3(3.5f,0,0);
		MoveModuleInView(GlobelData.levelChose_IdModuleInView);
	}
	
	void OnDisable(){
		btn_Back.OnClick-=Btn_Back_Click;
		btnsUiitem[0].OnClick-=BtnStart_Click;
		btnsUiitem[1].OnClick-=BtnFunny_Click;
		btnsUiitem[2].OnClick-=BtnMagic_Click;
		btnsUiitem[3].OnClick-=BtnSecret_Click;
		btnsUiitem[4].OnClick-=BtnPerfect_Click;
	}
		
	void Update() {
		if(!GlobelData.isComputer && Input.touchCount>0){
				if(canDrag){
					if(!isInviteInput){
					//is left
					if(Input.GetTouch(0).deltaPosition.x<-3){
						if(GlobelData.levelChose_IdModuleInView>=0 && GlobelData.levelChose_IdModuleInView<4){
							GlobelData.levelChose_IdModuleInView++;
							canDrag=false;
							MoveModuleInView(GlobelData.levelChose_IdModuleInView);
							
						}
					}
					//is right
					if(Input.GetTouch(0).deltaPosition.x>3){
						if(GlobelData.levelChose_IdModuleInView>0 && GlobelData.levelChose_IdModuleInView<=4){
							GlobelData.levelChose_IdModuleInView--;
							canDrag=false;
							MoveModuleInView(GlobelData.levelChose_IdModuleInView);
						}
					}
				}
			}
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				canDrag=true;
			}
		}
	}
	
	public void MoveModuleInView(int id){
		iTween.MoveTo(scrollGameObj,iTween.Hash( 
												"position",positionModule[id],
												"time",0.5f,
												"easetype",iTween.EaseType.easeOutBack));
		StartCoroutine(MoveBtnUpAndDown( id)); 
	}
	/// <summary>
	/// All buttons return to local y -1.3 in 0.3 s. After 0.5 s, only the button of the module in
	/// view drops to -3.4 with a bounce, so id must also index Btns.
	/// </summary>
	IEnumerator MoveBtnUpAndDown(int id){
		for(int i=0;i<Btns.Length;i++){
			iTween.MoveTo(Btns[i],iTween.Hash(
				"position",new UnityEngine.Vector3(0,-1.3f,0),
				"time",0.3f,"easetype",iTween.EaseType.linear,"islocal",true
				));
		}
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(Btns[id],iTween.Hash(
				"position",new UnityEngine.Vector3(0,-3.4f,0),
				"time",1f,"easetype",iTween.EaseType.easeOutBounce,"islocal",true
		));
	}
	void BtnStart_Click(){
		ViewToChoseLevelById(0);
		
	}
	void BtnFunny_Click(){
		if(isLocked_Funny){
			idLevel=1;
			// While locked, the handler records the group and shakes its lock icon for 0.8 s. When
			// the shake ends, iTween calls SetKeyPassObjActive by name on this object, which opens
			// the key panel.
			iTween.ShakeScale(lockedObjs[1],iTween.Hash("amount",new Vector3(0.2f,0.2f,1),"time",0.8f,"oncomplete","SetKeyPassObjActive","oncompletetarget",gameObject));
			
		}else{
			ViewToChoseLevelById(1);
		}

	}
	void BtnMagic_Click(){
		if(isLocked_Magic){
			idLevel=2;
			iTween.ShakeScale(lockedObjs[2],iTween.Hash("amount",new Vector3(0.2f,0.2f,1),"time",0.8f,"oncomplete","SetKeyPassObjActive","oncompletetarget",gameObject));
		}else{
			ViewToChoseLevelById(2);
		}
	}
	
	//key unlock magic level ,funny level or secret level
	void Btn_KeyUnlockeSecret(){
		idLevel=3;
		SetKeyPassObjActive();
	}
	public GameObject btn_KeyPassSecret;
	void BtnSecret_Click(){
		print("Pink");
		// While locked, the handler opens the invite panel, blocks swipes, and places the text
		// field over bgInviteSprite before OnGUI draws it.
		if(isLocked_Secret){	
			inviteCodeInputObj.SetActive(true); 
			isInviteInput=true;
			SetScreenRect();
		}else{
			ViewToChoseLevelById(3);
		}
	}
	void BtnPerfect_Click(){
		ViewMng.Share();
	}
	void ViewToChoseLevelById(int id){
		levelChose.SetActive(true);
		choseLevels[id].SetActive(true);
		this.gameObject.SetActive(false);
	}
	void Btn_Back_Click(){
		// Closes the topmost overlay first, the invite panel before the key panel, and only
		// returns to the main view when neither is open.
		if(inviteCodeInputObj.activeSelf){
			inviteCodeInputObj.SetActive(false);
			isInviteInput=false;
		}else if(UnlockLevelByKeyOBj.activeSelf){
			UnlockLevelByKeyOBj.SetActive(false);
		}else{
			ViewMng.Instance.MainToEnter();
		}
	}
	
	
	void ResetButtons(){
		for(int i=0;i<Btns.Length;i++){
			Btns[i].transform.localPosition=new UnityEngine.Vector3(0,-1.3f,0);
		}
	}
	void Btn_InviteSubmit(){
		// On a match, the secret chooser opens, the input closes and the unlock is saved;
		// otherwise the retry tip appears and shakes for 0.2 s.
		if(GlobelData.instance.isContained(inviteCode,GlobelData.shareCode)){
			ViewToChoseLevelById(3);
			inviteCodeInputObj.SetActive(false);
			isInviteInput=false;
			PlayerPrefs.SetInt("IsLocked_Secret",1);
		}else{
			tipReinput.SetActive(true);
			iTween.ShakeScale(tipReinput,new UnityEngine.Vector3(0.1f,0.1f,1),0.2f);
		}
	} 
	string inviteCode=string.Empty;
	void OnGUI(){
		// The text field exists only while the invite panel is active; its text is uppercased
		// every frame and copied to inviteCodeTM.
		if(inviteCodeInputObj.activeSelf){
			GUI.skin=sKinn;
			inviteCode=GUI.TextField(screenRect,ToUpperCase( inviteCode));
			inviteCodeTM.text=inviteCode;
		}
	}
	
	void SetScreenRect(){
		// proportion is pixels per world unit of half the screen width, assuming the camera is
		// centred on world x 0. Multiplying the sprite's half-size extents by it gives the full
		// size in pixels. For example, 960 px with the right edge at x 4.8 gives 200, and extents
		// of 1.5 give a field 300 px wide.
		float screenWidthPixels= Screen.width;
		float screenWidthWorld=Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3( Screen.width,0,0)).x;
		float proportion =screenWidthPixels / screenWidthWorld;
		
		print("proportion       "+proportion);
		
		float width=bgInviteSprite.renderer.bounds.extents.x*proportion;
		float height=bgInviteSprite.renderer.bounds.extents.y*proportion;
		print(bgInviteSprite.renderer.bounds);
		UnityEngine.Vector3 tempCenter=bgInviteSprite.renderer.bounds.center;
		UnityEngine.Vector3 xyPositionInWorld=
			new UnityEngine.Vector3(
					tempCenter.x-bgInviteSprite.renderer.bounds.extents.x,
					tempCenter.y+bgInviteSprite.renderer.bounds.extents.y,
					0);
		UnityEngine.Vector3 xyPositionInScreen=Camera.main.WorldToScreenPoint(xyPositionInWorld);
		// Screen y grows upward from the bottom while GUI y grows downward from the top, so the
		// value is flipped.
		xyPositionInScreen.y=Screen.height-xyPositionInScreen.y;

		screenRect=new Rect(
			xyPositionInScreen.x,
			xyPositionInScreen.y,
			width,
			height);
		print("screenRect   "+screenRect);
	}
	/// <summary>
	/// Only ASCII a to z are shifted by 32 to uppercase; other characters pass through unchanged,
	/// so "ab1" becomes "AB1".
	/// </summary>
	string ToUpperCase(string originalString){
		string resultString=string.Empty;
		char  tempChar='a';
		for(int i=0;i<originalString.Length;i++){
			tempChar=originalString[i];
			if(tempChar>='a' && tempChar<='z'){
				tempChar=(char)(tempChar-32);
			}
			resultString+=tempChar;
		}
		return resultString;
	}

	 
	/// <summary>
	/// Five keys unlock the group held in idLevel. For example, 7 keys and idLevel 2 leave 2 keys,
	/// save IsLocked_Magic as 1 and open the magic chooser. With fewer than 5 keys, the buy panel
	/// opens instead.
	/// </summary>
	void BtnQuickUnlockedLevel(){
		if(GlobelData.KeyNumber>=5){
			GlobelData.KeyNumber-=5;
			RefreshTM();
			string id;
			switch(idLevel){
			case 1:
				id="Funny";
				break;
			case 2:
				id="Magic";
				break;
			case 3:
				id="Secret";
				break;
			default:
				id=string.Empty;
				break;
			}
			PlayerPrefs.SetInt("IsLocked_"+id,1);
			ViewToChoseLevelById(idLevel);
		}else{
			ByKeyObj.SetActive(true);
		}
		
	}
	void SetKeyPassObjActive(){
		print("KeyPassObjActive");
		UnlockLevelByKeyOBj.SetActive(true);
	}
	public void RefreshTM(){
		
		yourKeyTM.text=GlobelData.KeyNumber.ToString();
	}
}
