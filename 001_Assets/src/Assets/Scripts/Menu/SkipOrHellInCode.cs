/*
 * Moves a tutorial-skip control along local z. While showUp is set, showUpTimer counts up and the
 * control eases 7.5% per frame toward -0.567 until 9 s, then toward -0.786. After 15 s the
 * component disables itself. PressSkip ends an active tutorial, sets all three tutorial prefs,
 * releases the pause and jumps the timer to 9.
 */
using UnityEngine;
[System.Serializable]
public class SkipOrHellInCode : MonoBehaviour
{
	public Menu_BtnSc btn;

	public Core_TutorialControlSc tut;

	public TempPauseBtn tmpMenu;

	public bool showUp;

	public float showUpTimer;

	public virtual void Start ()
	{
		showUpTimer = 0;
		showUp = false;
		float newY = Mathf.Lerp(this.transform.localPosition.y, -0.786f, 0.075f);
		Vector3 position = this.transform.localPosition;
		position.y = newY;
		this.transform.localPosition = position;
	}
	public virtual void Restart ()
	{
		this.enabled = true;
		Start();
		if (PlayerPrefs.GetInt("Tut_3") == 1)
		{
			this.gameObject.SetActive(false);
		}
	}
	public virtual void PressSkip ()
	{
		if (tut.TutorialActive)
		{
			showUpTimer = 9;
			tut.DeactivateTutorial();
			PlayerPrefs.SetInt("Tut_1", 1);
			PlayerPrefs.SetInt("Tut_2", 1);
			PlayerPrefs.SetInt("Tut_3", 1);
			tmpMenu.PauseRelease();
		}
	}
	public virtual void Update ()
	{
		if (tut.TutorialActive)
		{
			showUp = true;
		}
		else
		{
			// Once Tut_3 is saved and the tutorial is inactive, the timer jumps to 9, so the
			// control heads straight for -0.786.
			if ((PlayerPrefs.GetInt("Tut_3") == 1 && !(showUpTimer >= 9)))
			{
				showUpTimer = 9;
			}
		}
		if (showUp)
		{
			showUpTimer += Time.deltaTime;
			if (!(showUpTimer <= 9))
			{
				float newZ = Mathf.Lerp(this.transform.localPosition.z, -0.786f, 0.075f);
				Vector3 position = this.transform.localPosition;
				position.z = newZ;
				this.transform.localPosition = position;
			}
			else
			{
				float newZ = Mathf.Lerp(this.transform.localPosition.z, -0.567f, 0.075f);
				Vector3 position = this.transform.localPosition;
				position.z = newZ;
				this.transform.localPosition = position;
			}
			if (!(showUpTimer <= 15))
			{
				this.enabled = false;
			}
		}
	}
}
