/*
 * Static Fisher–Yates shuffles that reorder a sprite list, string list or string array in place
 * and return that same instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelpersPersonal : MonoBehaviour {

	public static HelpersPersonal Instance {
		get {
			if(instance == null) {
				instance = new HelpersPersonal();
			}
			return instance;
		}
	}
	static HelpersPersonal instance = null;

	public static List<Sprite> Shuffle(List<Sprite> list)
	{  
		// i counts down from Count, and each pass swaps slot i-1 with a random slot from 0 to i-1,
		// because the int Random.Range excludes its max. For 3 items, i=3 picks j in 0..2. An
		// empty list skips the loop.
		for (int i = list.Count; i > 0; i--){
			int j = Random.Range(0, i);
			Sprite tmp = list[i - 1];
			list[i - 1]= list[j];
			list[j] = tmp;
		}
		return list;
	}

	public static List<string> ShuffleString(List<string> list)
	{  
		for (int i = list.Count; i > 0; i--){
			int j = Random.Range(0, i);
			string tmp = list[i - 1];
			list[i - 1]= list[j];
			list[j] = tmp;
		}
		return list;
	}

	public static string[] ShuffleStringMas(string[] list)
	{  
		for (int i = list.Length; i > 0; i--){
			int j = Random.Range(0, i);
			string tmp = list[i - 1];
			list[i - 1]= list[j];
			list[j] = tmp;
		}
		return list;
	}
}
