/*
 * On Awake, tests IntEnc conversions, in-place and operator arithmetic, comparison with an int,
 * and a save and reload through SPlayerPrefs. The steps give 6, 12, 18 and then 25.
 */
using UnityEngine;

public class Demo : MonoBehaviour {

	IntEnc value;

	// Use this for initialization
	void Awake () {

		value = 6;

		int a = (int)value;
		value = a;
		value.SetValue(a);
		value.AddValue(a);
		value = value + a;
		value = value + 7;

		if(value == 25)
			Debug.Log("value is 25");

		Debug.Log("value="+value);

		value.SerializeStr("value");
		
		value = IntEnc.DeSerializeFromStr("value",0);
		
		Debug.Log("value="+value);
	}
}
