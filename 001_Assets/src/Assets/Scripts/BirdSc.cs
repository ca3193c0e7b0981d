/*
 * Drives one pooled bird. IniBird resets its pose, animation and collider at a spawn point.
 * Entering a trigger makes it fly off: it moves forward with speed ramping up to 1, and its height
 * follows the yanim curve from where it started. A SlowUpdate every 0.1 s hands the bird back to
 * its pool once it falls behind the player, three seconds after take-off, or when the session
 * ends.
 */
using System;
[Serializable]
public class BirdSc : UnityEngine.MonoBehaviour
{
	UnityEngine.Animation myAnim;
	bool flyanim;
	public int birdType;
	public UnityEngine.AnimationCurve yanim;
	public BirdPoolSc BP;
	float speed;
	float initialY;
	public float flyAnimtime;
	
	public virtual void  Start()
	{
		this.myAnim = this.transform.FindChild("Bird").animation;
		// The random first delay staggers the checks of different birds.
		this.InvokeRepeating("SlowUpdate", UnityEngine.Random.Range(0f, 0.1f), 0.1f);
	}
	
	public virtual void  IniBird(UnityEngine.Transform trgTransform)
	{
		// FetchBird calls IniBird straight after instantiating, before Start has run, so the
		// animation is looked up here as well.
		if (!this.myAnim)
		{
			this.myAnim = this.transform.FindChild("Bird").animation;
		}
		// Enabling Idle and sampling it snaps the model into Idle's pose. The state is then
		// disabled so it does not keep playing.
		this.myAnim["Idle"].enabled = true;
		this.myAnim.Sample();
		this.myAnim["Idle"].enabled = false;
		this.speed = 0;
		this.flyanim = false;
		this.transform.collider.enabled = true;
		this.transform.position = trgTransform.position;
		this.transform.rotation = trgTransform.rotation;
		this.initialY = this.transform.position.y;
	}
	
	public virtual void  SlowUpdate()
	{
		if (this.gameObject.active)
		{
			float RelPoz = GameInfo.PlayerT.InverseTransformPoint(this.transform.position).x;
			// Local x is measured in the player's space; anything more than 1 unit on the negative
			// side is sent back.
			if (!(RelPoz >= -1))
			{
				this.BP.ReturnBird(this);
			}
			if (this.flyanim && !(UnityEngine.Time.time - this.flyAnimtime <= 3))
			{
				this.BP.ReturnBird(this);
			}
		}
		if (this.gameObject.active && !GameInfo.SessionInProgress)
		{
			this.BP.ReturnBird(this);
		}
	}
	
	public virtual void  Update()
	{
		if (this.flyanim)
		{
			float newYPos = this.yanim.Evaluate(UnityEngine.Time.time - this.flyAnimtime);
			this.speed += 0.05f;
			this.speed = UnityEngine.Mathf.Clamp01(this.speed);
			this.transform.Translate(UnityEngine.Vector3.forward * UnityEngine.Time.deltaTime * this.speed);
			float TrgHeight = this.initialY + newYPos;
			UnityEngine.Vector3 BirdPos = this.transform.position;
			BirdPos.y = TrgHeight;
			this.transform.position = BirdPos;
		}
	}
	
	public virtual void  FlyOff()
	{
		this.audio.Play();
		this.myAnim.Play("Idle");
		this.flyanim = true;
		this.flyAnimtime = UnityEngine.Time.time;
		this.myAnim["Fly"].speed = 8;
		this.myAnim.CrossFadeQueued("Fly", 0.2f, UnityEngine.QueueMode.PlayNow);
	}
	
	public virtual void  OnTriggerEnter()
	{
		this.FlyOff();
		this.transform.collider.enabled = false;
	}
}
