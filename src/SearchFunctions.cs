using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Searches the names of the loaded model. The terms are the objects xmlGen registered that have
/// an ID; a search runs over several frames and collects ResultObjects in alphabetical order.
/// </summary>
[System.Serializable]
public class SearchFunctions : MonoBehaviour {
	public int termsPerFrame = 4;
	private List<ResultObject> searchTerms = new List<ResultObject>();
	private UnityScript.Lang.Array latestResults = new UnityScript.Lang.Array();
	private bool searching;
	private XMLFunctions xmlFunctionsReference;
	private UtilityFunctions utilityFunctionsReference;

	public virtual void Awake()
	{
		xmlFunctionsReference = (XMLFunctions)GetComponent("XMLFunctions");
		utilityFunctionsReference = (UtilityFunctions)GetComponent("UtilityFunctions");
	}

	public virtual bool isSearching() { return searching; }

	public virtual UnityScript.Lang.Array getLatestResults() { return latestResults; }

	public virtual void resetSearchTerms() { searchTerms.Clear(); }

	public virtual void ClearArrays()
	{
		searchTerms.Clear();
		latestResults.Clear();
	}

	/// <summary>
	/// The shown name drops everything from "#" and turns square brackets into parentheses, as the
	/// breadcrumb does; the key is that name in lower case.
	/// </summary>
	public virtual void initialize()
	{
		searchTerms.Clear();
		foreach (DictionaryEntry entry in xmlFunctionsReference.gamObjHash)
		{
			GameObject obj = (GameObject)entry.Value;
			if (obj == null || utilityFunctionsReference.getID(obj) == string.Empty) continue;
			string shownName = displayName(obj);
			searchTerms.Add(new ResultObject(shownName.ToLower(), entry.Key, shownName, systemOf(obj)));
		}
		searchTerms.Sort((a, b) => String.Compare(a.origStr, b.origStr, StringComparison.OrdinalIgnoreCase));
	}

	public virtual string displayName(GameObject obj)
	{
		string shownName = obj.name;
		if (shownName.IndexOf("#") != -1) shownName = shownName.Substring(0, shownName.IndexOf("#"));
		return shownName.Replace("[", "(").Replace("]", ")");
	}

	/// <summary>
	/// The system is the first word of the top group's name, the group right under the loaded
	/// "component": "Circulatory" for "Circulatory (Cardiovascular) System#dummy~000001".
	/// </summary>
	public virtual string systemOf(GameObject obj)
	{
		Transform top = obj.transform;
		while (top.parent != null && top.parent.name != "component" && top.parent.name != "Anatomy") top = top.parent;
		return displayName(top.gameObject).Split(' ')[0];
	}

	public virtual void search(string text)
	{
		latestResults.Clear();
		searching = true;
		StartCoroutine(runSearch(text.Trim().ToLower()));
	}

	public virtual IEnumerator runSearch(string text)
	{
		for (int i = 0; i < searchTerms.Count; i++)
		{
			if (searchTerms[i].key.IndexOf(text) != -1) latestResults.Push(searchTerms[i]);
			if (i % termsPerFrame == termsPerFrame - 1) yield return null;
		}
		searching = false;
	}

	public virtual void returnAlphabeticalIndex()
	{
		latestResults.Clear();
		foreach (ResultObject term in searchTerms) latestResults.Push(term);
	}
}
