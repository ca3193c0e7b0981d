/*
 * Moves ten coin instances around a closed spline built from CoinPath, which is given in this
 * object's local space. Start spawns the coins as children, evenly spaced along the path. Each
 * frame, UpdateFX converts the path to world space again so it follows this object, then places
 * each coin, turns it toward the main camera and advances it.
 */
using UnityEngine;

[System.Serializable]
public class CoinsBuffFx : MonoBehaviour {
	#region Constructor
	#endregion
	
	#region Variables
	public Vector3[] CoinPath;
	private Vector3[] locCoinPath;
	private Vector3[] coinRotScale;
	private Transform[] TransArr;
	public float[] PosArr;
	
	public Transform CoinPrefab;
	private Transform lookatCam;
	#endregion
	#region MonoBehaviour Functions
	public virtual void Start () {
		int CoinNum = 10;
		TransArr = new Transform[CoinNum];
		locCoinPath = new Vector3[CoinPath.Length];
		coinRotScale = new Vector3[CoinNum];
		PosArr = new float[CoinNum];
		
		lookatCam = GameObject.Find("Main Camera").transform;
		
		for (int i=0;i < CoinPath.Length; i++) 
			locCoinPath[i] = transform.TransformPoint(CoinPath[i]);
		
		for (int i=0;i < CoinNum; i++) {
			float tmpCoinNum = CoinNum;
			// Float division spaces the coins evenly: with 10 coins the positions are 0, 0.1, …
			// 0.9.
			PosArr[i] = i * (1f/tmpCoinNum);
			Transform goTr = (Transform)Instantiate(CoinPrefab);
			// x holds a random extra roll in degrees, and y holds a uniform scale between 0.25 and
			// 0.4.
			coinRotScale[i] = new Vector3(Random.Range(0,360),Random.Range(0.25f,0.4f),0);
			goTr.parent = transform;
			goTr.position = Spline.InterpConstantSpeed(locCoinPath, PosArr[i], EasingType.EaseInOutQuad, true, true); 
			goTr.localScale =  new Vector3(coinRotScale[i].y,coinRotScale[i].y,coinRotScale[i].y);
			TransArr[i] = goTr;
		}
		
	}
	
	public virtual void UpdateFX () {
		for (int i=0;i < CoinPath.Length; i++) 
			locCoinPath[i] = transform.TransformPoint(CoinPath[i]);
		
		// Each coin advances 0.1 of the path per second, so a full loop takes about ten seconds.
		float SpeedMot = 0.1f * Time.deltaTime;
		
		for (int i=0;i < TransArr.Length; i++) {
			TransArr[i].position = Spline.InterpConstantSpeed(locCoinPath, PosArr[i], EasingType.EaseInOutQuad, true, true); 
			TransArr[i].LookAt(lookatCam);
			Vector3 coinRot = TransArr[i].localEulerAngles;
			// The roll is applied after LookAt: 10 degrees per index plus the coin's own random
			// offset, so neighbouring coins face at different angles.
			coinRot.z = 10 * i + coinRotScale[i].x;
			TransArr[i].localEulerAngles = coinRot;
		}
		
		for (int i=0;i < TransArr.Length; i++) {
			PosArr[i] += SpeedMot;
			// Past 0.999 a coin wraps back to the start of the path.
			if (PosArr[i] > 0.999f) PosArr[i] = 0;
		}
	}
	
	public virtual void Update () {
		UpdateFX();
	}
	#endregion
}
