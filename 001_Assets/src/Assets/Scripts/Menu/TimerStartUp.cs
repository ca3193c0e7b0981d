/*
 * Each frame copies the text from GetSpecialTime into the timer label, or deactivates this
 * GameObject when no special in-app is active. Start calls Update once so the label is filled
 * right away.
 */
using UnityEngine;
[System.Serializable]
public class TimerStartUp : MonoBehaviour
{
	public TextMesh timer;

	public Core_InAppControlSc CoreInApp;

	public virtual void Start ()
	{
		CoreInApp = (((Core_InAppControlSc)(GameObject.Find("InAppControl").GetComponent(typeof(Core_InAppControlSc)))));
		Update();
	}
	public virtual void Update ()
	{
		if (CoreInApp.IsSpecialInApp())
		{
			string tex = (string)CoreInApp.GetSpecialTime();
			timer.text = tex;
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}
}
