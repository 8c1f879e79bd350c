/*
 * An empty component; BuildMain adds it to Body without setting anything.
 */
using UnityEngine;

[System.Serializable]
public class MovieImageAssetFunctions : MonoBehaviour {
}
