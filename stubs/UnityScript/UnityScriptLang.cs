// Stand-in for UnityScript.Lang (Extensions, UnityBuiltins, UnityRuntimeServices of Unity's UnityScript runtime), the members the converted scripts call.
using System;
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(Array a)
		{
			return a.Length;
		}

		public static int get_length(string s)
		{
			return s.Length;
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value, CultureInfo.InvariantCulture);
		}
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null)
			{
				return Array.Empty<object>().GetEnumerator();
			}
			IList list = obj as IList;
			if (list != null && HasValueTypeElements(list))
			{
				return new ListUpdateableEnumerator(list);
			}
			IEnumerable enumerable = obj as IEnumerable;
			if (enumerable != null)
			{
				return enumerable.GetEnumerator();
			}
			IEnumerator enumerator = obj as IEnumerator;
			if (enumerator != null)
			{
				return enumerator;
			}
			throw new ArgumentException("Cannot iterate over value of type " + obj.GetType() + ".");
		}

		public static void Update(IEnumerator e, object newValue)
		{
			ListUpdateableEnumerator lue = e as ListUpdateableEnumerator;
			if (lue != null)
			{
				lue.Update(newValue);
			}
		}

		private static bool HasValueTypeElements(IList list)
		{
			Type t = list.GetType();
			if (t.IsArray)
			{
				return t.GetElementType().IsValueType;
			}
			return t.IsGenericType && t.GetGenericArguments().Length == 1 && t.GetGenericArguments()[0].IsValueType;
		}

		private class ListUpdateableEnumerator : IEnumerator
		{
			private readonly IList list;
			private int current = -1;

			public ListUpdateableEnumerator(IList list)
			{
				this.list = list;
			}

			public object Current
			{
				get { return list[current]; }
			}

			public bool MoveNext()
			{
				current++;
				return current < list.Count;
			}

			public void Reset()
			{
				current = -1;
			}

			public void Update(object newValue)
			{
				list[current] = newValue;
			}
		}
	}
}
