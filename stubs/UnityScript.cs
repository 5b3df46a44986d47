// Stand-in for UnityScript.Lang (Unity's JavaScript runtime library): the untyped growing Array.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();
		public void Add(object value) => items.Add(value);
		public int Count => items.Count;
		public object this[int index] { get => items[index]; set => items[index] = value; }
	}
}
