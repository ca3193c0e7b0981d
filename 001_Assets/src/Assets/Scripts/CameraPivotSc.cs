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
		this.CCs = ((Core_CharacterControllerSc)((UnityEngine.Component)this.CC).GetComponent(typeof(Core_CharacterControllerSc)));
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
			float AngR;
			float tempR = this.CC.eulerAngles.x;
			UnityEngine.Vector3 CameraY = this.transform.eulerAngles;
			float AngL;
			UnityEngine.Vector3 tempNew1;
			float Xsmoothvar;
			float AngA;
			UnityEngine.Vector3 currentRotationTempl;
			float CamZ;
			CameraY.x = AngR = tempR;
			UnityEngine.Vector3 result;
			this.transform.eulerAngles = result = CameraY;
			AngL = this.CC.eulerAngles.z;
			tempNew1 = this.transform.eulerAngles;
			tempNew1.z = Xsmoothvar = AngL;
			UnityEngine.Vector3 currentRotation;
			this.transform.eulerAngles = currentRotation = tempNew1;
			if (!RuntimeServices.EqualityOperator((object) this.CCs.RefRails, null) && GameInfo.RunPath_Main.Count > 0)
			{
				if (((System.Array)(((Core_Tile_ControlSc)GameInfo.RunPath_Main[0]).CurrentRails)).Length > 2)
				{
					this.YFollowSpeed = UnityEngine.Mathf.Lerp(this.YFollowSpeed, 2.5f, UnityEngine.Time.deltaTime * 4);
				}
				else
				{
					if (!RuntimeServices.EqualityOperator(((Core_Tile_ControlSc)GameInfo.RunPath_Main[0]).CurrentRails_SubL, null) || !RuntimeServices.EqualityOperator(((Core_Tile_ControlSc)GameInfo.RunPath_Main[0]).CurrentRails_SubR, null))
					{
						AngA = UnityEngine.Mathf.Lerp(this.YFollowSpeed, 60f, UnityEngine.Time.deltaTime * this.CornerSmooth.Evaluate(this.CCs.Movment_Pos));
						if (!(AngA <= this.YFollowSpeed))
						{
							this.YFollowSpeed = AngA;
						}
					}
					else
					{
						this.YFollowSpeed = UnityEngine.Mathf.Lerp(this.YFollowSpeed, 7.5f * 2, UnityEngine.Time.deltaTime * 1);
					}
				}
			}
			this.YLerp = UnityEngine.Mathf.LerpAngle(this.YLerp, this.CC.eulerAngles.y, UnityEngine.Time.deltaTime * this.YFollowSpeed);
			AngA = this.YLerp;
			currentRotationTempl = this.transform.eulerAngles;
			currentRotationTempl.y = CamZ = AngA;
			UnityEngine.Vector3 CurrentAngle;
			this.transform.eulerAngles = CurrentAngle = currentRotationTempl;
		}
	}
	
	public virtual void  FastShift()
	{
		float CamAng = this.CC.eulerAngles.y;
		UnityEngine.Vector3 CameraZ = this.transform.eulerAngles;
		float tempZ;
		CameraZ.y = tempZ = CamAng;
		UnityEngine.Vector3 _dummy_result;
		this.transform.eulerAngles = _dummy_result = CameraZ;
		this.YLerp = this.transform.eulerAngles.y;
	}
}
