/*
 * Shows one challenge objective as a description with a "value / max" count, a progress bar and an
 * on/off star pair. The bar is either one scaled bar with end caps, or five on/off segments when
 * barFormat is set. Start finds the popup, tracker and resurrect-window components by object name.
 * When no skip button is assigned, Start builds one from a prefab and takes the task index from
 * the last character of this object's name. Update shows or hides that button from the current
 * challenge state and, on a press, records the task index and opens a popup. DisplayObjective
 * either sets the bar at once or animates it from a start value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Menu_ObjectiveDisplaySc : UnityEngine.MonoBehaviour
{
	
	public UnityEngine.Transform[] Caps;
	
	public UnityEngine.Transform Bar;
	
	public UnityEngine.TextMesh DescriptionText;
	
	public UnityEngine.Transform[] Stars;
	
	public bool DisplayStars;
	
	public bool barFormat;
	
	public UnityEngine.GameObject[] bars;
	
	public UnityEngine.GameObject[] Bar2_on;
	
	public UnityEngine.GameObject[] Bar2_off;
	
	public bool isShowSkip;
	
	private PopUpControlSc PU;
	
	private Core_ObjectiveTrackerSc OT;
	
	private Menu_GuiRessurectSc GuiRess;
	
	private UnityEngine.ParticleSystem myParticle;
	
	public UnityEngine.GameObject SkipBtn;
	
	private Menu_BtnSc SkipBtnMenuSc;
	
	public int taskIDRef;
	
	public SkipBtn skipBtnPopUp;
	
	public float CurrentProgresssss;
	
	public Menu_ObjectiveDisplaySc()
	{
	}
	
	public virtual void Start()
	{
		PU = (PopUpControlSc)UnityEngine.GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc));
		OT = (Core_ObjectiveTrackerSc)UnityEngine.GameObject.Find("ObjectivesTracker").GetComponent(typeof(Core_ObjectiveTrackerSc));
		GuiRess = (Menu_GuiRessurectSc)UnityEngine.GameObject.Find("Gui_RessurectWindow").GetComponent(typeof(Menu_GuiRessurectSc));
		myParticle = (UnityEngine.ParticleSystem)transform.FindChild("Level_StarParticle").GetComponent(typeof(UnityEngine.ParticleSystem));
		ApplayOptions();
		if (SkipBtn == null)
		{
			SkipBtn = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)GuiRess.skipBtnPref);
			SkipBtn.transform.SetParent(transform);
			SkipBtn.transform.localRotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0, 180, 0));
			SkipBtn.transform.localPosition = new UnityEngine.Vector3(0.536f, -0.001f, -0.021f);
			SkipBtn.transform.localScale = UnityEngine.Vector3.one;
			SkipBtnMenuSc = SkipBtn.GetComponentInChildren<Menu_BtnSc>();
			UnityEngine.Transform child;
			// Each direct child of the new skip button is moved to its local origin, so the whole
			// button sits at the offset set just above.
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(SkipBtn.transform);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (!(current is UnityEngine.Transform))
				{
					current = RuntimeServices.Coerce(current, typeof(UnityEngine.Transform));
				}
				child = (UnityEngine.Transform)current;
				child.transform.localPosition = new UnityEngine.Vector3(0, 0, 0);
				UnityRuntimeServices.Update(enumerator, child);
			}
			// The last character of the name is parsed as a 1-based task number: a name ending in
			// "2" gives taskIDRef 1.
			string lastChar = name.Substring(Extensions.get_length(name) - 1, 1);
			taskIDRef = UnityBuiltins.parseInt(lastChar) - 1;
		}
		else
		{
			SkipBtnMenuSc = SkipBtn.GetComponentInChildren<Menu_BtnSc>();
		}
	}
	
	public virtual void Update()
	{
		if (!RuntimeServices.EqualityOperator((object)Singleton<ChallengeController>.Instance.challenge, (object)null))
		{
			// A skip already used on any of the three tasks hides the button; otherwise its
			// visibility follows isShowSkip. The challenge must have at least three isSkiped
			// entries.
			bool skipped0 = Singleton<ChallengeController>.Instance.challenge.isSkiped[0] == 1;
			bool skipped1 = Singleton<ChallengeController>.Instance.challenge.isSkiped[1] == 1;
			bool skipped2 = Singleton<ChallengeController>.Instance.challenge.isSkiped[2] == 1;
			if (skipped0 || skipped1 || skipped2)
			{
				if (SkipBtn != null)
				{
					SkipBtn.SetActive(false);
				}
			}
			else if (SkipBtn != null)
			{
				SkipBtn.SetActive(isShowSkip);
			}
			// A finished task (progress 1) and a challenge of difficulty 0 both hide the button,
			// overriding the choice made above.
			if (Singleton<ChallengeController>.Instance.challenge.tasks[taskIDRef].GetTaskProgress() == 1 && SkipBtn != null)
			{
				SkipBtn.SetActive(false);
			}
			if (Singleton<ChallengeController>.Instance.challenge.difficulty == 0)
			{
				SkipBtn.SetActive(false);
			}
		}
		if (SkipBtnMenuSc.Active)
		{
			// Clearing Active consumes the press, so the code below runs once for it rather than
			// on every following frame.
			SkipBtnMenuSc.Active = false;
			Singleton<ChallengeController>.Instance.currentChallengeSkipID = taskIDRef;
			if (skipBtnPopUp != null)
			{
				skipBtnPopUp.gameObject.SetActive(true);
			}
			else
			{
				PU.CallPopUp(22);
			}
			UnityEngine.Debug.Log(RuntimeServices.op_Addition("currentChallengeSkipID= ", taskIDRef));
		}
	}

	public virtual void ApplayOptions()
	{
		// Both stars are hidden whenever DisplayStars is false. Every call also hides the first
		// two bars objects, so Stars and bars each need at least two entries.
		if (!DisplayStars && Extensions.get_length(Stars) < 2)
		{
			DisplayStars = false;
		}
		if (!DisplayStars)
		{
			Stars[0].gameObject.SetActive(false);
			Stars[1].gameObject.SetActive(false);
		}
		bars[0].SetActive(false);
		bars[1].SetActive(false);
	}
	
	public virtual void SetStarOn()
	{
		if (DisplayStars)
		{
			Stars[0].gameObject.SetActive(true);
			Stars[1].gameObject.SetActive(false);
		}
	}
	
	public virtual void SetStarOff()
	{
		if (DisplayStars)
		{
			Stars[0].gameObject.SetActive(false);
			Stars[1].gameObject.SetActive(true);
		}
	}
	
	public virtual void DisplayObjective(string Description, float Value, float MaxValue, int Index)
	{
		// Passing -1000 as the start value (below -1) makes the coroutine take its instant path
		// with no fill animation.
		StartCoroutine_Auto(DisplayObjective(Description, Value, MaxValue, Index, -1000));
	}
	
	public virtual IEnumerator DisplayObjective(string Description, float Value, float MaxValue, int Index, float animateValue)
	{
		ApplayOptions();
		float progress;
		// Target fill is Value / MaxValue clamped to 0..1: Value 3 of 5 gives 0.6. A Value of 0
		// short-cuts to 0 so a zero MaxValue is never divided into zero.
		if (Value != 0f)
		{
			progress = UnityEngine.Mathf.Clamp01(Value / MaxValue);
		}
		else
		{
			progress = 0f;
		}
		float startProgress;
		// A start value above -1 asks for an animated fill beginning at that value's share of
		// MaxValue; otherwise the start is treated as full.
		if (animateValue > -1f)
		{
			if (animateValue != 0f)
			{
				startProgress = UnityEngine.Mathf.Clamp01(animateValue / MaxValue);
			}
			else
			{
				startProgress = 0f;
			}
		}
		else
		{
			startProgress = 1f;
		}
		if (!OT)
		{
			OT = (Core_ObjectiveTrackerSc)UnityEngine.GameObject.Find("ObjectivesTracker").GetComponent(typeof(Core_ObjectiveTrackerSc));
		}
		if (animateValue > -1f)
		{
			// If the tracker already counts the objective done and the start is full, the bar is
			// pinned full and animateValue is set to -100, so the instant path below runs instead
			// of replaying the fill.
			if (OT.GetObjectiveStatus(Index) && startProgress > 0.9999f)
			{
				progress = 1f;
				animateValue = -100f;
			}
		}
		else if (OT.GetObjectiveStatus(Index))
		{
			progress = 1f;
		}
		if (progress > 0.99999f)
		{
			SetStarOn();
		}
		else
		{
			SetStarOff();
		}
		if (!GuiRess)
		{
			GuiRess = (Menu_GuiRessurectSc)UnityEngine.GameObject.Find("Gui_RessurectWindow").GetComponent(typeof(Menu_GuiRessurectSc));
		}
		DescriptionText.anchor = UnityEngine.TextAnchor.MiddleLeft;
		// The shown count is capped at MaxValue and truncated to int (Value 7 of 5 shows "5 / 5"),
		// is coloured differently until it reaches the max, and the count line is left out when
		// the max is 1 or less.
		int shownValue = (int)((Value <= MaxValue) ? Value : MaxValue);
		int shownMax = (int)MaxValue;
		string color = (shownValue >= shownMax) ? "<color=#ffa500ff>" : "<color=#ff7427>";
		DescriptionText.text = GuiRess.ResolveTextSize(Description, 30) + ((shownMax <= 1) ? string.Empty : "\n <b>" + color + shownValue + "</color><color=#ffa500ff> / " + shownMax + "</color> </b>");
		UnityEngine.Vector3 textPos = DescriptionText.transform.localPosition;
		textPos.z = 0.021f;
		textPos.x = 0f;
		DescriptionText.transform.localPosition = textPos;
		// Instant path: the bar is set straight to the target, and only here is CurrentProgresssss
		// updated.
		if (animateValue < -1f)
		{
			if (!barFormat)
			{
				Caps[0].renderer.enabled = progress > 0f;
				// The left cap shows for any progress, the right cap only from 0.99, so a bar that
				// is nearly full still shows an open end.
				Caps[1].renderer.enabled = progress > 0.99f;
				UnityEngine.Vector3 barScale = Bar.localScale;
				barScale.x = UnityEngine.Mathf.Lerp(0f, 1f, progress);
				Bar.localScale = barScale;
			}
			CurrentProgresssss = progress;
			if (barFormat)
			{
				for (int i = 0; i < 5; i++)
				{
					// Segment i lights when (i+1) * 0.19999 ≤ progress, and the first one lights
					// for any nonzero progress. For 0.6, the first three light, since 3 * 0.19999
					// = 0.59997 ≤ 0.6, and the fourth does not. Bar2_on and Bar2_off need five
					// entries each.
					bool on = (i + 1) * 0.19999f <= progress || (i == 0 && progress > 0f);
					Bar2_on[i].SetActive(on);
					Bar2_off[i].SetActive(!on);
				}
			}
		}
		else
		{
			if (!OT)
			{
				OT = (Core_ObjectiveTrackerSc)UnityEngine.GameObject.Find("ObjectivesTracker").GetComponent(typeof(Core_ObjectiveTrackerSc));
			}
			float anim = 0f;
			// anim grows by frame time, so the fill runs from the start value to the target over
			// about one second. If the start is not below the target, the target is shown at once
			// and the loop ends after one frame. Only the segment bar and the star are updated on
			// this path.
			while (anim < 1f)
			{
				anim += UnityEngine.Time.deltaTime;
				float shownProgress;
				if (startProgress < progress)
				{
					shownProgress = UnityEngine.Mathf.Lerp(startProgress, progress, anim);
				}
				else
				{
					shownProgress = progress;
					anim = 1f;
				}
				if (barFormat)
				{
					for (int i = 0; i < 5; i++)
					{
						bool on = (i + 1) * 0.19999f <= shownProgress || (i == 0 && progress > 0f);
						Bar2_on[i].SetActive(on);
						Bar2_off[i].SetActive(!on);
					}
				}
				// On every frame where the shown fill is full, the star lights and six particles
				// are emitted.
				if (shownProgress > 0.99999f)
				{
					SetStarOn();
					myParticle.Emit(6);
				}
				else
				{
					SetStarOff();
				}
				// Waits one frame between animation steps.
				yield return null;
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
