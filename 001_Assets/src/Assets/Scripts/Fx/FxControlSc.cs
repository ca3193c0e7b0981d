/*
 * Finds three effect anchor bones in the current character rig and in the Morf rig, then reports
 * where effects should sit. ScanRig clears both anchor sets, refreshes FxColor and FxScale from
 * the active character's data, and walks each rig recursively, filling slots by bone name. A set
 * is marked usable only when all three of its slots were filled. GetAnchorPos and GetAnchorRot
 * choose the character or Morf set from the character controller's state, and the effect scripts
 * under this object read them every frame. ScanRig must run before those getters can return
 * anchors, because ScanRig also finds the controller.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FxControlSc : MonoBehaviour {
	#region Constructor
	public FxControlSc () {
		// Each array has three slots: index 0 is the body and indices 1 and 2 are the left and
		// right limb anchors, as CheckNameForAnchore assigns them.
		AnchorsChar = new Transform[3];
		AnchorsMorf = new Transform[3];
	}
	#endregion
	
	#region Variables
	private Transform[] AnchorsChar;
	private Transform[] AnchorsMorf;
	/// <summary>
	/// Set true only after a scan has filled all three slots of the matching array.
	/// </summary>
	private bool AnchorsCharScan;
	private bool AnchorsMorfScan;
	private Core_CharacterSubSc CS;
	private Core_CharacterControllerSc CC;
	private Core_CharacteReaderSc CR;
	
	public Color FxColor;
	public float FxScale;
	#endregion
	
	#region Functions
	public virtual Color GetFxColor () {
		// The reader is looked up lazily, so these getters work even before ScanRig. The value
		// comes from the CharacterData entry at the reader's ActiveChar index.
		if (!CR) CR = (Core_CharacteReaderSc)GameObject.Find("CharacterReader").GetComponent(typeof(Core_CharacteReaderSc));
		return CR.CharacterData[CR.ActiveChar].FxColor;
	}
	
	public virtual float GetFxScale () {
		if (!CR) CR = (Core_CharacteReaderSc)GameObject.Find("CharacterReader").GetComponent(typeof(Core_CharacteReaderSc));
		return CR.CharacterData[CR.ActiveChar].FxScale;
	}
	
	public virtual Vector3 GetAnchorPos(int trgAnchore) {
		Vector3 tmpVec3;
		// With no controller found yet, the method returns (0, -1000, 0).
		if (CC) {
			// The character set is used when the controller is not Morfed or ActiveBoostTime is
			// near zero. The Morf set is used otherwise, or when the character set is unusable.
			// For example, Morfed with ActiveBoostTime 0 picks the character set; not Morfed with
			// a boost of 2 also picks the character set.
			if (AnchorsCharScan && (!CC.Morfed || CC.ActiveBoostTime < 0.001f)) 
				tmpVec3 = AnchorsChar[trgAnchore].position;
			else if (AnchorsMorfScan && (CC.Morfed || CC.ActiveBoostTime > 0)) 
				tmpVec3 = AnchorsMorf[trgAnchore].position;
			else 
				tmpVec3 = new Vector3(0,-1000,0);
		} else
			tmpVec3 = new Vector3(0,-1000,0);
		return tmpVec3;
	}
	
	public virtual Vector3 GetAnchorRot(int trgAnchore) {
		Vector3 tmpVec3;
		if (CC) {
			// Uses the same choice as GetAnchorPos, and falls back to zero rotation.
			if (AnchorsCharScan && (!CC.Morfed || CC.ActiveBoostTime < 0.001f)) 
				tmpVec3 = AnchorsChar[trgAnchore].eulerAngles;
			else if (AnchorsMorfScan && (CC.Morfed || CC.ActiveBoostTime > 0)) 
				tmpVec3 = AnchorsMorf[trgAnchore].eulerAngles;
			else 
				tmpVec3 = new Vector3(0,0,0);
		} else
			tmpVec3 = new Vector3(0,0,0);
		return tmpVec3;
	}
	
	public virtual void ScanRig (Transform CharRigRoot, Transform MorfRigRoot) {
		if (!CS) CS = (Core_CharacterSubSc)GameObject.Find("CharacterSubController").GetComponent(typeof(Core_CharacterSubSc));
		if (!CC) CC = (Core_CharacterControllerSc)GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
		AnchorsCharScan = false;
		AnchorsMorfScan = false;
		
		FxColor = GetFxColor ();
		FxScale = GetFxScale ();
		
		// Old anchors are cleared so that a bone missing from the new rig can't linger from the
		// previous rig.
		for (int i=0;i < AnchorsChar.Length; i++) 
			AnchorsChar[i] = null;
		for (int i=0;i < AnchorsMorf.Length; i++) 
			AnchorsMorf[i] = null;
		
		if (CharRigRoot) {
			// Every descendant of the root is checked, and a later bone with a matching name
			// overwrites an earlier one.
			TraverseHierarchy(CharRigRoot, true); 
			bool scanAnch = false;
			for (int i=0;i < AnchorsChar.Length; i++) {
				// Any empty slot leaves the set unusable and logs an error.
				if (!AnchorsChar[i]) {
					scanAnch = true;
					break;
				}
			}
			if (!scanAnch) AnchorsCharScan = true;
			else Debug.LogError("FxContainer: Insufficient anchor points in current Character rig.");
		} else
			Debug.LogError("FxContainer: Charater Transfrm is Null.");
		
		if (MorfRigRoot) {
			TraverseHierarchy(MorfRigRoot, false);  
			bool scanAnch = false;
			for (int i=0;i < AnchorsMorf.Length; i++) {
				if (!AnchorsMorf[i]) {
					scanAnch = true;
					break;
				}
			}
			if (!scanAnch) AnchorsMorfScan = true;
			else Debug.LogError("FxContainer: Insufficient anchor points in current Morf rig.");
		} else
			Debug.LogError("FxContainer: Morf Transfrm is Null.");
		
	}
	
	public virtual void TraverseHierarchy (Transform root, bool isChar) {
		Transform child;
		// The walk is depth-first over all descendants; the root itself is never checked.
		IEnumerator enumerator = root.GetEnumerator();
		while (enumerator.MoveNext()){
			child = (Transform)enumerator.Current;
			CheckNameForAnchore(child, isChar);
			TraverseHierarchy(child, isChar);
		}
	}
	
	public virtual void CheckNameForAnchore (Transform bone, bool isChar) {
		var BoneName = bone.name;
		string NameWithOutGm = null;
		// A prefixed name also matches by its second colon-separated part, written with
		// underscores. For example, "Rig:Base_HumanSpine4" fills slot 0.
		string[] splitedStr = bone.name.Split(':');
		if (splitedStr.Length > 1)
			NameWithOutGm = splitedStr[1];
			
		if (isChar) {
			if (BoneName == "Base HumanSpine4" || 
				!string.IsNullOrEmpty(NameWithOutGm) && NameWithOutGm == "Base_HumanSpine4") 
				AnchorsChar[0] = bone;
			else if (BoneName == "Base HumanLDigit11" || 
					 !string.IsNullOrEmpty(NameWithOutGm) && NameWithOutGm == "Base_HumanLDigit11") 
				AnchorsChar[1] = bone;
			else if (BoneName == "Base HumanRDigit11" || 
					 !string.IsNullOrEmpty(NameWithOutGm) && NameWithOutGm == "Base_HumanRDigit11") 
				AnchorsChar[2] = bone;
		} else {
			//						   DOG				PANTHER		 	    HORSE		 	    BF				         LION				    HUMAN					CAT
			if      (BoneName == "DogSpine3"   			|| BoneName == "PantherSpine3" 		|| BoneName == "Horse001Spine3"	|| BoneName == "bigfoot-bones-41" 	|| BoneName == "lion-bones-45" 	 	|| BoneName == "Base HumanSpine3" 		|| BoneName == "CATRigSpine3") 		AnchorsMorf[0] = bone; // BODY
			else if (BoneName == "DogLLegDigit01" 	    || BoneName == "PantherLLegDigit01"   || BoneName == "Horse001LRearHoof" || BoneName == "bigfoot-bones-49"   || BoneName == "lion-bones-13"	|| BoneName == "Base HumanLDigit11"	    || BoneName == "CATRigTail3") 		AnchorsMorf[1] = bone; // LEG1
			else if (BoneName == "DogRLegDigit01" 	    || BoneName == "PantherRLegDigit01"   || BoneName == "Horse001RRearHoof" || BoneName == "bigfoot-bones-45"   || BoneName == "lion-bones-37"	|| BoneName == "Base HumanRDigit11"	    || BoneName == "CATRigTail4") 		AnchorsMorf[2] = bone; // LEG2
		}
	}
	#endregion
}
