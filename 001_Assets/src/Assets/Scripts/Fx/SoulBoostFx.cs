/*
 * Shows two rings of orbiting trail casters around the player, one for a soul bonus and one for a
 * score bonus reported by the character controller. Each LateUpdate eases SoulAnim and ScoreAnim
 * toward 1 while the matching bonus is above zero and toward 0 otherwise. These values drive the
 * orbit radius, trail length and visibility. When a bonus counter changes, SpwnSoulParticle takes
 * a free SoulParticleFx from the pool and flies it from the character's screen position to
 * particleTrgPoint.
 */
using System;
using UnityEngine;

[Serializable]
public class SoulBoostFx : MonoBehaviour
{

	private FxControlSc FX;

	private Camera GuiCam;

	private Camera MainCam;

	public Transform particleTrgPoint;

	public Transform[] SoulCaster;

	private TrailRenderer[] SoulTrail;

	public Material SoulMat;

	public SoulParticleFx[] Particles;

	public Transform[] ScoreCaster;

	private TrailRenderer[] ScoreTrail;

	public Material ScoreMat;

	private float SoulAnim;

	private float ScoreAnim;

	private Transform CharPivot;
	private Core_CharacterControllerSc CC;
	public Transform Particle_Soul;

	public Transform Particle_Score;
	private int lastSoulValue;
	private int lastScoreValue;
	private Vector3 axis;
	
	public float radius;
	public float radiusSpeed;
	public float rotationSpeed;

	public SoulBoostFx()
	{
		this.axis = Vector3.up;
		this.radius = 2f;
		this.radiusSpeed = 0.5f;
		this.rotationSpeed = 80f;
	}

	public virtual void Start()
	{
		this.FX = (FxControlSc)transform.parent.GetComponent(typeof(FxControlSc));
		this.CC = (Core_CharacterControllerSc)GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
		this.GuiCam = GameObject.Find("GuiCamera").camera;
		this.MainCam = GameObject.Find("Main Camera").camera;
		this.CharPivot = GameObject.Find("CharacterPivot").transform;
		int i;
		i = default(int);
		// Each caster needs a child named "Trail" with a TrailRenderer, and the trail arrays are
		// indexed together with the casters.
		this.SoulTrail = new TrailRenderer[this.SoulCaster.Length];
		i = 0;
		for (; i < this.SoulCaster.Length; i++)
		{
			this.SoulCaster[i].renderer.material = this.SoulMat;
			this.SoulTrail[i] = (TrailRenderer)this.SoulCaster[i].transform.FindChild("Trail").GetComponent(typeof(TrailRenderer));
		}
		this.ScoreTrail = new TrailRenderer[this.ScoreCaster.Length];
		i = 0;
		for (; i < this.ScoreCaster.Length; i++)
		{
			this.ScoreCaster[i].renderer.material = this.ScoreMat;
			this.ScoreTrail[i] = (TrailRenderer)this.ScoreCaster[i].transform.FindChild("Trail").GetComponent(typeof(TrailRenderer));
		}
	}

	public virtual void LateUpdate()
	{
		transform.position = this.CharPivot.position + new Vector3(0f, 0.2f, 0f);
		if (this.CC.Boost_SoulBonus > 0)
		{
			this.SoulAnim = Mathf.Lerp(this.SoulAnim, 1f, Time.deltaTime * 3);
		}
		else
		{
			this.SoulAnim = Mathf.Lerp(this.SoulAnim, 0f, Time.deltaTime * 3);
		}
		int i;
		i = default(int);
		// Orbiting and trail changes only run while the value is between 0.01 and 1, both
		// excluded.
		if (!(this.SoulAnim <= 0.01f) && !(1 <= this.SoulAnim))
		{
			i = 0;
			for (; i < this.SoulCaster.Length; i++)
			{
				// Trails shorten as the effect grows: at SoulAnim 0.5 the time is 0.175 seconds.
				this.SoulTrail[i].time = Mathf.Lerp(0.3f, 0.05f, this.SoulAnim);
				this.OrbitUpdate(this.SoulCaster[i], true, this.SoulAnim);
			}
			// A soul particle (type 1) is spawned only when the counter changes while the ring is
			// animating.
			if (this.lastSoulValue != this.CC.Boost_SoulBonus)
			{
				this.lastSoulValue = this.CC.Boost_SoulBonus;
				this.SpwnSoulParticle(1);
			}
		}
		// Visibility is decided by the first caster and applied to the first three, so each caster
		// array needs at least three entries.
		if (!(this.SoulAnim <= 0.01f) && !this.SoulCaster[0].gameObject.active)
		{
			this.SoulCaster[0].gameObject.SetActive(true);
			this.SoulCaster[1].gameObject.SetActive(true);
			this.SoulCaster[2].gameObject.SetActive(true);
		}
		if (!(this.SoulAnim >= 0.01f) && this.SoulCaster[0].gameObject.active)
		{
			this.SoulCaster[0].gameObject.SetActive(false);
			this.SoulCaster[1].gameObject.SetActive(false);
			this.SoulCaster[2].gameObject.SetActive(false);
		}
		if (this.CC.Boost_ScoreBonus > 0)
		{
			this.ScoreAnim = Mathf.Lerp(this.ScoreAnim, 1f, Time.deltaTime * 3);
		}
		else
		{
			this.ScoreAnim = Mathf.Lerp(this.ScoreAnim, 0f, Time.deltaTime * 3);
		}
		if (!(this.ScoreAnim <= 0.01f) && !(1 <= this.ScoreAnim))
		{
			i = 0;
			for (; i < this.ScoreCaster.Length; i++)
			{
				this.ScoreTrail[i].time = Mathf.Lerp(0.3f, 0.05f, this.ScoreAnim);
				this.OrbitUpdate(this.ScoreCaster[i], false, this.ScoreAnim);
			}
		}
		// Unlike the soul check, this runs whatever ScoreAnim is, spawning a type 2 particle on
		// every change of the score bonus.
		if (this.lastScoreValue != this.CC.Boost_ScoreBonus)
		{
			this.lastScoreValue = this.CC.Boost_ScoreBonus;
			this.SpwnSoulParticle(2);
		}
		if (!(this.ScoreAnim <= 0.01f) && !this.ScoreCaster[0].gameObject.active)
		{
			this.ScoreCaster[0].gameObject.SetActive(true);
			this.ScoreCaster[1].gameObject.SetActive(true);
			this.ScoreCaster[2].gameObject.SetActive(true);
		}
		if (!(this.ScoreAnim >= 0.01f) && this.ScoreCaster[0].gameObject.active)
		{
			this.ScoreCaster[0].gameObject.SetActive(false);
			this.ScoreCaster[1].gameObject.SetActive(false);
			this.ScoreCaster[2].gameObject.SetActive(false);
		}
	}

	public virtual void SpwnSoulParticle(int type)
	{
		// -100 marks that no particle is free, and the request is then dropped.
		int freeIndex = -100;
		for (int i = 0; i < this.Particles.Length; i++)
		{
			if (this.Particles[i].Free)
			{
				freeIndex = i;
				break;
			}
		}
		if (freeIndex > -1)
		{
			// The anchor is projected through the main camera's viewport into the GUI camera's
			// world space, so the particle starts where the character appears on screen.
			Vector3 from = this.GuiCam.ViewportToWorldPoint(this.MainCam.WorldToViewportPoint(this.FX.GetAnchorPos(0)));
			Vector3 to = this.particleTrgPoint.position;
			this.Particles[freeIndex].StartParticle(from, to, type);
		}
	}

	public virtual void OrbitUpdate(Transform trgTrans, bool trgDir, float trgAnim)
	{
		// This overwrites the public radius and rotationSpeed on each call. The radius shrinks
		// from 3.5 at trgAnim 0 to 0.15 at 1, e.g. 1.825 at 0.5.
		this.radius = Mathf.Lerp(3.5f, 0.15f, trgAnim);
		// The speed swings between 150 and 550 degrees per second.
		this.rotationSpeed = 150 + Mathf.PingPong(Time.time * 150, 400);
		Vector3 center = new Vector3();
		if (trgDir)
		{
			center = transform.position;
		}
		else
		{
			center = new Vector3(0f, 0.05f, 0f) + transform.position;
		}
		// Soul casters turn one way around the centre and score casters the other, with the score
		// centre raised 0.05.
		trgTrans.RotateAround(center, this.axis, (!trgDir ? -this.rotationSpeed : this.rotationSpeed) * Time.deltaTime);
		Vector3 targetPos = (trgTrans.position - center).normalized * this.radius + center;
		// The caster is pulled toward the radius at radiusSpeed units per second rather than
		// snapped onto it.
		trgTrans.position = Vector3.MoveTowards(trgTrans.position, targetPos, Time.deltaTime * this.radiusSpeed);
	}

	public virtual void Main()
	{
	}
}
