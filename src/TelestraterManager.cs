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
	/// Each stroke is drawn every frame as a box over the points it covers.
	/// </summary>
	public virtual void OnGUI()
	{
		foreach (List<Vector2> stroke in strokes)
		{
			float xMin = stroke[0].x, yMin = stroke[0].y, xMax = xMin, yMax = yMin;
			foreach (Vector2 p in stroke)
			{
				xMin = Mathf.Min(xMin, p.x); yMin = Mathf.Min(yMin, p.y);
				xMax = Mathf.Max(xMax, p.x); yMax = Mathf.Max(yMax, p.y);
			}
			GUI.Box(new Rect(xMin, yMin, xMax - xMin + 1, yMax - yMin + 1), string.Empty, "MarkerStroke");
		}
	}
}
