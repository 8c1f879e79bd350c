// Stand-in for the Unity engine: the UnityScript and Boo runtime helpers that converted scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	// A growable list: setting the item at index == length appends it.
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();
		public Array() { }
		public Array(params object[] values) { items.AddRange(values); }
		public static implicit operator Array(System.Array values) { var a = new Array(); foreach (object v in values) a.items.Add(v); return a; }
		public int length { get { return items.Count; } }
		public object this[int index]
		{
			get { return items[index]; }
			set { while (items.Count <= index) items.Add(null); items[index] = value; }
		}
		public void Push(object value) { items.Add(value); }
		public void Remove(object value) { items.Remove(value); }
		public void Clear() { items.Clear(); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public static class UnityBuiltins
	{
		// Text that is absent or not a number reads as 0.
		public static float parseFloat(string value) { return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0; }
		public static float parseFloat(float value) { return value; }
		public static float parseFloat(int value) { return value; }
		public static int parseInt(string value) { return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : (int)parseFloat(value); }
		public static int parseInt(float value) { return (int)value; }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object value) { return value is IEnumerable e ? e.GetEnumerator() : new object[0].GetEnumerator(); }
		public static void Update(IEnumerator enumerator, object value) { }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator(object a, object b)
		{
			if (a == null || b == null) return a == null && b == null;
			if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
				return Convert.ToDouble(a, CultureInfo.InvariantCulture) == Convert.ToDouble(b, CultureInfo.InvariantCulture);
			return a.Equals(b);
		}

		public static object Coerce(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (type == typeof(string)) return value.ToString();
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}
}
