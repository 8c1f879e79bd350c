/*
 * Collects object names in order; addExceptionObject appends every name, duplicates included.
 */
using System.Collections.Generic;

[System.Serializable]
public class ExceptionList {
	public List<string> exceptionObjects = new List<string>();

	public virtual void addExceptionObject(string objName)
	{
		exceptionObjects.Add(objName);
	}
}
