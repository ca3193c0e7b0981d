/*
 * Serializable character records, listed in the inspector through
 * CharacterManifestSc.GameCharacters.
 */
using System;
[Serializable]
public class Character
{
	public string Name;
	public string IOSName;
	public string NamePrefix;
	public string AvatarTexture;
	public string MainMesh;
	public string MorfMesh;
	public BoostPower BoostPower;
	public int BoostSlots;
	public int SoundGroup;
	public UnityEngine.Color FxColor;
	public float FxScale;
	public int Price;
	/// <summary>
	/// Characters are priced in souls unless set otherwise.
	/// </summary>
	public CharacterPriceType PriceType = CharacterPriceType.Souls;
	/// <summary>
	/// Bought is not serialized, so it starts false on every load and must be set at run time.
	/// </summary>
	[NonSerialized]
	public bool Bought;
	public bool InShop;
	public bool Free;
	public string InAppRefrence;
	public string AndroidInAppRefrence;
}
[Serializable]
public class CharacterManifestSc : UnityEngine.MonoBehaviour
{
	public Character[] GameCharacters;
}
