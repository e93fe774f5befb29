// Stand-in for the Boo runtime (Boo.Lang, Boo.Lang.Runtime) and the UnityScript runtime
// (UnityScript.Lang) that the compiled UnityScript calls: only the members the code calls.
using System;
using System.Collections;
using System.Reflection;

namespace Boo.Lang
{
	// Marks a member whose result the UnityScript compiler treats as late-bound.
	[AttributeUsage(AttributeTargets.All)]
	public class DuckTypedAttribute : Attribute { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) { return string.Concat(lhs, rhs); }
		public static string op_Addition(string lhs, object rhs) { return string.Concat(lhs, rhs); }
		public static string op_Addition(object lhs, string rhs) { return string.Concat(lhs, rhs); }

		// Equality of two late-bound values: numbers of mixed types compare by value, other
		// values by their own Equals (an engine object equals null once destroyed).
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs) return true;
			if (lhs == null) return rhs.Equals(null);
			if (rhs == null) return lhs.Equals(null);
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				if (lhs is float || lhs is double || rhs is float || rhs is double)
					return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
				return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
			}
			return lhs.Equals(rhs);
		}

		// Truth of a late-bound value: null, false, zero and "" are false; a value with an implicit
		// conversion to bool (an engine object) asks it.
		public static bool ToBool(object value)
		{
			if (value == null) return false;
			if (value is bool b) return b;
			if (value is string s) return s.Length != 0;
			if (IsNumber(value)) return Convert.ToDouble(value) != 0.0;
			MethodInfo conv = FindConversion(value.GetType(), value.GetType(), typeof(bool));
			return conv == null || (bool)conv.Invoke(null, new object[] { value });
		}

		// Converts a late-bound value to toType: as it is when it already fits, else by a numeric
		// conversion or the value's own implicit/explicit conversion operator.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (toType.IsEnum && IsNumber(value)) return Enum.ToObject(toType, value);
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType))
				return Convert.ChangeType(value, toType);
			MethodInfo conv = FindConversion(value.GetType(), value.GetType(), toType) ?? FindConversion(toType, value.GetType(), toType);
			if (conv == null) throw new InvalidCastException(value.GetType() + " to " + toType);
			return conv.Invoke(null, new object[] { value });
		}

		static bool IsNumber(object v)
		{
			switch (Type.GetTypeCode(v.GetType()))
			{
				case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
					return !v.GetType().IsEnum;
			}
			return false;
		}

		static MethodInfo FindConversion(Type owner, Type from, Type to)
		{
			for (Type t = owner; t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
					if ((m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == to
						&& m.GetParameters()[0].ParameterType.IsAssignableFrom(from))
						return m;
			return null;
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		// The coroutine body of a UnityScript function that yields nothing.
		public static readonly IEnumerator EmptyEnumerator = new object[0].GetEnumerator();

		public static Type GetTypeOf(object o) { return o == null ? null : o.GetType(); }

		// The enumerator of a `for (x in c)` loop; over a list it can write the loop variable back.
		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null) return EmptyEnumerator;
			if (obj is IEnumerator e) return e;
			if (obj is IList list && !list.IsReadOnly && !list.IsFixedSize) return new ListUpdateableEnumerator(list);
			return ((IEnumerable)obj).GetEnumerator();
		}

		// Writes a changed loop variable back into the list being iterated (other collections keep
		// their items).
		public static void Update(IEnumerator e, object newValue)
		{
			if (e is ListUpdateableEnumerator le) le.Update(newValue);
		}

		class ListUpdateableEnumerator : IEnumerator
		{
			readonly IList mList;
			int mIndex = -1;
			public ListUpdateableEnumerator(IList list) { mList = list; }
			public object Current { get { return mList[mIndex]; } }
			public bool MoveNext() { return ++mIndex < mList.Count; }
			public void Reset() { mIndex = -1; }
			public void Update(object value) { mList[mIndex] = value; }
		}
	}
}
