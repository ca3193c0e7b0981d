/*
 * Holds a float in encoded form: the value minus a random shifter, negated. Its negation is stored
 * beside it as an integrity check, and both are re-keyed on every write. Values are saved to
 * SPlayerPrefs as a semicolon list and loaded back, with a default when parsing or the check
 * fails. An optional growTreshold limits how much one addition may raise the value; a larger rise
 * resets the result to zero and logs an error. Arithmetic operators create new instances, while
 * comparisons with a float decode in place.
 */
using UnityEngine;

public class FloatEnc
{
	/// <summary>
	/// Builds a new zero instance on each access, so each caller gets its own.
	/// </summary>
	public static FloatEnc FloatEncZero { get { return new FloatEnc(); } }
	
	private Pvalue<float> value;
	private float antiValue;
	
	private int shifter;
	private int mask;

	/// <summary>
	/// -1 disables the limit; otherwise AddValue and operator + compare the rise against it.
	/// </summary>
	private float growTreshold=-1;
	
	/// <summary>
	/// Fixed keys give a valid zero without any randomness; DeSerializeFromStr and FloatEncZero
	/// start from this.
	/// </summary>
	protected FloatEnc() {
		float _value = 0;
		mask = 1;
		shifter = 1;
		value = new Pvalue<float>(encode(_value));
		antiValue = -value.value;
	}
	
	public FloatEnc(float _value, float growTreshold=-1)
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
	/// Stored under the key name as name;encoded;anti;shifter;mask.
	/// </summary>
	public void SerializeStr(string name)
	{
		SPlayerPrefs.SetString(name,name + ";" + value.value+";"+antiValue+";" + shifter + ";"+mask);
	}
	
	/// <summary>
	/// str is the SPlayerPrefs key, not the data. Any exception during lookup or parsing, or a
	/// failed check, falls back to defaultValue through the implicit int conversion, which gives
	/// fresh keys and no threshold.
	/// </summary>
	public static FloatEnc DeSerializeFromStr(string str, int defaultValue)
	{
		FloatEnc result = new FloatEnc();
		try
		{
			str = SPlayerPrefs.GetString(str);
			
			var split = str.Split(';');
			var v = float.Parse(split[1]);
			var av = float.Parse(split[2]);
			var s = int.Parse(split[3]);
			var m = int.Parse(split[4]);
			result.value = new Pvalue<float>(v);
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
	
	private float encode(float v)
	{
		// Example: shifter 7 and value 2.5 store -(2.5 - 7) = 4.5; decode gives -(4.5 - 7) = 2.5.
		return -((v) - shifter); 
	}
	
	private float decode(Pvalue<float> v)
	{
		return -(v.value - shifter); 
	}	
	#endregion
	
	#region Public methods
	public void SetValue(int newValue)
	{
		insurance(newValue);
	}
	
	public float GetValue()
	{
		value = new Pvalue<float>(value);
		return decode(value); 
	}
	
	private void insurance(float _value)
	{
		mask = Random.Range(1073741823, int.MaxValue);
		shifter = Random.Range(-100, 100);		
		
		value = new Pvalue<float>(encode(_value));
		antiValue = -value.value;
	}
	
	public bool CheckAntiValue()
	{
		return value.value == -antiValue;
	}
	
	public float AddValue(float v)
	{
		float oldVal = decode(value);
		float val = oldVal + v;
		
		// Example: threshold 100, value 50, adding 150 is a rise of 150 > 100, so the value
		// becomes 0 and an error is logged. Negative additions never trip the check.
		if(growTreshold!=-1 && (val-oldVal)>growTreshold){
			val = 0;
			Debug.LogError("variable was infected");
		}
		
		insurance(val);
		
		return GetValue();
	}
	public float MulValue(float v)
	{
		float val = decode(value) * v;
		insurance(val);
		
		return GetValue();
	}
	public float DivValue(float v)
	{
		float val = decode(value) / v;
		insurance(val);
		
		return GetValue();
	}
	#endregion
	
	#region Operators
	
	public static implicit operator FloatEnc (int x)
	{ 
		return new FloatEnc(x);
	}
	public static implicit operator FloatEnc (float x)
	{ 
		return new FloatEnc(x);
	}
	
	public static explicit operator int (FloatEnc x)
	{ 
		return (int)(x.GetValue());
	}
	public static explicit operator float (FloatEnc x)
	{ 
		return x.GetValue();
	}
	
	/// <summary>
	/// *, / and - create results without a threshold. Only +, ++ and -- carry the left operand's
	/// growTreshold forward.
	/// </summary>
	public static FloatEnc operator * (FloatEnc v, FloatEnc v2)
	{
		var val = v.GetValue() * v2.GetValue();
		
		var r = new FloatEnc(val);
		
		return r;
	}
	
	public static FloatEnc operator / (FloatEnc v, FloatEnc v2)
	{
		var val = v.GetValue() / v2.GetValue();
		
		var r = new FloatEnc(val);
		
		return r;
	}
	
	/// <summary>
	/// The threshold comes from the left operand only; the right operand's threshold is ignored.
	/// </summary>
	public static FloatEnc operator + (FloatEnc v, FloatEnc v2)
	{
		var oldVal = v.GetValue();
		var val = oldVal + v2.GetValue();
		
		if(v.growTreshold!=-1 && (val-oldVal)>v.growTreshold){
			val=0;
			Debug.LogError("variable was infected");
		}
		var r = new FloatEnc(val, v.growTreshold);
		
		return r;
	}
	
	/// <summary>
	/// ++ and -- decode directly and skip the threshold check, while still passing the threshold
	/// on.
	/// </summary>
	public static FloatEnc operator ++ (FloatEnc v)
	{
		var val = v.decode(v.value);
		val = val + 1;
		var r = new FloatEnc(val, v.growTreshold);
		
		return r;
	}
	
	public static FloatEnc operator - (FloatEnc v, FloatEnc v2)
	{
		var val = v.GetValue() - v2.GetValue();
		
		var r = new FloatEnc(val);
		
		return r;
	}
	
	public static FloatEnc operator -- (FloatEnc v)
	{
		var val = v.decode(v.value);
		val = val - 1;
		var r = new FloatEnc(val, v.growTreshold);
		
		return r;
	}
	
	/// <summary>
	/// These replace the holder with a copy, as GetValue does, and then compare the decoded value
	/// with c.
	/// </summary>
	public static bool operator > (FloatEnc v, float c)
	{
		v.value = new Pvalue<float>(v.value);
		return v.decode(v.value) > c;
	}
	public static bool operator >= (FloatEnc v, float c)
	{
		v.value = new Pvalue<float>(v.value);
		return v.decode(v.value) >= c;
	}
	public static bool operator < (FloatEnc v, float c)
	{
		v.value = new Pvalue<float>(v.value);
		return v.decode(v.value) < c;
	}
	public static bool operator <= (FloatEnc v, float c)
	{
		v.value = new Pvalue<float>(v.value);
		return v.decode(v.value) <= c;
	}
	
	
	public static bool operator < (FloatEnc v, FloatEnc v2)
	{
		return v.GetValue() < v2.GetValue();
	}
	
	public static bool operator > (FloatEnc v, FloatEnc v2)
	{
		return v.GetValue() > v2.GetValue();
	}
	
	public static bool operator <= (FloatEnc v, FloatEnc v2)
	{
		return v.GetValue() <= v2.GetValue();
	}
	
	public static bool operator >= (FloatEnc v, FloatEnc v2)
	{
		return v.GetValue() >= v2.GetValue();
	}
	
	/// <summary>
	/// Two nulls count as equal and one null as unequal; otherwise the decoded floats are compared
	/// exactly. The object casts keep this from calling itself recursively.
	/// </summary>
	public static bool operator == (FloatEnc v, FloatEnc v2)
	{
		if ((object)v == null || (object)v2 == null) return (object)v == (object)v2;
		return v.GetValue() == v2.GetValue();
	}
	
	public static bool operator != (FloatEnc v, FloatEnc v2)
	{
		return !(v == v2);
	}
	#endregion
}
