/*
 * Whenever any collider enters this trigger, this asks the Core_GeneratorSc on the
 * GeneratorControl object to switch the skybox to ChangeType.
 */
using UnityEngine;
[System.Serializable]
public class SkyboxChanger : MonoBehaviour
{
	public SkyboxChanger()
	{
	}
	public skyboxChangeType ChangeType;

	public virtual void OnTriggerEnter (Collider other)
	{
		((Core_GeneratorSc)GameObject.Find("GeneratorControl").GetComponent(typeof(Core_GeneratorSc))).ChangeSkybox(ChangeType);
	}
}
