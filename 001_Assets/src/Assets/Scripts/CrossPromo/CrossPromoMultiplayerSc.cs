/*
 * Cross-promotion popup for another game with a one-time install reward. Start shows a random
 * promo image, notes whether this is the first showing, and polls once a second whether the game
 * is installed. Update rebuilds the status text and swaps the Download and Collect buttons from
 * that poll and from a saved "tapped download" flag. Collecting grants 5 gems once, guarded by a
 * saved key, and disables the component.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CrossPromoMultiplayerSc : MonoBehaviour
{
	private PopUpControlSc PopC;

	private Core_SesStatControlSc SSC;

	public Canvas myCanvas;
	public Image promo;
	public Sprite[] promos;
	public bool[] show_back_up;
	/// <summary>
	/// Store identifier, used for the install check, the store URL, and the "i" (download tapped)
	/// and "cp" (reward collected) preference keys.
	/// </summary>
	private string bundle;
	public Text statusTest;
	public RectTransform downloadBtn;
	public RectTransform collectBtn;
	public GameObject back_up;
	public GameObject reward;
	public bool isFirstShow;
	public bool canCollect;
	public bool isinstalled;

    public CrossPromoMultiplayerSc()
    {
        bundle = "com.torritix.spiritrunonline";
    }

    public virtual void Start()
	{
		Debug.Log("+++ download start");
		PopC = (PopUpControlSc)GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc));
		SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
		var shownTimes = PlayerPrefs.GetInt("ShowPromoKidsTimes", 0);
		PlayerPrefs.SetInt("ShowPromoKidsTimes", shownTimes + 1);
		var promoIndex = UnityEngine.Random.Range(0, promos.Length);
		promo.sprite = promos[promoIndex];
		// show_back_up is indexed in parallel with promos, so it needs at least as many entries.
		if (show_back_up[promoIndex])
		{
			back_up.SetActive(true);
		}
		else
		{
			back_up.SetActive(false);
		}
		// "promoFO" is 0 only before the first showing; the reward object is hidden on that
		// showing.
		if (PlayerPrefs.GetInt("promoFO", 0) == 0)
		{
			isFirstShow = true;
			downloadBtn.anchoredPosition = new Vector2(downloadBtn.anchoredPosition.x, 75f);
			collectBtn.anchoredPosition = new Vector2(collectBtn.anchoredPosition.x, 75f);
			reward.gameObject.SetActive(false);
		}
		else
		{
			isFirstShow = false;
			downloadBtn.anchoredPosition = new Vector2(downloadBtn.anchoredPosition.x, 75f);
			collectBtn.anchoredPosition = new Vector2(collectBtn.anchoredPosition.x, 75f);
			reward.gameObject.SetActive(true);
		}
		PlayerPrefs.SetInt("promoFO", 1);
		// The first install check runs after 1 s, then once every second while the component is
		// enabled.
		InvokeRepeating("CheckInstalled", 1f, 1f);
	}

	public virtual void Close()
	{
		Debug.Log("+++ download close");
		Sound.PlayBtnClick();
		// The dismissal is only sent to analytics when download was never tapped; SessionStart
		// chooses the start or in-game event.
		if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("i", bundle), 0) != 1)
		{
			if (PlayerPrefs.GetInt("SessionStart", 0) == 1)
			{
				AnaliticsProxy.SendTapCrossPromoOnStart(promo.sprite.name, false, isFirstShow);
			}
			else
			{
				AnaliticsProxy.SendTapCrossPromoOnGame(promo.sprite.name, false, isFirstShow);
			}
		}
		StartCoroutine(PopC.ClosePopUp());
		// Closing after the game is detected also collects the reward.
		if (canCollect)
		{
			_rewardCollect();
		}
	}

	public virtual void OpenGame()
	{
		Debug.Log("+++ openurl");
		Sound.PlayBtnClick();
		if (PlayerPrefs.GetInt("SessionStart", 0) == 1)
		{
			AnaliticsProxy.SendTapCrossPromoOnStart(promo.sprite.name, true, isFirstShow);
		}
		else
		{
			AnaliticsProxy.SendTapCrossPromoOnGame(promo.sprite.name, true, isFirstShow);
		}
		// The flag is saved before the store opens, so Update switches to the searching state.
		PlayerPrefs.SetInt(RuntimeServices.op_Addition("i", bundle), 1);
		Application.OpenURL(RuntimeServices.op_Addition("https://play.google.com/store/apps/details?id=", bundle));
		if (isFirstShow)
		{
			Close();
		}
	}

	/// <summary>
	/// Close already collects when canCollect is set; the following call then finds the "cp" key
	/// saved and grants nothing, so gems are awarded once.
	/// </summary>
	public virtual void RewardCollect()
	{
		Sound.PlayBtnClick();
		Close();
		_rewardCollect();
	}

	/// <summary>
	/// Grants 5 gems only while the "cp" key is unset. It then always clears canCollect and
	/// disables the component, which stops Update and the repeating install check.
	/// </summary>
	public virtual void _rewardCollect()
	{
		if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("cp", bundle), 0) == 0)
		{
			StartCoroutine(PopC.ClosePopUp());
			SSC.AddGemsFromfaceBookLike(5);
			PopC.MMSc.BuyParticleAnim();
			PlayerPrefs.SetInt(RuntimeServices.op_Addition("cp", bundle), 1);
			PlayerPrefs.SetInt(RuntimeServices.op_Addition("i", bundle), 1);
			PlayerPrefs.Save();
		}
		canCollect = false;
		enabled = false;
	}

	public virtual void ShowGiftSuccsedPopUp()
	{
		// Fills the texts only if a gem gift popup clone is currently in the scene.
		if ((bool)GameObject.Find("PopUpMesh_CustomGiftGem(Clone)"))
		{
			((TextMesh)GameObject.Find("PopUpMesh_CustomGiftGem(Clone)").transform.FindChild("Pop_Text").GetComponent(typeof(TextMesh))).text = Singleton<LocalizationController>.Instance.GetStr("PROMO_RECEIVE");
			((TextMesh)GameObject.Find("PopUpMesh_CustomGiftGem(Clone)").transform.FindChild("Pop_Text2").GetComponent(typeof(TextMesh))).text = Singleton<LocalizationController>.Instance.GetStr("5_GEMS");
		}
	}

	public virtual void CheckInstalled()
	{
		if (Singleton<Notification>.Instance.IsPromoAppInstaled(bundle))
		{
			isinstalled = true;
		}
	}

	/// <summary>
	/// Priority order: a detected install shows Collect; otherwise a tapped download shows
	/// "searching"; otherwise "not found" with Download.
	/// </summary>
	public virtual void Update()
	{
		if (isinstalled)
		{
			statusTest.text = Singleton<LocalizationController>.Instance.GetStr("INSTALLED");
			downloadBtn.gameObject.SetActive(false);
			collectBtn.gameObject.SetActive(true);
			canCollect = true;
			return;
		}
		if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("i", bundle), 0) == 1)
		{
			if (isinstalled)
			{
				statusTest.text = Singleton<LocalizationController>.Instance.GetStr("INSTALLED");
				downloadBtn.gameObject.SetActive(false);
				collectBtn.gameObject.SetActive(true);
				canCollect = true;
				return;
			}
			statusTest.text = Singleton<LocalizationController>.Instance.GetStr("SEARCHING_GAME");
			downloadBtn.gameObject.SetActive(true);
			collectBtn.gameObject.SetActive(false);
			canCollect = false;
		}
		else
		{
			statusTest.text = Singleton<LocalizationController>.Instance.GetStr("GAME_NOT_FOUND");
			downloadBtn.gameObject.SetActive(true);
			collectBtn.gameObject.SetActive(false);
			canCollect = false;
		}
	}

	public virtual void Main()
	{
	}
}
