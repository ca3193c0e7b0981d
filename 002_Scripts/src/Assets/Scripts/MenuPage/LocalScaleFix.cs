/*
 * On Start, applies the serialized scale whose language matches the controller's SysLanguage; with
 * several matches the last wins, and with none the scale stays.
 */
using UnityEngine;

public class LocalScaleFix : MonoBehaviour {

	[SerializeField]
	ScaleForLanguage[] localization;
	// Use this for initialization
	void Start () {
		foreach (var item in localization) {
			if(item.language.Equals(LocalizationController.Instance.SysLanguage))
			{
				transform.localScale = item.localScale;
			}
		}
	}
	
	
	[System.Serializable]
	private struct ScaleForLanguage
	{
		public string language;
		public Vector3 localScale;
	}
}
