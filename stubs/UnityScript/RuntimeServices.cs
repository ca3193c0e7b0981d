// Stand-in for Boo.Lang.Runtime.RuntimeServices (the Boo runtime that converted UnityScript calls): operators, equality and coercion.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + rhs;
		}

		public static bool op_Equality(Array lhs, Array rhs)
		{
			if (lhs == rhs)
			{
				return true;
			}
			if (lhs == null || rhs == null)
			{
				return false;
			}
			return ArrayEquals(lhs, rhs);
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs)
			{
				return true;
			}
			if (lhs == null)
			{
				return IsDeadUnityObject(rhs);
			}
			if (rhs == null)
			{
				return IsDeadUnityObject(lhs);
			}
			if (lhs is UnityEngine.Object && rhs is UnityEngine.Object)
			{
				return (UnityEngine.Object)lhs == (UnityEngine.Object)rhs;
			}
			if (IsNumeric(lhs) && IsNumeric(rhs))
			{
				if (IsFloating(lhs) || IsFloating(rhs))
				{
					return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
				}
				return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
			}
			if (lhs is Array && rhs is Array)
			{
				return ArrayEquals((Array)lhs, (Array)rhs);
			}
			return lhs.Equals(rhs) || rhs.Equals(lhs);
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
			{
				return value;
			}
			if (toType.IsEnum && IsNumeric(value))
			{
				return Enum.ToObject(toType, value);
			}
			if (IsNumeric(value) && Type.GetTypeCode(toType) >= TypeCode.Char && Type.GetTypeCode(toType) <= TypeCode.Decimal)
			{
				return Convert.ChangeType(value, toType);
			}
			MethodInfo op = FindConversion(toType, value.GetType(), toType) ?? FindConversion(value.GetType(), value.GetType(), toType);
			if (op != null)
			{
				return op.Invoke(null, new object[] { value });
			}
			return value;
		}

		private static MethodInfo FindConversion(Type owner, Type from, Type to)
		{
			foreach (MethodInfo m in owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
			{
				if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == to)
				{
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 1 && p[0].ParameterType.IsAssignableFrom(from))
					{
						return m;
					}
				}
			}
			return null;
		}

		private static bool IsDeadUnityObject(object o)
		{
			UnityEngine.Object u = o as UnityEngine.Object;
			return !ReferenceEquals(u, null) && u == null;
		}

		private static bool ArrayEquals(Array lhs, Array rhs)
		{
			if (lhs.Length != rhs.Length)
			{
				return false;
			}
			for (int i = 0; i < lhs.Length; i++)
			{
				if (!EqualityOperator(lhs.GetValue(i), rhs.GetValue(i)))
				{
					return false;
				}
			}
			return true;
		}

		private static bool IsNumeric(object o)
		{
			TypeCode c = Type.GetTypeCode(o.GetType());
			return c >= TypeCode.Char && c <= TypeCode.Decimal && !o.GetType().IsEnum;
		}

		private static bool IsFloating(object o)
		{
			return o is float || o is double;
		}
	}
}
