using System;

/// <summary>
/// A search result: the search's TextDataUnit plus the system it belongs to.
/// </summary>
[System.Serializable]
public class ResultObject : TextDataUnit {
	public string system;

	public ResultObject(String newKey, object newVal, String newOrigStr, String newSystem) : base(newKey, newVal, newOrigStr)
	{
		system = newSystem;
	}
}
