/*
 * IsAppExist ignores the scheme and always returns defaultValue, which is false unless the caller
 * passes true.
 */
using UnityEngine;

public class IosAppChecker : MonoBehaviour 
{
	public static bool IsAppExist(string theAppSCheme, bool defaultValue = false)
	{
		return defaultValue;
	}
}
