/*
 * Keeps the camera pivot on the character in LateUpdate, after movement has run. Without
 * TempleRunStyle it copies the character's rotation outright. With it, pitch and roll are copied,
 * but yaw eases toward the character's yaw at YFollowSpeed, and that speed itself drifts toward a
 * target chosen by the first run-path segment. FastShift snaps both the yaw and the eased value,
 * so later easing starts from the snapped angle.
 */
using System;
using Boo.Lang.Runtime;
[Serializable]
public class CameraPivotSc : UnityEngine.MonoBehaviour
{
	UnityEngine.Transform CC;
	Core_CharacterControllerSc CCs;
	float YLerp;
	float YFollowSpeed;
	public UnityEngine.AnimationCurve CornerSmooth;
	public bool TempleRunStyle;
	
	public virtual void  Start()
	{
		this.CC = UnityEngine.GameObject.Find("CharacterController").transform;
		this.CCs = (Core_CharacterControllerSc)this.CC.GetComponent(typeof(Core_CharacterControllerSc));
		this.YLerp = this.transform.eulerAngles.y;
	}
	
	public virtual void  LateUpdate()
	{
		this.transform.position = this.CC.position;
		if (!this.TempleRunStyle)
		{
			this.transform.rotation = this.CC.rotation;
		}
		else
		{
			float charPitch = this.CC.eulerAngles.x;
			UnityEngine.Vector3 pitchAngles = this.transform.eulerAngles;
			float charRoll;
			UnityEngine.Vector3 rollAngles;
			float cornerFollowSpeed;
			UnityEngine.Vector3 yawAngles;
			pitchAngles.x = charPitch;
			this.transform.eulerAngles = pitchAngles;
			charRoll = this.CC.eulerAngles.z;
			rollAngles = this.transform.eulerAngles;
			rollAngles.z = charRoll;
			this.transform.eulerAngles = rollAngles;
			if (!RuntimeServices.EqualityOperator(this.CCs.RefRails, null) && GameInfo.RunPath_Main.Count > 0)
			{
				if (GameInfo.RunPath_Main[0].CurrentRails.Length > 2)
				{
					// More than two rails on the first segment eases the follow speed toward 2.5,
					// giving a slow, lagging turn.
					this.YFollowSpeed = UnityEngine.Mathf.Lerp(this.YFollowSpeed, 2.5f, UnityEngine.Time.deltaTime * 4);
				}
				else
				{
					if (!RuntimeServices.EqualityOperator(GameInfo.RunPath_Main[0].CurrentRails_SubL, null) || !RuntimeServices.EqualityOperator(GameInfo.RunPath_Main[0].CurrentRails_SubR, null))
					{
						// On a segment with a side branch, the speed eases toward 60 at a rate
						// taken from CornerSmooth at Movment_Pos. It is only ever raised here, so
						// the camera does not slow down mid-corner.
						cornerFollowSpeed = UnityEngine.Mathf.Lerp(this.YFollowSpeed, 60f, UnityEngine.Time.deltaTime * this.CornerSmooth.Evaluate(this.CCs.Movment_Pos));
						if (!(cornerFollowSpeed <= this.YFollowSpeed))
						{
							this.YFollowSpeed = cornerFollowSpeed;
						}
					}
					else
					{
						// On plain segments the speed eases toward 15 at a rate of 1 per second.
						this.YFollowSpeed = UnityEngine.Mathf.Lerp(this.YFollowSpeed, 7.5f * 2, UnityEngine.Time.deltaTime * 1);
					}
				}
			}
			// LerpAngle takes the shorter way round, so yaw crossing 0/360 does not spin the long
			// way.
			this.YLerp = UnityEngine.Mathf.LerpAngle(this.YLerp, this.CC.eulerAngles.y, UnityEngine.Time.deltaTime * this.YFollowSpeed);
			yawAngles = this.transform.eulerAngles;
			yawAngles.y = this.YLerp;
			this.transform.eulerAngles = yawAngles;
		}
	}
	
	public virtual void  FastShift()
	{
		float charYaw = this.CC.eulerAngles.y;
		UnityEngine.Vector3 yawAngles = this.transform.eulerAngles;
		yawAngles.y = charYaw;
		this.transform.eulerAngles = yawAngles;
		// Reading the angle back from the transform keeps YLerp equal to the stored angle, so the
		// next LateUpdate starts without a jump.
		this.YLerp = this.transform.eulerAngles.y;
	}
}
