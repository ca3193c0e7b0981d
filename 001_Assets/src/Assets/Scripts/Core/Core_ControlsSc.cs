/*
 * Turns keyboard, tilt-and-swipe or gamepad input, chosen by ActiveInput, into per-frame jump,
 * slide and turn flags plus a lateral target TrgZPos within ±ZWidth for other components to read.
 * ZWidth also sets the coin lane spacing in Core_CoinControlSc. Each branch clears the jump, slide
 * and turn flags at the start of Update, so a flag is true only in the frame its key or gesture
 * fires.
 */
using Boo.Lang;
using UnityEngine;
using System;

[Serializable]
public class Core_ControlsSc : MonoBehaviour
{
	public ControlInput ActiveInput;
	
	public float ZWidth;
	
	public float ZSpeed;
	
	public float ZTabletSensitivity;
	
	public float TurnDistance;
	
	public AnimationCurve ZSmooth;
	
	public float SlidingTime;
	
	private Moga_Input Input;
	
	private bool JoystickSwitch;
	
	private Vector2 TouchStartPos;
	
	private Touch ActiveTouch;
	
	private bool TouchConsumed;
	
	private float DubleTapTimer;
	
	private int DubleTapCount;
	
	[NonSerialized]
	public float TrgZPos;
	
	[NonSerialized]
	public bool JumpInput;
	
	[NonSerialized]
	public bool PowerTurn;
	
	[NonSerialized]
	public bool TurnLInput;
	
	[NonSerialized]
	public bool TurnRInput;
	
	[NonSerialized]
	public bool SlideInput;
	
	public Core_ControlsSc()
	{
		this.ZWidth = 0.08f;
		this.ZSpeed = 0.0075f;
		this.ZTabletSensitivity = 0.1f;
	}
	
	public virtual void Start()
	{
		// Gamepad mode adds Moga_Input at runtime and maps four joystick buttons and two look axes
		// to it.
		if (this.ActiveInput == ControlInput.Gamepad)
		{
			this.gameObject.AddComponent(typeof(Moga_Input));
			this.Input = (Moga_Input)this.gameObject.GetComponent(typeof(Moga_Input));
			Moga_Input.RegisterInputKey(KeyCode.JoystickButton1, 102);
			Moga_Input.RegisterInputKey(KeyCode.JoystickButton3, 103);
			Moga_Input.RegisterInputKey(KeyCode.JoystickButton2, 104);
			Moga_Input.RegisterInputKey(KeyCode.JoystickButton4, 105);
			Moga_Input.RegisterInputAxis("LookHorizontal", 11);
			Moga_Input.RegisterInputAxis("LookVertical", 14);
		}
	}
	
	public virtual void Update()
	{
		if (this.ActiveInput == ControlInput.Keyboard)
		{
			this.JumpInput = false;
			this.TurnLInput = false;
			this.TurnRInput = false;
			this.SlideInput = false;
			this.PowerTurn = false;
			// Inverted and scaled, so an axis of 1 gives -0.08 with the default width.
			this.TrgZPos = this.ZWidth * -Moga_Input.GetAxisRaw("Horizontal");
			this.JumpInput = Moga_Input.GetKeyDown(KeyCode.W);
			this.TurnRInput = Moga_Input.GetKeyDown(KeyCode.E);
			this.SlideInput = Moga_Input.GetKeyDown(KeyCode.S);
			if (Moga_Input.GetKeyDown(KeyCode.Q))
			{
				this.TurnLInput = true;
				this.PowerTurn = true;
			}
			if (Moga_Input.GetKeyDown(KeyCode.Alpha1))
			{
				GameInfo.PlayerSc.Boost_AddShield(5f);
			}
			if (Moga_Input.GetKeyDown(KeyCode.Alpha2))
			{
				GameInfo.PlayerSc.Boost_AddInviRun(5f);
			}
			if (Moga_Input.GetKeyDown(KeyCode.Alpha3))
			{
				GameInfo.PlayerSc.Boost_AddMagnet(5f);
			}
			if (Moga_Input.GetKeyDown(KeyCode.C))
			{
				GameInfo.PlayerSc.ActivateBoost();
			}
		}
		if (this.ActiveInput == ControlInput.Tablet)
		{
			// Tilt sets the target directly: acceleration.x 0.5 times sensitivity 0.1 gives -0.05,
			// and values beyond ±ZWidth are clamped.
			this.TrgZPos = Mathf.Clamp(-(Moga_Input.acceleration.x * this.ZTabletSensitivity), -this.ZWidth, this.ZWidth);
			this.JumpInput = false;
			this.TurnLInput = false;
			this.TurnRInput = false;
			this.SlideInput = false;
			this.PowerTurn = false;
			if (Moga_Input.touchCount > 0)
			{
				this.ActiveTouch = Moga_Input.GetTouch(0);
				if (this.ActiveTouch.phase == TouchPhase.Began)
				{
					this.TouchStartPos = this.ActiveTouch.position;
					this.TouchConsumed = false;
				}
				// Start minus current position, in hundredths of an inch, so positive x means the
				// finger moved left and positive y means it moved down.
				Vector2 swipePixels = this.TouchStartPos - this.ActiveTouch.position;
				Vector2 swipe = new Vector2(100f * (swipePixels.x / Screen.dpi), 100f * (swipePixels.y / Screen.dpi));
				if (this.ActiveTouch.phase == TouchPhase.Moved && !this.TouchConsumed)
				{
					// A gesture fires once it passes 25 across or 16 vertically and a squared
					// length of 120 pixels; TouchConsumed then blocks further gestures until a new
					// touch begins.
					if (Mathf.Abs(swipe.x) > 25f || !(Mathf.Abs(swipe.y) <= 16f))
					{
						if (!((this.TouchStartPos - this.ActiveTouch.position).sqrMagnitude <= 120f))
						{
							this.TouchConsumed = true;
							// Mostly horizontal swipes turn; past 35 they are power turns, and
							// shorter ones are plain turns toward the swipe.
							if (!(Mathf.Abs(swipe.x) * 1.4f <= Mathf.Abs(swipe.y)))
							{
								if (!(swipe.x <= 35f))
								{
									this.TurnLInput = true;
									this.PowerTurn = true;
								}
								else
								{
									if (!(swipe.x >= -35f))
									{
										this.TurnRInput = true;
										this.PowerTurn = true;
									}
									else
									{
										if (!(swipe.x >= 0f))
										{
											this.TurnRInput = true;
										}
										else
										{
											this.TurnLInput = true;
										}
									}
								}
							}
							// Mostly vertical swipes jump when moving up and slide when moving
							// down; e.g. x 30, y -30 passes both tests and gives a left turn and a
							// jump together.
							if (!(Mathf.Abs(swipe.x) >= Mathf.Abs(swipe.y) * 1.2f))
							{
								if (!(swipe.y >= 0f))
								{
									this.JumpInput = true;
								}
								else
								{
									this.SlideInput = true;
								}
							}
						}
					}
				}
				if (this.ActiveTouch.phase == TouchPhase.Ended)
				{
					this.DubleTapCount++;
					this.DubleTapTimer = Time.time + 0.2f;
				}
			}
		}
		if (this.ActiveInput == ControlInput.Gamepad)
		{
			this.JumpInput = false;
			this.TurnLInput = false;
			this.TurnRInput = false;
			this.SlideInput = false;
			this.TrgZPos = this.ZWidth * -Moga_Input.GetAxis("LookHorizontal");
			// JoystickSwitch latches the stick: below -0.7 fires one jump and above 0.7 one slide,
			// and the stick must return inside ±0.25 to re-arm; it starts unarmed.
			if (this.JoystickSwitch && !(Moga_Input.GetAxis("LookVertical") >= -0.7f))
			{
				this.JumpInput = true;
				this.JoystickSwitch = false;
			}
			if (this.JoystickSwitch && !(Moga_Input.GetAxis("LookVertical") <= 0.7f))
			{
				this.SlideInput = true;
				this.JoystickSwitch = false;
			}
			if (!this.JoystickSwitch && !(Mathf.Abs(Moga_Input.GetAxis("LookVertical")) >= 0.25f))
			{
				this.JoystickSwitch = true;
			}
			if (Moga_Input.GetKeyDown(KeyCode.JoystickButton1) || Moga_Input.GetKeyDown(KeyCode.JoystickButton2))
			{
				this.TurnLInput = true;
			}
			if (Moga_Input.GetKeyDown(KeyCode.JoystickButton3) || Moga_Input.GetKeyDown(KeyCode.JoystickButton4))
			{
				this.TurnRInput = true;
			}
		}
	}
}
