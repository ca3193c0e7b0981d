/*
 * Lights a pyramid display in proportion to souls collected against SoulsBalance. Each frame,
 * AnimStatus is the current souls value divided by SoulsBalance. Outside a session, whenever the
 * status changes, glow lines switch on in proportion to it and diamond objects appear at fixed
 * thresholds. Every frame, each glow line eases its _Blend toward a pulsing level or toward zero.
 */
using UnityEngine;
[System.Serializable]
public class PiramidFx : MonoBehaviour {
	
	#region Constructor
	public PiramidFx () {
		// Starting at -1 makes a first status of 0 still count as a change.
		LastStatus = -1;
	}
	#endregion
	
	#region Variables
	public Renderer[] GlowLines;
	public GameObject[] Dimonds;
	public int SoulsBalance;
	private bool[] GlowLinesSwitch;
	private float[] GlowLinesAnim;
	public float AnimStatus;
	private float LastStatus;
	
	private Core_SesStatControlSc SST;
	#endregion
	#region MonoBehaviour Functions
	public virtual void Start () {
		GlowLinesSwitch = new bool[GlowLines.Length];
		GlowLinesAnim = new float[GlowLines.Length];
		SST = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
	}
	
	public virtual void Update () {
		// A SoulsBalance of zero gives 0 instead of dividing by zero.
		if (SST.Cur_Souls != 0 && SoulsBalance != 0)
			AnimStatus = (float)SST.Cur_Souls.GetValue() / SoulsBalance;
		else 
			AnimStatus = 0;
		
		if (!GameInfo.SessionInProgress){
			if (AnimStatus != LastStatus) {
				LastStatus = AnimStatus;
				
				int Snum = 0;
				float Step = 1f / GlowLinesSwitch.Length;
				foreach (bool item in GlowLinesSwitch) {
					if (Snum * Step + 0.01f > AnimStatus) 
						GlowLinesSwitch[Snum] =	false;
					else 
						GlowLinesSwitch[Snum] =	true;
					Snum += 1;
				}
				
				// Dimonds needs seven entries: pairs appear above 0.13, 0.52 and 0.89, and the
				// last one only above 0.99.
				if (AnimStatus > 0.13f) {	Dimonds[0].SetActive(true);	Dimonds[1].SetActive(true); }
				else {						 Dimonds[0].SetActive(false);  Dimonds[1].SetActive(false); }
				
				if (AnimStatus > 0.52f) {	Dimonds[2].SetActive(true);	Dimonds[3].SetActive(true); }
				else {						 Dimonds[2].SetActive(false);  Dimonds[3].SetActive(false); }
				
				if (AnimStatus > 0.89f) {	Dimonds[4].SetActive(true);	Dimonds[5].SetActive(true); }
				else {						 Dimonds[4].SetActive(false);  Dimonds[5].SetActive(false); }
				
				if (AnimStatus > 0.99f) 	Dimonds[6].SetActive(true);
				else						Dimonds[6].SetActive(false);
			}
			
			int i = 0;
			foreach (Renderer GlLine in GlowLines) {
				// Lit lines pulse between 0.45 and 0.6, and unlit lines fade four times faster
				// than lit lines approach their level.
				if (GlowLinesSwitch[i]) 					
					GlowLinesAnim[i] = Mathf.Lerp(GlowLinesAnim[i], 0.6f - Mathf.PingPong(Time.time * 0.3f, 0.15f), Time.deltaTime ); 
				else	
					GlowLinesAnim[i] = Mathf.Lerp(GlowLinesAnim[i], 0, Time.deltaTime * 4 );
				if (GlowLinesAnim[i] > 0.001f && !GlLine.enabled) 	GlLine.enabled = true;
				if (GlowLinesAnim[i] < 0.001f && GlLine.enabled) 	GlLine.enabled = false;
				if (!(GlowLinesAnim[i] <= 0.001f))						GlLine.material.SetFloat("_Blend", GlowLinesAnim[i]);
				i += 1;
			}
		}
	}
	#endregion
}
