/*
 * Sums earned stars from the "grade" PlayerPrefs entries. Grade 0 (locked) counts 0 and any other
 * grade counts one less, so 4 gives 3 stars and 1 (unlocked, no stars) gives 0. CountTotalStar
 * covers green 1–10, orange 1–15 and blue 1–10. GetNumStarByColor covers the given count for one
 * color.
 */
using UnityEngine;

public class Statistics {
	private Statistics(){}
	private static Statistics instance = new Statistics();
	public static Statistics Instance{get{return instance;}}
	public int CountTotalStar(){
		int StarNum = 0;
		AddTotal (ref StarNum, "green", 10);
		AddTotal (ref StarNum, "orange", 15);
		AddTotal (ref StarNum, "blue", 10);
		return StarNum;
	}
	private void AddTotal(ref int StarNum, string color, int levelCount){
		int data = 0;
		for(int i = 1;i<levelCount+1;i++){
			data =  PlayerPrefs.GetInt("grade"+color+i);
			// Adds to the caller's total through ref.
			StarNum+=((data == 0)?data:data-1);
		}
	}

	public int GetNumStarByColor(string color,int levelCount){
		int StarNum = 0;
		AddTotal (ref StarNum, color, levelCount);
		return StarNum;
	}
}
