/*
 * Shows the death screenshot's share button and sends the screenshot to Twitter when the button is
 * pressed; if the share fails, the button comes back.
 */
using UnityEngine;

public class ScreenShotMenu : MonoBehaviour
{
	public int deathType;

	public Menu_BtnSc shareBtn;

	public DataSender dataSender;

	public Vector3 btnPosWithVideo;

	public Vector3 btnPosNoVideo;

	public void MakeScreenShootMenu(bool isVideoShown)
	{
		gameObject.SetActive(true);
		shareBtn.transform.localPosition = isVideoShown ? btnPosWithVideo : btnPosNoVideo;
		shareBtn.gameObject.SetActive(true);
		dataSender.PreMakeScreenShoot();
	}

	void Update()
	{
		if (shareBtn.Active)
		{
			// Cleared at once so that one press triggers only one share.
			shareBtn.Active = false;
			shareBtn.gameObject.SetActive(false);
			// deathType is cast to TriggerType so the message shows the enum's name.
			dataSender.ShareToTwitter(string.Format(Singleton<LocalizationController>.Instance.GetStr("SHARE_DEATH"), (TriggerType)deathType), ShareReturn);
		}
	}

	void ShareReturn(bool isSucceed)
	{
		shareBtn.gameObject.SetActive(!isSucceed);
	}
}
