/*
 * Text component whose text is treated as a localization key, swapped for the localized string and
 * font once, and again after every assignment.
 */
using UnityEngine;

public class LocalText : UnityEngine.UI.Text
{
	bool isLocalCheck = false;
	
	void Awake()
	{
		CheckForLocals ();
	}

	void CheckForLocals()
	{
		if (!isLocalCheck) {
			isLocalCheck = true;
			
			if (LocalizationController.Instance != null) {
				string str = LocalizationController.Instance.GetStr (text);
				base.font = LocalizationController.Instance.GetLocalFont (base.font);
				// Writes through base.text so the override does not re-enter the check.
				base.text = str;
			}
		}
	}

	public override string text {
		get {
			CheckForLocals();

			return base.text;
		}
		set {
			base.text = value;
			isLocalCheck = false;
			CheckForLocals();
		}
	}
}
