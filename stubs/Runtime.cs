// Stand-in for the UnityScript runtime that the scripts turned from UnityScript call.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		List<object> items = new List<object>();

		public int length { get { return items.Count; } }

		public object this[int index]
		{
			get { return items[index]; }
		}

		public void push(object item)
		{
			items.Add(item);
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string text)
		{
			return int.Parse(text);
		}
	}
}
