/*
 * Flies a particle effect from one point to another along a three-point spline whose middle point
 * is the midpoint plus a small random offset. StartParticle sets the path and activates the
 * object. Update moves the object along the path, and once the path parameter passes 0.99 the
 * particles stop and the object is destroyed three seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuSoulParticleFx : MonoBehaviour {
	#region Constructor
	public MenuSoulParticleFx (){
		myPath = new Vector3[3];
	}
	#endregion
	
	#region Variables
	public Vector3 StartPos;
	public Vector3 EndPos;
	public float Speed;
	private bool MoveAnim;
	private ParticleSystem myParticlesSys;
	private Vector3[] myPath;
	private float t;
	#endregion
	
	#region MonoBehaviour Functions
	public virtual void Start () {
		myParticlesSys = (ParticleSystem)transform.FindChild("Particle System").GetComponent(typeof(ParticleSystem));
	}
	#endregion
	#region Coroutine Functions
	public virtual void StartParticle (Vector3 from, Vector3 to) {
		t = 0;
		MoveAnim = true;
		myPath[0] = from;
		// The offset is 0 to 0.1 on x and y and 0.1 to 0.2 on z, so the arc always bends toward
		// positive z.
		myPath[1] = (from + to) * 0.5f + new Vector3(	Random.Range(0f ,0.1f), 
														Random.Range(0f ,0.1f), 
														Random.Range(0.1f,0.2f));
		myPath[2] = to;
		transform.position = from;
		gameObject.SetActive(true);
		Invoke("StopParticle",7.5f);
	}
	
	public virtual IEnumerator StopParticle () {
		myParticlesSys.Stop();
		MoveAnim = false;
		yield return new WaitForSeconds(3);
		Destroy(gameObject);
	}
	
	public virtual void Update () {
		transform.position = Spline.InterpConstantSpeed(myPath, t, EasingType.EaseInOutQuad, true, true); 
		// t grows by 1.5 per second, so the flight takes about two thirds of a second.
		t += Time.deltaTime * 1.5f;
		if (t > 0.99f)
			StartCoroutine(StopParticle());
	}
	#endregion
}
