/*
 * Holds a single drawLabels switch as a field on Body.
 */
using UnityEngine;

[System.Serializable]
public class LabelFunctions : MonoBehaviour {
	public bool drawLabels;
}
