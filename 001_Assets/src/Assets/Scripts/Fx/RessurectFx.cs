/*
 * Bursts particles from the bones of whichever rig is animating, coloured with the shared effect
 * colour. Animate picks the character or Morf mesh by comparing the sub-controller's AnimTrg with
 * CharacterAnim. It then walks that mesh's hierarchy and emits a still particle at each bone three
 * or more levels below the root, smaller and shorter-lived the deeper the bone. Setting teststart
 * triggers one run from Update.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RessurectFx : MonoBehaviour {
	#region Constructor
	#endregion
	
	#region Variables
	private ParticleSystem.Particle PrefParticle;
	private ParticleSystem MyParticleSys;
	private Core_CharacteReaderSc CR;
	private Color pColor;
	private FxControlSc FX;
	
	public bool teststart;
	private Core_CharacterSubSc CS;
	#endregion
	#region MonoBehaviour Functions
	public virtual void Start () {
		FX = (FxControlSc)transform.parent.GetComponent(typeof(FxControlSc));
		MyParticleSys = (ParticleSystem)transform.FindChild("Particle System").GetComponent(typeof(ParticleSystem));
		if (!CR) CR = (Core_CharacteReaderSc)GameObject.Find("CharacterReader").GetComponent(typeof(Core_CharacteReaderSc));
		PrefParticle = new ParticleSystem.Particle();
		// The start colour is read once here. Emitted particles instead read FX.FxColor each time,
		// so a later ScanRig reaches them.
		MyParticleSys.startColor = FX.FxColor;
	}
	
	public virtual void Update () {
		if (teststart) {
			teststart = false;
			Animate();
		}
	}
	#endregion
	#region Coroutine Functions
	public virtual void Animate () {
		if (!CS) CS = (Core_CharacterSubSc)GameObject.Find("CharacterSubController").GetComponent(typeof(Core_CharacterSubSc));
		if (CS.AnimTrg == CS.CharacterAnim) 	TraverseHierarchy(CS.CharacterMesh); 
		else									TraverseHierarchy(CS.MorfMesh);
	}
	
	public virtual void TraverseHierarchy (Transform root) {
		TraverseHierarchy(root, 0);
	}
	
	public virtual void TraverseHierarchy (Transform root, int depth) {
		Transform child;
		IEnumerator enumerator = root.GetEnumerator();
		while (enumerator.MoveNext()){
			child = (Transform)enumerator.Current;
			// The root's direct children are at depth 0, so only bones at depth 2 and deeper emit.
			// At depth 3, size drops by 0.03 and lifetime by 0.3 seconds.
			if (depth > 1) {
				MyParticleSys.Emit(child.position, Vector3.zero, MyParticleSys.startSize - depth * 0.01f, MyParticleSys.startLifetime - depth* 0.1f, FX.FxColor);																
			}
			TraverseHierarchy(child, depth + 1);
		}
	}
	#endregion
}
