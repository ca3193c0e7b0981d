/*
 * Fills the end-of-session score panel. SetScores finds the scene controllers by object name,
 * places the side elements at the screen edges, and writes the multiplier and level-progress
 * labels. It also starts an objective display animation for each task of the next level's
 * challenge. Update counts score, souls and distance up from zero, reading stats through the
 * reference SetScores looks up, so SetScores has to run first.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Menu_ScoreIndiSc : UnityEngine.MonoBehaviour
{
	
	private Core_SesStatControlSc SC;

	private Core_LevelControlSc LC;

	private Core_BoostDataSc BD;

	private UnityEngine.Camera mCamera;
	
	public UnityEngine.TextMesh[] TextRef;
	
	public Menu_ObjectiveDisplaySc[] ObjectiveDisplay;
	
	public UnityEngine.TextMesh multiText;
	
	private float Anim;
	
	public UnityEngine.Transform[] sideElements;
	
	public Menu_ScoreIndiSc()
	{
	}
	
	public virtual void Awake()
	{
		// Swaps the fonts of the first five labels for localized ones; TextRef needs at least five
		// entries.
		TextRef[0].font = Singleton<LocalizationController>.Instance.GetLocalFont(TextRef[0].font);
		TextRef[1].font = Singleton<LocalizationController>.Instance.GetLocalFont(TextRef[1].font);
		TextRef[2].font = Singleton<LocalizationController>.Instance.GetLocalFont(TextRef[2].font);
		TextRef[3].font = Singleton<LocalizationController>.Instance.GetLocalFont(TextRef[3].font);
		TextRef[4].font = Singleton<LocalizationController>.Instance.GetLocalFont(TextRef[4].font);
	}
	
	public virtual void SetScores()
	{
		SC = (Core_SesStatControlSc)UnityEngine.GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
		LC = (Core_LevelControlSc)UnityEngine.GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
		BD = (Core_BoostDataSc)UnityEngine.GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
		mCamera = UnityEngine.GameObject.Find("Menu Camera").camera;
		SetScale();
		Anim = 0;
		// The multiplier label shows "x" followed by the level of the sixth pickup entry in the
		// boost data.
		multiText.text = RuntimeServices.op_Addition("x", BD.PickUpData[5].GetLevel(true).ToString());
		string progressStr = Singleton<LocalizationController>.Instance.GetStr("PROGRESS_ID");
		string levelStr = Singleton<LocalizationController>.Instance.GetStr("LEVEL_ID");
		// Labels 3 and 4 get the same text: the localized level word, the player's level, the
		// localized progress word and a colon.
		TextRef[3].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(levelStr, " "), LC.PlayerLevel.ToString()), " "), progressStr), ":");
		TextRef[4].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(levelStr, " "), LC.PlayerLevel.ToString()), " "), progressStr), ":");
		int i;
		MainTask task;
		// Tasks come from the level after the player's current one. Task i drives
		// ObjectiveDisplay[i], with SC.startedObjectives[i] as its start value, so each bar fills
		// from where it stood when the session began. A start value of -1 or below sets the bar
		// without animation.
		for (i = 0; i < Extensions.get_length(LC.GetLevelData(LC.PlayerLevel + 1).LevelChallange.tasks); i++)
		{
			task = LC.GetLevelData(LC.PlayerLevel + 1).LevelChallange.tasks[i];
			StartCoroutine_Auto(ObjectiveDisplay[i].DisplayObjective(task.GetMessage(), task.counter, task.limmit, i, SC.startedObjectives[i]));
		}
	}
	
	public virtual void Update()
	{
		// Anim grows by 0.5 per second, so the counters reach their final values after two seconds
		// and then hold, since Lerp clamps. Souls round up: 10 souls at Anim 0.51 show ceil(5.1) =
		// 6.
		Anim += UnityEngine.Time.deltaTime * 0.5f;
		TextRef[0].text = UnityEngine.Mathf.Lerp(0f, SC.lastSession_Score, Anim).ToString("n0");
		TextRef[1].text = UnityEngine.Mathf.CeilToInt(UnityEngine.Mathf.Lerp(0f, SC.lastSession_Souls, Anim)).ToString();
		TextRef[2].text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(UnityEngine.Mathf.Lerp(0f, SC.lastSession_Distance, Anim).ToString("n0"), " "), Singleton<LocalizationController>.Instance.GetStr("M_ID"));
	}
	
	public virtual void SetScale()
	{
		float v;
		UnityEngine.Vector3 p0;
		UnityEngine.Vector3 p1;
		UnityEngine.Vector3 p2;
		UnityEngine.Vector3 p3;
		// The side elements are placed 0.11 in from the left and right screen edges (viewport
		// depth 0).
		v = mCamera.ViewportToWorldPoint(new UnityEngine.Vector3(0f, 0f, 0f)).x + 0.11f;
		p0 = sideElements[0].position;
		p0.x = v;
		sideElements[0].position = p0;
		v = mCamera.ViewportToWorldPoint(new UnityEngine.Vector3(1f, 0f, 0f)).x - 0.11f;
		p1 = sideElements[1].position;
		p1.x = v;
		sideElements[1].position = p1;
		// In local space the left element's x is then held at 0.26 or more and the right's at
		// -0.26 or less, so on narrow screens they stop at those points.
		if (!(sideElements[0].localPosition.x >= 0.26f))
		{
			v = 0.26f;
			p2 = sideElements[0].localPosition;
			p2.x = v;
			sideElements[0].localPosition = p2;
		}
		if (!(sideElements[1].localPosition.x <= -0.26f))
		{
			v = -0.26f;
			p3 = sideElements[1].localPosition;
			p3.x = v;
			sideElements[1].localPosition = p3;
		}
	}
	
	public virtual void Main()
	{
	}
}
