/*
 * Holds one inspector string, MorfForm, on a character object.
 */
using System;
[Serializable]
public class CharacterInfoSc : UnityEngine.MonoBehaviour
{
	public string MorfForm;
}
