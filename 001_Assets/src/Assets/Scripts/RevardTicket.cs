/*
 * Serializable record holding a texture name, description and level.
 */
using UnityEngine;
using Object = UnityEngine.Object;

[System.Serializable]
public class RevardTicket
{
	public string TextureS;
	public string Description;
	public int Level;
}
