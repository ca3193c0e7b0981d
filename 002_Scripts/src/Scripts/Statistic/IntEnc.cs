/*
 * Keeps an int in memory as (value + shifter) XOR mask, with random keys renewed on every write
 * and the bitwise complement stored as an integrity check. Saves to SPlayerPrefs as a semicolon
 * list and restores from it, falling back to a default when the entry fails to load, parse or pass
 * the check. An optional growTreshold limits the rise one addition may make; going over it resets
 * the result to zero and logs an error. Arithmetic operators return new instances, and comparisons
 * with an int decode in place.
 */
using UnityEngine;
using System.Security.Cryptography;


public class IntEnc
{
	/// <summary>
	/// A new zero instance on each access.
	/// </summary>
	public static IntEnc IntEncZero { get { return new IntEnc(); } }
	
	private Pvalue<int> value;
	private int antiValue;
	
	private int shifter;
	private int mask;

	/// <summary>
	/// -1 disables the per-addition limit.
	/// </summary>
	private int growTreshold=-1;
	
	/// <summary>
	/// With mask 1 and shifter 1, zero encodes as (0 + 1) ^ 1 = 0 with complement -1. This gives
	/// DeSerializeFromStr a valid starting object without any randomness.
	/// </summary>
	protected IntEnc() {
		int _value = 0;
		mask = 1;
		shifter = 1;
		value = new Pvalue<int>(encode(_value));
		antiValue = ~value.value;
	}
	
	public IntEnc(int _value, int growTreshold=-1)
	{
		this.growTreshold = growTreshold;
		insurance(_value);
	}
	
	#region Helper methods
	
	public override string ToString()
	{
		return GetValue().ToString();
	}
	
	/// <summary>
	/// Stored under the key name. The string repeats the name in field 0, which loading ignores.
	/// </summary>
	public void SerializeStr(string name)
	{
		SPlayerPrefs.SetString(name,name + ";" + value.value+";"+antiValue+";" + shifter + ";"+mask);
	}
	
	/// <summary>
	/// str is the key to look up. Any exception during lookup or parsing, or a failed complement
	/// check, yields new IntEnc(defaultValue) through the implicit conversion.
	/// </summary>
	public static IntEnc DeSerializeFromStr(string str, int defaultValue)
	{
		IntEnc result = new IntEnc();
		try
		{
			str = SPlayerPrefs.GetString(str);
			
			var split = str.Split(';');
			var v = int.Parse(split[1]);
			var av = int.Parse(split[2]);
			var s = int.Parse(split[3]);
			var m = int.Parse(split[4]);
			result.value = new Pvalue<int>(v);
			result.antiValue = av;
			result.shifter = s;
			result.mask = m;
			if(!result.CheckAntiValue())
			{
				result = defaultValue;
			}
		}
		catch(System.Exception)
		{
			result = defaultValue;
		}

		return result;
	}
	#endregion
	
	#region Privates
	
	private int encode(int v)
	{
		// Example: mask 12, shifter 3, value 5 gives (5 + 3) ^ 12 = 4; decode gives (4 ^ 12) - 3 =
		// 5. In the default unchecked context, addition wraps, so every int round-trips.
		return ((v + shifter) ^ mask); 
	}
	
	private int decode(Pvalue<int> v)
	{
		return ((v.value ^ mask) - shifter); 
	}	
	#endregion
	
	#region Public methods
	public void SetValue(int newValue)
	{
		insurance(newValue);
	}
	
	public int GetValue()
	{
		value = new Pvalue<int>(value);
		return decode(value); 
	}
	
	private void insurance(int _value)
	{
		// New keys on every write, so storing the same value twice produces different bits.
		mask = Random.Range(1073741823, int.MaxValue);
		shifter = Random.Range(-100000, 100000);		
		
		value = new Pvalue<int>(encode(_value));
		antiValue = ~value.value;
	}
	
	public bool CheckAntiValue()
	{
		return value.value == ~antiValue;
	}
	
	public int AddValue(int v)
	{
		int oldVal = decode(value);
		int val = oldVal + v;
		
		// Example: threshold 10, value 5, AddValue(20) is a rise of 20 > 10, so the value resets
		// to 0 and an error is logged.
		if(growTreshold!=-1 && (val-oldVal)>growTreshold){
			val = 0;
			Debug.LogError("variable was infected");
		}
		
		insurance(val);
		
		return GetValue();
	}
	public int MulValue(int v)
	{
		int val = decode(value) * v;
		insurance(val);
		
		return GetValue();
	}
	public int DivValue(int v)
	{
		// Integer division truncates toward zero, so 7 / 2 gives 3. A zero divisor throws before
		// the stored value changes.
		int val = decode(value) / v;
		insurance(val);
		
		return GetValue();
	}
	#endregion
	
	#region Operators
	
	public static implicit operator IntEnc (int x)
	{ 
		return new IntEnc(x);
	}
	/// <summary>
	/// The float is truncated toward zero: 2.9f becomes 2 and -2.9f becomes -2.
	/// </summary>
	public static implicit operator IntEnc (float x)
	{ 
		return new IntEnc((int)x);
	}

	public static explicit operator int (IntEnc x)
	{ 
		return x.GetValue();
	}
	public static explicit operator float (IntEnc x)
	{ 
		return x.GetValue();
	}
	
	/// <summary>
	/// *, / and - create results with no threshold; only +, ++ and -- carry growTreshold forward.
	/// </summary>
	public static IntEnc operator * (IntEnc v, IntEnc v2)
	{
		var val = v.GetValue() * v2.GetValue();
		
		var r = new IntEnc(val);
		
		return r;
	}

	public static IntEnc operator / (IntEnc v, IntEnc v2)
	{
		var val = v.GetValue() / v2.GetValue();
		
		var r = new IntEnc(val);
		
		return r;
	}

	/// <summary>
	/// Only the left operand's threshold is checked and carried into the result.
	/// </summary>
	public static IntEnc operator + (IntEnc v, IntEnc v2)
	{
		var oldVal = v.GetValue();
		var val = oldVal + v2.GetValue();
		
		if(v.growTreshold!=-1 && (val-oldVal)>v.growTreshold){
			val = 0;
			Debug.LogError("variable was infected");
		}

		var r = new IntEnc(val, v.growTreshold);
		
		return r;
	}
	
	/// <summary>
	/// ++ and -- skip the threshold check but keep the threshold.
	/// </summary>
	public static IntEnc operator ++ (IntEnc v)
	{
		var val = v.decode(v.value);
		val = val + 1;
		var r = new IntEnc(val, v.growTreshold);
		
		return r;
	}
	
	public static IntEnc operator - (IntEnc v, IntEnc v2)
	{
		var val = v.GetValue() - v2.GetValue();
	
		var r = new IntEnc(val);
	
		return r;
	}
	
	public static IntEnc operator -- (IntEnc v)
	{
		var val = v.decode(v.value);
		val = val - 1;
		var r = new IntEnc(val, v.growTreshold);
		
		return r;
	}

	public static bool operator > (IntEnc v, int c)
	{
		v.value = new Pvalue<int>(v.value);
		return v.decode(v.value) > c;
	}
	public static bool operator >= (IntEnc v, int c)
	{
		v.value = new Pvalue<int>(v.value);
		return v.decode(v.value) >= c;
	}
	public static bool operator < (IntEnc v, int c)
	{
		v.value = new Pvalue<int>(v.value);
		return v.decode(v.value) < c;
	}
	public static bool operator <= (IntEnc v, int c)
	{
		v.value = new Pvalue<int>(v.value);
		return v.decode(v.value) <= c;
	}


	public static bool operator < (IntEnc v, IntEnc v2)
	{
		return v.GetValue() < v2.GetValue();
	}

	public static bool operator > (IntEnc v, IntEnc v2)
	{
		return v.GetValue() > v2.GetValue();
	}

	public static bool operator <= (IntEnc v, IntEnc v2)
	{
		return v.GetValue() <= v2.GetValue();
	}

	public static bool operator >= (IntEnc v, IntEnc v2)
	{
		return v.GetValue() >= v2.GetValue();
	}

	/// <summary>
	/// Null-aware: two nulls are equal and one null is unequal. The object casts keep this from
	/// calling itself recursively.
	/// </summary>
	public static bool operator == (IntEnc v, IntEnc v2)
	{
		if ((object)v == null || (object)v2 == null) return (object)v == (object)v2;
		return v.GetValue() == v2.GetValue();
	}


	public static bool operator != (IntEnc v, IntEnc v2)
	{
		return !(v == v2);
	}
	#endregion
}
