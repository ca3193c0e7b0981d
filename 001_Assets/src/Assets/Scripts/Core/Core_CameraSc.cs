/*
 * Moves the camera to a pivot transform each LateUpdate. The pivot can be swapped instantly,
 * including by the menu or run pivot names, or smoothly. PivotSwitchSmooth records the old pivot,
 * the new pivot and a start time, and position, angles, field of view and fog then blend toward
 * the new pivot for one second. Height is always eased rather than copied. ShakeFactor adds a
 * decaying random jitter scaled by time flow and slow motion. Setting trig starts SlowMoFx, which
 * drives the field of view, the shared TimeSlowMo value and an extra pitch from curves for three
 * seconds.
 */
using System;
[Serializable]
public class Core_CameraSc : UnityEngine.MonoBehaviour
{
	UnityEngine.Transform MyPivot;
	UnityEngine.Transform StartTrn;
	UnityEngine.Transform TrgTrn;
	float SmoothSwiTimer;
	public float ShakeFactor;
	Core_CharacterControllerSc CC;
	public bool trig;
	public UnityEngine.AnimationCurve FovAnim;
	public UnityEngine.AnimationCurve SloTimeAnim;
	public UnityEngine.AnimationCurve SloRotAnim;
	float slowMoCamerarot;
	float pivotS;
	
	public Core_CameraSc()
	{
		// pivotS starts at 1, so the camera follows MyPivot directly until a smooth switch resets
		// it to 0.
		this.pivotS = 1;
	}
	
	public virtual void  Start()
	{
		this.MyPivot = UnityEngine.GameObject.Find("CamPivot").transform;
		this.CC = (Core_CharacterControllerSc)UnityEngine.GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
	}
	
	public virtual void  PivotSwitch(UnityEngine.Transform TrgPivot)
	{
		this.MyPivot = TrgPivot;
	}
	
	public virtual void  PivotSwitchSmooth(UnityEngine.Transform TrgPivot, float Timer)
	{
		this.StartTrn = this.MyPivot;
		this.TrgTrn = TrgPivot;
		this.MyPivot = this.TrgTrn;
		// Timer is the blend's start time, since pivotS = Time.time - Timer. Passing the current
		// time gives a one-second blend.
		this.SmoothSwiTimer = Timer;
		this.pivotS = 0;
	}
	
	public virtual void  PivotSwitch_Menu()
	{
		this.MyPivot = UnityEngine.GameObject.Find("MenuCamPivot").transform;
	}
	
	public virtual void  PivotSwitch_Run()
	{
		this.MyPivot = UnityEngine.GameObject.Find("CamPivot").transform;
	}
	
	public virtual void  LateUpdate()
	{
		UnityEngine.Vector3 CurPos;
		CurPos = default(UnityEngine.Vector3);
		UnityEngine.Vector3 CurAng;
		CurAng = default(UnityEngine.Vector3);
		UnityEngine.Vector3 LerpPos;
		LerpPos = default(UnityEngine.Vector3);
		// A pivotS above 0.999 means no blend is running.
		if (!(this.pivotS <= 0.999f))
		{
			CurPos = this.MyPivot.position;
			CurAng = this.MyPivot.eulerAngles;
		}
		else if ((bool)this.TrgTrn && (bool)this.StartTrn)
		{
			this.pivotS = UnityEngine.Time.time - this.SmoothSwiTimer;
			CurPos = UnityEngine.Vector3.Lerp(this.StartTrn.position, this.TrgTrn.position, this.pivotS);
			CurAng.x = UnityEngine.Mathf.LerpAngle(this.StartTrn.eulerAngles.x, this.TrgTrn.eulerAngles.x, this.pivotS);
			CurAng.y = UnityEngine.Mathf.LerpAngle(this.StartTrn.eulerAngles.y, this.TrgTrn.eulerAngles.y, this.pivotS);
			CurAng.z = UnityEngine.Mathf.LerpAngle(this.StartTrn.eulerAngles.z, this.TrgTrn.eulerAngles.z, this.pivotS);
			// The blend narrows the field of view from 60 to 44 and pulls the fog in from 10–20 to
			// 5–8. Half a second in, that gives fov 52 and fog 7.5–14.
			this.camera.fieldOfView = UnityEngine.Mathf.Lerp(60f, 44f, this.pivotS);
			UnityEngine.RenderSettings.fogStartDistance = UnityEngine.Mathf.Lerp(10f, 5f, this.pivotS);
			UnityEngine.RenderSettings.fogEndDistance = UnityEngine.Mathf.Lerp(20f, 8f, this.pivotS);
		}
		else
		{
			CurPos = this.MyPivot.position;
			CurAng = this.MyPivot.eulerAngles;
		}
		LerpPos.x = CurPos.x;
		LerpPos.z = CurPos.z;
		// Only height is smoothed, at 20 × deltaTime per frame; x and z snap to the pivot.
		LerpPos.y = UnityEngine.Mathf.Lerp(this.transform.position.y, CurPos.y, UnityEngine.Time.deltaTime * 20);
		float ShakePower;
		if (!(this.ShakeFactor <= 0))
		{
			// Shake scales with TimeFlow and fades as TimeSlowMo nears 1. The factor decays toward
			// -0.1, so it crosses zero and the shaking stops instead of lingering.
			ShakePower = ((float)(this.ShakeFactor * GameInfo.TimeFlow)) * (1 - GameInfo.TimeSlowMo);
			LerpPos.x = LerpPos.x + UnityEngine.Random.Range(-0.05f, 0.05f) * ShakePower;
			LerpPos.z = LerpPos.z + UnityEngine.Random.Range(-0.05f, 0.05f) * ShakePower;
			LerpPos.y = LerpPos.y + UnityEngine.Random.Range(-0.05f, 0.05f) * ShakePower;
			this.ShakeFactor = UnityEngine.Mathf.Lerp(this.ShakeFactor, -0.1f, UnityEngine.Time.deltaTime * 3);
		}
		this.transform.position = LerpPos;
		this.transform.eulerAngles = CurAng;
		// The slow-motion pitch is added after copying the pivot's angles, so it stacks on
		// whichever pivot is active.
		float AngX = this.transform.eulerAngles.x + this.slowMoCamerarot;
		UnityEngine.Vector3 LassRot = this.transform.eulerAngles;
		LassRot.x = AngX;
		this.transform.eulerAngles = LassRot;
		if (this.trig)
		{
			this.trig = false;
			this.StartCoroutine_Auto(this.SlowMoFx());
		}
	}
	
	public virtual void  ForceChange()
	{
		// Snaps straight to the pivot, skipping LateUpdate's height easing and shake.
		this.transform.position = this.MyPivot.position;
		this.transform.eulerAngles = this.MyPivot.eulerAngles;
	}
	
	public virtual System.Collections.IEnumerator SlowMoFx()
	{
		float sloMAnim;
		sloMAnim = default(float);
		while (sloMAnim < 3)
		{
			sloMAnim += UnityEngine.Time.deltaTime;
			// While the character is dead the time is forced to 1 every frame, holding the curves
			// at that point for as long as Dead stays true.
			if (this.CC.Dead)
			{
				sloMAnim = 1;
			}
			this.camera.fieldOfView = this.FovAnim.Evaluate(sloMAnim);
			GameInfo.TimeSlowMo = this.SloTimeAnim.Evaluate(sloMAnim);
			this.slowMoCamerarot = this.SloRotAnim.Evaluate(sloMAnim);
			yield return null;
		}
		// Afterwards slow motion and the pitch offset are cleared, and the field of view returns
		// to 44, the same value a smooth switch ends on.
		GameInfo.TimeSlowMo = 0;
		this.slowMoCamerarot = 0;
		this.camera.fieldOfView = 44;
	}
}
