/*
 * Holds game-wide data. A single instance, built the first time the class is used, maps level
 * names such as "green3" to packed grade values and index numbers to share codes. Static members
 * hold the music and platform flags, the key count kept in PlayerPrefs and the current share code.
 * A level name that is not in the table yields 0, which EndMng treats as no such level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GlobelData {
	//music controlling:
	public static bool canPlayMusic = true;
	/// <summary>
	/// Each value packs two thresholds that EndMng reads as value/100 for three stars and value%100
	/// for two, e.g. 5540 gives 55 and 40.
	/// </summary>
	int[] greenData = new int[]{3020,3020,6050,6050,5850,5850,5845,4835,6855,5845};
	int[] orangeData = new int[]{5850,5540,5540,5540,4535,5540,5540,5540,5540,5540,5540,5850,4535,5540,5540};
	int[] pinkData = new int[]{8570,5540,8070,6550,5240,4530,4530,5540};
	int[] blueData = new int[]{5540,7060,7060,5540,5540,8065,6045,5540,5540,5540,5540,8065,4035,5540,4040};

	private Hashtable gradeAssessData;

 	/// <summary>
 	/// The constructor is private, so static instance is the only object. Both collections must
 	/// exist before SetData fills them.
 	/// </summary>
 	private GlobelData ()
	{ 
		gradeAssessData = new Hashtable();
		shareID = new Dictionary<int, string>();

		SetData();
	}

	public static readonly GlobelData instance = new GlobelData();
	public static int levelChose_IdModuleInView = 0;//chose level ids
	/// <summary>
	/// KeyNumber has no field behind it. Every read and write goes to the "keyNumber" PlayerPrefs
	/// entry, and a read gives 0 if the entry was never set.
	/// </summary>
	public static int KeyNumber {//buy key
		get{
			return PlayerPrefs.GetInt("keyNumber");
		}
		set{
			PlayerPrefs.SetInt("keyNumber",value);
		}
	}

	private void SetData(){
		// Hashtable.Add throws on a duplicate level name.
		for( int i = 1;i<greenData.Length+1;i++){
			// Names count from 1, so index 0 becomes "green1".
			string name = "green"+i.ToString();
			this.gradeAssessData.Add(name,greenData[i-1]);
		}
		for(int i = 1;i<orangeData.Length+1;i++){
			string name = "orange"+i.ToString();
			this.gradeAssessData.Add(name,orangeData[i-1]);
		}
		for(int i = 1;i<pinkData.Length+1;i++){
			string name = "pink"+i.ToString();
			this.gradeAssessData.Add(name,pinkData[i-1]);
		}
		for(int i = 1;i<blueData.Length+1;i++){
			string name = "blue"+i.ToString();
			this.gradeAssessData.Add(name,blueData[i-1]);
		}

		string[] idStr = {"AH99H","B2TSB","CDXD6","DLJQO","EQAKS","F0QEE","G6FP1","HCGW1","IPQ9T","J52QB","KG64U","LK5MK","MBAQ9","N95GS","OSJ0A","P49X7","QI9BA","RK324","SMXJF","THG5B","UF0LT","VXH9M","WBKFH","X17PK","YCQ22","ZPP3N","0CSLB","1FWC7","272GE","3OFLC","42V4W","5WCGM","60QJD","7LLIS","8PC5N","9MLUQ"};
		// Codes are keyed by their position, starting at 0.
		for(int i= 0;i<idStr.Length;i++){
			shareID.Add(i,idStr[i]);
		}
	}

	//get grade is exact num
	public int GetDataByLevelName(string tempName){
		// An unknown name returns 0 instead of throwing.
		if(gradeAssessData.ContainsKey(tempName)){
			return (int)gradeAssessData[tempName];
		}else{
			return 0;
		}
	}

	public static string shareCode;
	private Dictionary<int, string> shareID;

	public bool isContained(string targetid,string myID){
		// The player's own code never counts as a match. Any other code in the list returns true.
		if (targetid == myID)
			return false;
		else if (shareID.ContainsValue (targetid)) {
			return true;
		}
		return false;
	}

	public string GetIDBynum(int id){
		// The Dictionary indexer throws KeyNotFoundException for an id with no entry.
		return shareID[id];
	}
	//是否是电脑
	public static bool isComputer = false;
}
