/*
 * Holds one quickview's timeline, short and full names, original size and duration, all set by the
 * constructor.
 */
using UnityEngine;

[System.Serializable]
public class quickviewsObject {
	public string timeline;
	public string shortName;
	public string fullName;
	public float originalSize;
	public int duration;
	
	public quickviewsObject(string t, string s, string l, float o, int d)
	{
		timeline = t;
		shortName = s;
		fullName = l;
		originalSize = o;
		duration = d;
	}
}
