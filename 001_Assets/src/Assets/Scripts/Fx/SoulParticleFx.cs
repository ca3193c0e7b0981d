/*
 * A pooled particle that flies along a three-point spline for about one second. SoulBoostFx picks
 * an instance whose Free flag is set and calls StartParticle. Update then moves it, and
 * StopParticle hands it back to the pool.
 */
using System;
using UnityEngine;

[Serializable]
public class SoulParticleFx : MonoBehaviour
{

	public bool Free;

	public Vector3 StartPos;

	public Vector3 EndPos;

	public float Speed;

	private ParticleSystem myParticlesSys;

	private Vector3[] myPath;

	public Color T1Color;

	public Color T2Color;

	private float t;

	public SoulParticleFx()
	{
		this.myPath = new Vector3[3];
	}

	public virtual void Start()
	{
		this.myParticlesSys = (ParticleSystem)transform.FindChild("Particle System").GetComponent(typeof(ParticleSystem));
	}

	public virtual void StartParticle(Vector3 from, Vector3 to, int Type)
	{
		this.Free = false;
		this.t = 0;
		// Start does not run before the object is first activated, so the particle system may
		// still need looking up here.
		if (!this.myParticlesSys)
		{
			this.myParticlesSys = (ParticleSystem)transform.FindChild("Particle System").GetComponent(typeof(ParticleSystem));
		}
		// Types other than 1 and 2 keep the previous start colour.
		if (Type == 1)
		{
			this.myParticlesSys.startColor = this.T1Color;
		}
		if (Type == 2)
		{
			this.myParticlesSys.startColor = this.T2Color;
		}
		this.myPath[0] = from;
		// The midpoint is shifted randomly in x and y only, bending the path differently each
		// time.
		this.myPath[1] = (from + to) * 0.5f + new Vector3(UnityEngine.Random.Range(-0.8f, 0.2f), UnityEngine.Random.Range(-0.6f, 0.2f), UnityEngine.Random.Range(0, 0));
		this.myPath[2] = to;
		transform.position = from;
		gameObject.SetActive(true);
	}

	public virtual void StopParticle()
	{
		this.Free = true;
		this.myParticlesSys.Stop();
		gameObject.SetActive(false);
	}

	public virtual void Update()
	{
		transform.position = Spline.InterpConstantSpeed(this.myPath, this.t, EasingType.Sine, true, true);
		this.t += Time.deltaTime;
		// t grows by frame time, so the flight ends after about one second.
		if (!(this.t <= 0.99f))
		{
			this.StopParticle();
		}
	}

	public virtual void Main()
	{
	}
}
