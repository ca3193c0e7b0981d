/*
 * Runs the game's in-app purchase flow and a time-limited special deal. Update polls connectivity
 * every four seconds, and the first verified connection starts IniInApp, which sends the product
 * ids to the billing component by BroadcastMessage. The store's product data then comes back
 * through ReciveList_Android and fills LoadedInAppList and CharactersInApp. BuyInApp waits on
 * transactionResult, which ResivedTransaction and TransactionFaild set. CunsumeInApp grants gems,
 * souls or characters and clears InAppLock. The special deal's end time is kept in SPlayerPrefs so
 * it survives restarts.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnitySplitForce;

[Serializable]
public class Core_InAppControlSc : MonoBehaviour {
	public bool InAppReady = false;
	
	//********** Predefined IAP List **********//
	public List<InAppEntry> PredefinedInAppList;
	/// <summary>
	/// Store-backed entries, sorted by Value in ascending order; the indices from
	/// GetClosestToValue, GetMoreThenValue and BuyInApp point into this list.
	/// </summary>
	public List<InAppEntry> LoadedInAppList;
	/// <summary>
	/// Rebuilt from the store's "char" products on each received product list; indices passed with
	/// character=true point here.
	/// </summary>
	public List<InAppEntry> CharactersInApp;
	private Core_SesStatControlSc SSC;
	private Core_CharacteReaderSc CR;
	private PopUpControlSc PopC;
	
	//********** Special Deal Items **********//
	public int specSouls=7000;
	/// <summary>
	/// Gems, souls and character index granted by the StartUp deal; specCharID is a zero-based
	/// position in CR.CharacterData.
	/// </summary>
	public int specGems=20;
	public int specCharID=2;
	public bool isStartUp = false;
	
	//********** Special Deal Timer **********//
	
	public Type currDate = typeof(DateTime);
	public DateTime endDate;
	
	public int specialDealHours=72;
	/// <summary>
	/// Hours after the deal's start before it is offered: with 72 and 2, it shows once 70 or fewer
	/// hours remain.
	/// </summary>
	public int specialDealDelay=0;
	
	//********** Connecton Data **********//
	
	public bool connectionEstablished;
	private InternetReachabilityVerifier IRV;
	/// <summary>
	/// Stops a new ConnectionUpdate from starting while an earlier one is still waiting on the
	/// verifier.
	/// </summary>
	private bool connUpdateLock = false;
	private GameObject AndroidGroup;
	/// <summary>
	/// Time.time at which Update may start the next connectivity check.
	/// </summary>
	private float cuCallTimer;
	
	//********** In APP Data **********//
	
	public bool resiveLock = false;
	
	/// <summary>
	/// Set while a purchase is in progress, and cleared on failure in BuyInApp or at the end of
	/// CunsumeInApp.
	/// </summary>
	public bool InAppLock = false;
	/// <summary>
	/// Purchase state: -100 while waiting, 1 on success, 2 on failure, and reset to 0 once BuyInApp
	/// finishes.
	/// </summary>
	public int transactionResult=0;
	
	//********** Sub Menu **********//
	
	public Menu_SubMenuSc SubM;
	public Transform soulParticle;
	public Transform gemsParticle;
	public Camera MainCam;
	
	//********** Rewarded Video Data **********//
	public bool RVActive = true;
	public int freeGems=1;
	public GameObject SceneControlObj;
	public virtual void LoadSpecialTimer(){
		// Runs once per instance; later calls keep the endDate already loaded.
		if (isStartUp==true) return;
		isStartUp=true;
		
		DateTime currDate = DateTime.Now;
		// On first launch the end time is set 72 hours ahead and saved as a string; later launches
		// parse that string back.
		if(SPlayerPrefs.GetInt("EndDateSetted",0)==0){
			SPlayerPrefs.SetInt("EndDateSetted",1);
			endDate = currDate.AddHours(72);
			SPlayerPrefs.SetString("EndTimeSU",endDate.ToString());
			PlayerPrefs.Save();
		}else{
			// If the key is missing, the fallback of now makes the deal count as already expired.
			var savedDate = SPlayerPrefs.GetString("EndTimeSU",currDate.ToString());
			endDate = Convert.ToDateTime(savedDate);
		}
	}
	
	public virtual bool IsSpecialInApp (){
		if(isStartUp==false)LoadSpecialTimer();
		if(SPlayerPrefs.GetInt("IsSpecBuy",0)==1)return false;
		var currDate = DateTime.Now;
		var elapsed = endDate-currDate;
		// The deal is open only while 0 < remaining <= specialDealHours - specialDealDelay. With
		// 72 and 0, 10 hours left gives true and -1 hours gives false.
		bool state = !(elapsed.TotalHours>(specialDealHours-specialDealDelay));
		if(state==true) {
			state = elapsed.TotalHours>0;
		}
		return state;
	}
	
	public virtual object GetSpecialTime (){
		if(isStartUp==false)LoadSpecialTimer();
		// After the deal is bought this returns the boolean false instead of a time string, so
		// callers get an object of either type.
		if(SPlayerPrefs.GetInt("IsSpecBuy",0)==1)return false;
		var currDate = DateTime.Now;
		var elapsed = endDate-currDate;
		int hours = (int)elapsed.TotalHours;
		// Pads to two digits: 5h 3m 7s remaining gives "05:03:07", and hours above 99 keep all
		// their digits.
		string hoursStr = (hours<=9 ? "0" : "")+hours;
		string minutesStr = ""+elapsed.Minutes.ToString();
		if(minutesStr.Length<=1) minutesStr = "0"+minutesStr;
		string secondsStr = ""+elapsed.Seconds.ToString();
		if(secondsStr.Length<=1) secondsStr = "0"+secondsStr;
		return hoursStr+":"+minutesStr+":"+secondsStr;
	}
	
	public virtual void SplitforceInitialised(bool SFiniFailed,System.Collections.Hashtable SFiniHash){
	}
	
	public virtual IEnumerator ConnectionUpdate (){
		if(connUpdateLock==false){
			connUpdateLock=true;
			IRV.status = InternetReachabilityVerifier.Status.PendingVerification;
			// The status was just reset to pending, so this waits frame by frame until the
			// verifier reports a result.
			while(IRV.status == InternetReachabilityVerifier.Status.PendingVerification) {yield return null;}
			if(connectionEstablished==true && IRV.status == InternetReachabilityVerifier.Status.Error){
				connectionEstablished = false;
				Debug.Log("Internet Connecion: Lost.");
			}
			// Billing is set up again on every change from lost to verified, not just the first
			// time.
			if(connectionEstablished==false && IRV.status == InternetReachabilityVerifier.Status.NetVerified){
				connectionEstablished = true;
				Debug.Log("Internet Connecion: Established.");
				StartCoroutine(IniInApp());
			}
			connUpdateLock=false;
		}
	}
	
	public virtual void Start (){
		CR = (Core_CharacteReaderSc)GameObject.Find("CharacterReader").GetComponent(typeof(Core_CharacteReaderSc));
		PopC = (PopUpControlSc)GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc));
		AndroidGroup = GameObject.Find("AndroidNative");
		IRV = (InternetReachabilityVerifier)transform.GetComponent(typeof(InternetReachabilityVerifier));
		IRV.status = InternetReachabilityVerifier.Status.PendingVerification;
	}
	
	public virtual void Update(){
		// Starts a connectivity check at most once every four seconds; connUpdateLock also guards
		// against overlap.
		if(cuCallTimer<Time.time){
			cuCallTimer=Time.time+4.0f;
			StartCoroutine(ConnectionUpdate());
		}
	}
	
	public virtual IEnumerator IniInApp(){
		InAppReady = false;
		LoadSpecialTimer();
		
		string request = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		
		List<String> isr = new List<String>();
		foreach(InAppEntry isa in PredefinedInAppList){
			// Ids of two characters or fewer are treated as unset and are not sent to billing.
			if(isa.AndroidReferenceId.Length>2){
				isr.Add(isa.AndroidReferenceId);
			}
		}
		
		var c = 0;
		var s = CR.CharacterData.Length;
		while(c<s){
			if(CR.CharacterData[c].AndroidInAppRefrence.Length>2){
				isr.Add(CR.CharacterData[c].AndroidInAppRefrence);
			}
			c++;
		}
		// BroadcastMessage reaches components on this object and its children, so the billing
		// component is expected there.
		gameObject.BroadcastMessage("inBroadcast_ReciveBillingList",isr);
		gameObject.BroadcastMessage("inBroadcast_initBilling",request);
		// Waits one second after starting billing before the analytics setup, whose callback is
		// empty.
		yield return new WaitForSeconds(1);
		
		Debug.Log("Internet Connecion: Retrieving product Data.");
		SFManager.Instance.initCallback = SplitforceInitialised;
		SFManager.Init("YOUR_SPLITFORCE_APP_ID","YOUR_SPLITFORCE_API_KEY");
	}
	
	public virtual void ReciveList_Android (List<GoogleProductTemplate> recivedList){
		// Drops a product list that arrives while the previous one is still being processed.
		if(resiveLock==false){
			resiveLock=true;
			
			LoadedInAppList.Clear();
			CharactersInApp.Clear();
			Debug.Log("Product Data Recived:");
			foreach(GoogleProductTemplate dataDescription in recivedList){
				InAppType trgType = default(InAppType);
				// The SKU prefix before the first '_' picks the type, so "gems_100" maps to Gems.
				// An unknown prefix leaves default(InAppType).
				var prodType = dataDescription.SKU.Split("_"[0])[0];
				if(prodType == "gems")trgType=InAppType.Gems;
				if(prodType == "soul")trgType=InAppType.Souls;
				if(prodType == "char")trgType=InAppType.Character;
				switch(trgType){
				case InAppType.Gems:
				case InAppType.Souls:
				case InAppType.StartUp:
					InAppEntry trgIae=null;
					// Only SKUs that match a predefined entry go into LoadedInAppList, because the
					// Value used for sorting and granting comes from that entry.
					foreach(InAppEntry rData in PredefinedInAppList){
						if(rData.AndroidReferenceId==dataDescription.SKU){
							trgIae = rData;
							break;
						}
					}
					if(trgIae==null){
						Debug.Log("No predifined inApp entry was found for "+dataDescription.title);
						continue;
					}
					// InAppEntry is a reference type, so these assignments change the predefined
					// entry itself rather than a copy.
					var trgIap=trgIae;
					trgIap.Description = dataDescription.title;
					trgIap.SubDescription = dataDescription.description;
					trgIap.DisplayPrice = dataDescription.price;
					// Removes the game-name suffix the store appends to product titles.
					trgIap.Description = trgIap.Description.Replace("(Spirit Run)","");
					LoadedInAppList.Add(trgIap);
					
					break;
				}
				// Characters get a fresh entry straight from store data, with no predefined match
				// needed.
				if(trgType==InAppType.Character){
					var nPDataEnt = new InAppEntry();
					nPDataEnt.Description = dataDescription.title;
					nPDataEnt.SubDescription = dataDescription.description;
					nPDataEnt.DisplayPrice = dataDescription.price;
					nPDataEnt.AndroidReferenceId = dataDescription.SKU;
					nPDataEnt.AmazonReferenceId = dataDescription.SKU;
					nPDataEnt.Type = trgType;
					CharactersInApp.Add(nPDataEnt);
				}
			}
			
			LoadedInAppList.Sort(this.InAppSort);
			InAppReady = true;
			resiveLock=false;
		}
	}
	
	public virtual int InAppSort (InAppEntry value1, InAppEntry value2){
		// Sorts ascending by Value: 100 against 500 gives -1, equal values give 0.
		return value1.Value <= value2.Value ? (value1.Value != value2.Value ? -1 : 0) : 1;
	}
	
	/// <summary>
	/// Returns the LoadedInAppList index of the smallest Value at or above trgValue for the given
	/// type, or -100 if none. For values 100, 500 and 1200 with target 300, it returns the index of
	/// 500.
	/// </summary>
	public virtual int GetClosestToValue(int trgValue,InAppType trgType){
		Debug.Log("Trying to find inapp with value: "+trgValue+ " type : "+trgType);
		int currInappId=-100;
		var currId=0;
		foreach(InAppEntry rCurrEntry in LoadedInAppList){
			if(rCurrEntry.Type==trgType && rCurrEntry.Value>=trgValue){
				if(currInappId!=-100){
					if(LoadedInAppList[currInappId].Value > rCurrEntry.Value) currInappId=currId;
				}else{
					currInappId = currId; 
				}
			}
			currId+=1;
		}
		return currInappId;
	}
	
	/// <summary>
	/// Like GetClosestToValue but strictly greater: target 500 skips 500 and gives 1200.
	/// </summary>
	public virtual int GetMoreThenValue(int trgValue,InAppType trgType){
		Debug.Log("Trying to find inap with more then value: "+trgValue+ " type : "+trgType);
		int currInappId=-100;
		var currId=0;
		foreach(InAppEntry rCurrEntry in LoadedInAppList){
			if(rCurrEntry.Type==trgType && rCurrEntry.Value>trgValue){
				if(currInappId!=-100){
					if(LoadedInAppList[currInappId].Value > rCurrEntry.Value) currInappId=currId;
				}else{
					currInappId = currId; 
				}
			}
			currId+=1;
		}
		return currInappId;
	}
	
	public virtual void BuyInApp (int index){
		StartCoroutine(BuyInApp(index,false));
	}
	
	public virtual IEnumerator BuyInApp (int index, bool character){
		
		List<InAppEntry> trgList=null;
		
		if(character==false) {
			trgList=LoadedInAppList;
		}else{
			trgList=CharactersInApp;
		}
		
		Debug.Log("InnApp Requested : "+trgList[index].Description);
		InAppLock=true;
		
		if(trgList[index].Type==InAppType.Gems || trgList[index].Type==InAppType.Souls || trgList[index].Type==InAppType.Character || trgList[index].Type==InAppType.StartUp)gameObject.BroadcastMessage("inBroadcast_Purchase",trgList[index].AndroidReferenceId);
		
		// -100 marks a pending purchase, which the purchase callbacks turn into 1 or 2.
		transactionResult=-100;
		PopC.CallPopUp(4);
		var timeout = 0.0f;
		while(transactionResult==-100){
			yield return null;
			timeout+=Time.deltaTime;
			// After six seconds the wait ends as a failure. A success that arrives later counts as
			// unexpected in TransactionFaild but is still granted by ResivedTransaction.
			if(timeout>6.0f) TransactionFaild();
		}
		StartCoroutine(PopC.ClosePopUp());
		// On success InAppLock stays set until CunsumeInApp clears it.
		if(transactionResult==1){
			Debug.Log("Transaction Successfull, proceeding to consume InApp");
		}
		if(transactionResult==2){
			InAppLock=false;
			Debug.Log("Transaction Failed");
		}
		transactionResult=0;
	}
	
	public virtual void TransactionFaild (){
		// Only changes the result while a purchase is pending.
		if(transactionResult==-100){
			transactionResult = 2;
		}else { Debug.Log("Recived failed transaction result when not expected.");}
	}
	
	public virtual void TransactionFaild (String error){
		if(transactionResult==-100){
			transactionResult = 2;
		}else { Debug.Log("Recived failed transaction result when not expected.");}
	}
	
	/// <summary>
	/// Handles a list of already-owned purchases; buyAny=false means only StartUp items not yet
	/// marked "r_"+SKU are granted here.
	/// </summary>
	public virtual void CunsumeRecivedTransactions (List<GooglePurchaseTemplate> recivedList){
		foreach(GooglePurchaseTemplate dataDescription in recivedList){
			ResivedTransaction(dataDescription,false);
		}
	}
	
	public virtual void ResivedTransaction(GooglePurchaseTemplate transaction){
		ResivedTransaction(transaction,true);
	}
	/// <summary>
	/// Matches the SKU against LoadedInAppList first, and if absent against CharactersInApp.
	/// </summary>
	public virtual void ResivedTransaction(GooglePurchaseTemplate transaction,bool buyAny){
		if(transactionResult==-100){
			transactionResult = 1;
		}
		Debug.Log("Android transaction resived:"+transaction.SKU);
		int currInappId=-100;
		var currId=0;
		foreach(InAppEntry rCurrEntry in LoadedInAppList){
			if(rCurrEntry.AndroidReferenceId==transaction.SKU){
				currInappId = currId;
				break;
			}
			currId+=1;
		}
		if(currInappId!=-100){
			// A direct purchase always grants. A replayed StartUp grants only once, tracked by the
			// "r_"+SKU flag.
			if(buyAny==true || (LoadedInAppList[currInappId].Type==InAppType.StartUp && SPlayerPrefs.GetInt("r_"+transaction.SKU,0)==0)){
				SPlayerPrefs.SetInt("r_"+transaction.SKU,1);
				CunsumeInApp(currInappId);
				// Tells billing to consume the SKU so it can be bought again; the character path
				// below does not send this.
				gameObject.BroadcastMessage("inBroadcast_Consume",transaction.SKU);
			}
		}else{
			currId=0;
			foreach(InAppEntry rCurrEntry in CharactersInApp){
				if(rCurrEntry.AndroidReferenceId==transaction.SKU){
					currInappId = currId;
					break;
				}
				currId+=1;
			}
			if(currInappId!=-100)CunsumeInApp(currInappId,true);else Debug.LogError("Transaction Error: Unable to find productIdentifier in InAppList and CharacterInApp");
		}
	}
	
	public virtual void CunsumeInApp (int Index){
		CunsumeInApp(Index,false);
	}
	
	public virtual void SpawnParricle (Transform menuParticles){
		if (!MainCam) MainCam = GameObject.Find("Main Camera").camera;
		// The particle spawns at the bottom-right corner of the viewport and flies to a point 0.25
		// above the player.
		var tmpGOsE1 = (Transform)UnityEngine.Object.Instantiate(menuParticles,MainCam.ViewportToWorldPoint(new Vector3(1,0,0.1f)),menuParticles.rotation);
		MenuSoulParticleFx scTmpGOsE1 = (MenuSoulParticleFx)tmpGOsE1.GetComponent(typeof(MenuSoulParticleFx));
		
		scTmpGOsE1.StartParticle(MainCam.ViewportToWorldPoint(new Vector3(1,0,0.1f)),GameInfo.PlayerT.position+new Vector3(0,0.25f,0));
	}
	public virtual void SpawnGemParricle (){
		SpawnParricle(gemsParticle);
	}
	public virtual void SpawnSoulParricle (){
		SpawnParricle(soulParticle);
	}
	
	public virtual void CunsumeInApp (int Index, bool character){
		// Looks up SceneControl on first use so the stats refresh at the end works.
		if(!SSC)SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
		
		InAppEntry currData = null;
		if(character==false) {
			currData = LoadedInAppList[Index];
		}else{
			currData = CharactersInApp[Index];
		}
		Character unlockC=null;
		if(currData.Type==InAppType.Gems){
			// Three particle bursts staggered over 0.8 seconds as visual feedback.
			Invoke("SpawnGemParricle",0.0f);
			Invoke("SpawnGemParricle",0.35f);
			Invoke("SpawnGemParricle",0.8f);
			var gems=(IntEnc)null;
			gems = IntEnc.DeSerializeFromStr("Player_Gems",0);
			// Balances are read, increased and written back through IntEnc under the same key.
			gems+=(IntEnc)currData.Value;
			gems.SerializeStr("Player_Gems");
			PlayerPrefs.Save();
		Debug.Log("InApp Consumed. InApp Value: "+currData.Value+" Gems.");
		}
		if(currData.Type==InAppType.Souls){
			Invoke("SpawnSoulParricle",0.0f);
			Invoke("SpawnSoulParricle",0.35f);
			Invoke("SpawnSoulParricle",0.8f);
			
			var souls=(IntEnc)null;
			souls = IntEnc.DeSerializeFromStr("Player_Souls",0);
			souls+=(IntEnc)currData.Value;
			souls.SerializeStr("Player_Souls");
			PlayerPrefs.Save();
			Debug.Log("InApp Consumed. InApp Value: "+currData.Value+" Souls.");
		}
		if(currData.Type==InAppType.StartUp){
			Invoke("SpawnGemParricle",0.0f);
			Invoke("SpawnGemParricle",0.35f);
			Invoke("SpawnGemParricle",0.8f);
			var souls=(IntEnc)null;
			souls = IntEnc.DeSerializeFromStr("Player_Souls",0);
			souls+=(IntEnc)specSouls;
			souls.SerializeStr("Player_Souls");
			
			var gems=(IntEnc)null;
			gems = IntEnc.DeSerializeFromStr("Player_Gems",0);
			gems+=(IntEnc)specGems;
			gems.SerializeStr("Player_Gems");
			var currCh=0;
			// Takes the character at position specCharID: currCh is compared before it increments,
			// so 2 selects the third entry.
			foreach(Character rCharacter in CR.CharacterData){
				if(currCh++==specCharID){
					unlockC = rCharacter;
					break;
				}
			}
			// Unlocks if either the Name key or the IOSName key is still unset, and then sets
			// both.
			if(unlockC!=null && (PlayerPrefs.GetInt("Char_"+unlockC.Name,0)==0 || PlayerPrefs.GetInt("Char_"+unlockC.IOSName,0)==0)){
				PlayerPrefs.SetInt("Char_"+unlockC.Name,1);
				PlayerPrefs.SetInt("Char_"+unlockC.IOSName,1);
				PlayerPrefs.Save();
				StartCoroutine(GameInfo.MainMenu.BuyCharacterAnim());
				unlockC.Bought = true;
				Debug.Log("InApp Consumed. Chaeracter Unlocked: "+unlockC.Name);
			}
			else Debug.Log("Unable to find Character refrence from "+currData.ReferenceId);
			
			// Marks the deal as bought, which makes IsSpecialInApp return false and GetSpecialTime
			// return false.
			SPlayerPrefs.SetInt("IsSpecBuy",1);
			SPlayerPrefs.SetInt("r_"+currData.ReferenceId,1);
			PlayerPrefs.Save();
			Debug.Log("InApp Consumed. InApp Value: "+currData.Value+" Souls.");
		}
		
		if(currData.Type==InAppType.Character){
			foreach(Character rCharacter in CR.CharacterData){
				if(rCharacter.AndroidInAppRefrence == currData.AndroidReferenceId){
					unlockC = rCharacter;
					break;
				}
			}
			if(unlockC!=null && (PlayerPrefs.GetInt("Char_"+unlockC.Name,0)==0 || PlayerPrefs.GetInt("Char_"+unlockC.IOSName,0)==0)){
				PlayerPrefs.SetInt("Char_"+unlockC.Name,1);
				PlayerPrefs.SetInt("Char_"+unlockC.IOSName,1);
				PlayerPrefs.Save();
				StartCoroutine(GameInfo.MainMenu.BuyCharacterAnim());
				unlockC.Bought = true;
				Debug.Log("InApp Consumed. Chaeracter Unlocked: "+unlockC.Name);
			}
			else Debug.Log("Unable to find Character refrence from "+currData.ReferenceId);
		}
		
		// Refreshes the displayed stats and releases the purchase lock for every item type.
		SSC.UpdateCurrentStats();
		InAppLock=false;
	}
	
	public virtual void SetRVActive (bool trgState){
		RVActive = trgState;
		
	}
	
	public virtual void FreePopUpOfferCallBack(){
		PopC.CallPopUp(11);
		// Waits 0.1 seconds so the popup's cloned mesh exists before its text is set.
		Invoke("_AddText",0.10f);
	}
	
	public virtual void _AddText(){
		if(GameObject.Find("PopUpMesh_RecivedGiftGem(Clone)"))((TextMesh)GameObject.Find("PopUpMesh_RecivedGiftGem(Clone)").transform.FindChild("Pop_Text2").GetComponent(typeof(TextMesh))).text=freeGems.ToString()+" "+Singleton<LocalizationController>.Instance.GetStr("GEMS_ID_IN_RECIVE_POPUP");
	}
	
	/// <summary>
	/// trgGems is a running total; only the increase over the stored "SS Gems" is added. With 5
	/// stored and 8 received, 3 gems are granted and 8 is saved.
	/// </summary>
	public virtual void UpdateSSGems(int trgGems){
		var prev=PlayerPrefs.GetInt("SS Gems");
		if(prev<trgGems){
			IntEnc gems=(IntEnc)null;
			gems = IntEnc.DeSerializeFromStr("Player_Gems",0);
			gems+=(IntEnc)(trgGems-prev);
			gems.SerializeStr("Player_Gems");
			PlayerPrefs.SetInt("SS Gems",trgGems);
			PlayerPrefs.Save();
			if(!SSC)SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
			SSC.UpdateCurrentStats();
			Debug.Log("Supersonic Award Consumed. Award Value: "+trgGems+" Gems.");
		}
	}
	
	public virtual void Main (){
	}
	
	/// <summary>
	/// Uses SSC, so InitSSC, CunsumeInApp or UpdateSSGems must have set it first.
	/// </summary>
	public void VideoCallback (){
		Debug.Log("+++ get 5 gems");
		SSC.AddGemsFromfaceBookLike(1);
		FreePopUpOfferCallBack();
	}
	public void InitSSC (){
		SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
	}
}
