using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Drawing on the screen: while active, a drag with the marker outside the off-limit zones leaves
/// a stroke, and the eraser removes the strokes it passes over. Strokes are in GUI coordinates.
/// </summary>
[System.Serializable]
public class TelestraterManager : MonoBehaviour {
	public bool showCustomCursor = true;
	public float eraserRadius = 10;
	public List<List<Vector2>> strokes = new List<List<Vector2>>();
	private Dictionary<string, Rect> offLimitZones = new Dictionary<string, Rect>();
	private bool isActive;
	private bool usingMarker = true;
	private List<Vector2> currentStroke;

	public virtual void setActive(bool active)
	{
		isActive = active;
		if (!active) eraseAll();
	}

	public virtual bool telestraterIsActive() { return isActive; }
	public virtual bool isUsingMarker() { return usingMarker; }
	public virtual bool isUsingEraser() { return !usingMarker; }
	public virtual void useMarker() { usingMarker = true; }
	public virtual void useEraser() { usingMarker = false; }

	public virtual void eraseAll()
	{
		strokes.Clear();
		currentStroke = null;
	}

	public virtual void addOffLimitZone(string zoneName, Rect zone) { offLimitZones[zoneName] = zone; }

	public virtual void updateOffLimitZone(string zoneName, Rect zone)
	{
		if (offLimitZones.ContainsKey(zoneName)) offLimitZones[zoneName] = zone;
	}

	public virtual bool inOffLimitZone(Vector2 point)
	{
		foreach (Rect zone in offLimitZones.Values)
		{
			if (zone.Contains(point)) return true;
		}
		return false;
	}

	public virtual void Update()
	{
		if (!isActive || !Input.GetMouseButton(0))
		{
			currentStroke = null;
			return;
		}
		Vector2 point = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		if (inOffLimitZone(point))
		{
			currentStroke = null;
			return;
		}
		if (usingMarker)
		{
			if (currentStroke == null)
			{
				currentStroke = new List<Vector2>();
				strokes.Add(currentStroke);
			}
			currentStroke.Add(point);
		}
		else
		{
			strokes.RemoveAll(stroke => stroke.Exists(p => Vector2.Distance(p, point) <= eraserRadius));
		}
	}

	/// <summary>
	/// Each stroke is drawn every frame along the pointer's path: one mark for each point, over the
	/// segment from the point before it.
	/// </summary>
	public virtual void OnGUI()
	{
		foreach (List<Vector2> stroke in strokes)
		{
			for (int i = 0; i < stroke.Count; i++)
			{
				Vector2 from = stroke[Mathf.Max(0, i - 1)], to = stroke[i];
				GUI.Box(new Rect(Mathf.Min(from.x, to.x), Mathf.Min(from.y, to.y), Mathf.Abs(to.x - from.x) + 1, Mathf.Abs(to.y - from.y) + 1), string.Empty, "MarkerStroke");
			}
		}
	}
}
