/*
 * Stores a boolean as an encoded int: true is a positive constant and false is its negative. The
 * int is kept shifted and XOR-masked with random keys that are renewed on every write, and a
 * bitwise complement is stored beside it as an integrity check. Truth tests decode the value and
 * compare it with zero. The == and != operators return new BoolEnc results rather than bool.
 */
using UnityEngine;

public class BoolEnc
{
	private Pvalue<int> value;
	/// <summary>
	/// Bitwise complement of the encoded value; CheckAntiValue reports false if one of the two was
	/// changed without the other.
	/// </summary>
	private int antiValue;

	private int shifter;
	private int mask;


	protected BoolEnc() {}

	public BoolEnc(int _value)
	{
		insurance(_value);
	}

	private static readonly int boolTrue = 74356;

	
	#region Helper methods
	
	public override string ToString()
	{
		return GetValue().ToString();
	}
	
	/// <summary>
	/// Format is name;encoded;anti;shifter;mask. DeSerializeFromStr reads fields 1..4 and ignores
	/// the name.
	/// </summary>
	public string SerializeStr(string name)
	{
		return name + ";" + value.value+";"+antiValue+";" + shifter + ";"+mask;
	}

	public static BoolEnc DeSerializeFromStr(string str)
	{
		var split = str.Split(';');
		var v = int.Parse(split[1]);
		var av = int.Parse(split[2]);
		var s = int.Parse(split[3]);
		var m = int.Parse(split[4]);
		// Built with the protected constructor so that the loaded keys are used as they are and
		// insurance does not replace them.
		var x = new BoolEnc(){ value = new Pvalue<int>(v), antiValue = av, shifter = s, mask = m };
		return x;
	}
	#endregion
	
	#region Privates
	
	private int encode(int v)
	{
		return ((v + shifter) ^ mask); 
	}
	
	private int decode(Pvalue<int> v)
	{
		return ((v.value ^ mask) - shifter); 
	}
	#endregion
	
	#region Public methods
	public void SetValue(bool newValue)
	{
		// Re-encodes with fresh keys, so the stored bits change even when the bool stays the same.
		insurance(newValue? boolTrue : -boolTrue);
	}
	
	public int GetValue()
	{
		// Replaces the holder with a copy before decoding; the decoded value is unchanged.
		value = new Pvalue<int>(value);
		return decode(value); 
	}
	
	private void insurance(int _value)
	{
		// The keys are drawn again on every write. XOR with the same mask undoes itself and int
		// addition wraps, so decode always reverses encode.
		mask = Random.Range(1073741823, int.MaxValue);
		shifter = Random.Range(-100000, 100000);		

		value = new Pvalue<int>(encode(_value));
		antiValue = ~value.value;
	}
	
	public bool CheckAntiValue()
	{
		return value.value == ~antiValue;
	}

	/// <summary>
	/// These work on the stored int, not on the bool, so adding a large enough negative number to
	/// true turns it false.
	/// </summary>
	public int AddValue(int v)
	{
		int val = decode(value) + v;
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
		int val = decode(value) / v;
		insurance(val);
		
		return GetValue();
	}
	#endregion

	#region Operators
	public override bool Equals(object obj)
	{
		if(!(obj is BoolEnc)) return false;
		return this.decode(value) == ((BoolEnc)obj).decode(((BoolEnc)obj).value);
	}
	public override int GetHashCode()
	{
		return this.decode(value);
	}

	public static bool operator true (BoolEnc x)
	{
		return x.decode(x.value) > 0;
	}
	public static bool operator false (BoolEnc x)
	{
		return x.decode(x.value) <= 0;
	}

	public static implicit operator BoolEnc (bool x)
	{ 
		return x? new BoolEnc(boolTrue) : new BoolEnc(-boolTrue);
	}
	public static explicit operator bool (BoolEnc x)
	{ 
		return x.decode(x.value) > 0;
	}

	/// <summary>
	/// An if statement tests the returned BoolEnc through operator true. It is true when both sides
	/// are positive or both are non-positive.
	/// </summary>
	public static BoolEnc operator ==(BoolEnc x, BoolEnc y)	// equal to
	{
		if(x.decode(x.value) > 0 && y.decode(y.value) > 0) return new BoolEnc(boolTrue);
		if(x.decode(x.value) <= 0 && y.decode(y.value) <= 0) return new BoolEnc(boolTrue);
		return new BoolEnc(-boolTrue);
	}
	public static BoolEnc operator !=(BoolEnc x, BoolEnc y)	// not equal to
	{
		if(x.decode(x.value) > 0 && y.decode(y.value) <= 0) return new BoolEnc(boolTrue);
		if(x.decode(x.value) <= 0 && y.decode(y.value) > 0) return new BoolEnc(boolTrue);
		return new BoolEnc(-boolTrue);
	}
	#endregion
}
