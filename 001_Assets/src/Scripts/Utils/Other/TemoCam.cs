using UnityEngine;

public class TemoCam : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Target sweeps from -3 to 3 degrees and back, six seconds each way. LerpAngle follows it
		// across the 0/360 wrap.
		float angle = -3 + Mathf.PingPong(Time.time, 6);
		Vector3 euler = transform.eulerAngles;
		euler.y = Mathf.LerpAngle(transform.eulerAngles.y, angle, Time.deltaTime);
		transform.eulerAngles = euler;
	}
}
