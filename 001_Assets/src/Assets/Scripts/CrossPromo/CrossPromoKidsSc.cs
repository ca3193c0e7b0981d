/*
 * Cross-promotion popup that counts how often it has been shown and picks a variant. From the
 * second showing on, while the promoted game has not been opened from here, it shows the
 * PaidVariants objects and sets the reward flag; otherwise it shows FreeVariants. OpenGame opens
 * the store page and, for the reward variant, grants 2 gems.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CrossPromoKidsSc : MonoBehaviour
{
	private PopUpControlSc PopC;

	private Core_SesStatControlSc SSC;

	public bool isRewardVariand;
	public Canvas myCanvas;
	public GameObject[] PaidVariants;
	public GameObject[] FreeVariants;
	public Image img;
	public Sprite dog;

	public virtual void Start()
	{
		PopC = (PopUpControlSc)GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc));
		SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
		myCanvas.worldCamera = (Camera)GameObject.Find("Menu Camera").GetComponent(typeof(Camera));
		// The same counter key is also incremented by CrossPromoMultiplayerSc, so showings of
		// either popup count.
		var shownTimes = PlayerPrefs.GetInt("ShowPromoKidsTimes", 0);
		PlayerPrefs.SetInt("ShowPromoKidsTimes", shownTimes + 1);
		// The count is read before the increment, so the first showing (0) never gets the reward
		// variant.
		isRewardVariand = shownTimes >= 1 && PlayerPrefs.GetInt("CreatureSeekers") != 1;
		if (isRewardVariand)
		{
			for (int i = 0; i < PaidVariants.Length; i++)
			{
				PaidVariants[i].SetActive(true);
			}
			for (int j = 0; j < FreeVariants.Length; j++)
			{
				FreeVariants[j].SetActive(false);
			}
		}
		else
		{
			for (int k = 0; k < PaidVariants.Length; k++)
			{
				PaidVariants[k].SetActive(false);
			}
			for (int l = 0; l < FreeVariants.Length; l++)
			{
				FreeVariants[l].SetActive(true);
			}
		}
	}

	public virtual void Close()
	{
		StartCoroutine(PopC.ClosePopUp());
	}

	public virtual void OpenGame()
	{
		StartCoroutine(PopC.ClosePopUp());
		// The link's campaign suffix follows the displayed sprite: "dog" when it is the dog
		// sprite, otherwise "tiger".
		Application.OpenURL(RuntimeServices.op_Addition("https://play.google.com/store/apps/details?id=com.torritix.creatureseekers&utm_source=cross-promo&utm_medium=link&utm_campaign=SpiritRun_", !(img.sprite == dog) ? "tiger" : "dog"));
		Close();
		if (isRewardVariand)
		{
			SSC.AddGemsFromfaceBookLike(2);
			PopC.DelayCallPopUp(11, 0.5f, "Pop_Text2", RuntimeServices.op_Addition("2 ", Singleton<LocalizationController>.Instance.GetStr("GEMS_ID_IN_RECIVE_POPUP")));
		}
		// Setting this flag turns off the reward variant for later showings.
		PlayerPrefs.SetInt("CreatureSeekers", 1);
		PlayerPrefs.Save();
	}

	public virtual void Main()
	{
	}
}
