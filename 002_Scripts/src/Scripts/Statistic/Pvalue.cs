/// <summary>
/// Mutable holder for one value; the copy constructor creates a new holder with that value.
/// </summary>
public class Pvalue<T>
{
	public T value;
	
	public Pvalue(T _value)
	{
		value = _value;
	}
	
	public Pvalue(Pvalue<T> pVal)
	{
		value = pVal.value;
	}
}
