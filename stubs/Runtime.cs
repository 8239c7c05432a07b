// Stand-in for the Boo and UnityScript runtimes that the scripts turned from UnityScript call.
using System;
using System.Collections.Generic;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string a, string b)
		{
			return a + b;
		}

		public static string op_Addition(string a, int b)
		{
			return a + b;
		}

		public static string op_Addition(int a, string b)
		{
			return a + b;
		}

		public static object Coerce(object value, Type type)
		{
			return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
		}
	}
}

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
