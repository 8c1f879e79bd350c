/*
 * Holds one key, its converted value and the source string it came from.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TextDataUnit {
	public object val;
	public string key;
	public string origStr;
	public TextDataUnit(String newKey, object newVal, String newOrigStr){
		key = newKey;
		val = newVal;
		origStr = newOrigStr;
	}
}
