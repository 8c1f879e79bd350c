using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Compares this build's version with the latest one, read from updateURL.
/// </summary>
[System.Serializable]
public class VersionChecker : MonoBehaviour {
	public int STATUS_UNCHECKED = 0;
	public int STATUS_CHECKING = 1;
	public int STATUS_CURRENT = 2;
	public int STATUS_OUTDATED = 3;
	public int STATUS_ERROR = 4;
	public int STATUS_INVALIDPLATFORM = 5;
	public string title = "3D Heart and Circulatory Premium 2";
	public string version = "2.0";
	// Where the latest version number is published, as a file:// or http:// address.
	public string updateURL = string.Empty;
	public int status;

	/// <summary>
	/// Only the desktop players can be updated, so other platforms get no check.
	/// </summary>
	public virtual void Awake()
	{
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
			status = STATUS_UNCHECKED;
		else
			status = STATUS_INVALIDPLATFORM;
	}

	public virtual IEnumerator check()
	{
		status = STATUS_CHECKING;
		WWW www = new WWW(updateURL);
		while (!www.isDone) yield return null;
		Version latest;
		if (www.error != null || !Version.TryParse(www.text.Trim(), out latest))
		{
			status = STATUS_ERROR;
			yield break;
		}
		status = latest > Version.Parse(version) ? STATUS_OUTDATED : STATUS_CURRENT;
	}
}
