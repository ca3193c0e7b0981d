/*
 * Tracks the current run's statistics and the player's saved totals. Other scripts raise the run
 * fields and the per-frame counters. Each Update turns these into a score, sends a per-frame
 * snapshot to the challenge system, then zeroes the per-frame counters and one-shot flags.
 * ClearSessionStats must run before a session, because it loads the score multiplier.
 * ProcessSessionStats, at the end of a run, adds the run to the saved totals, posts leaderboards
 * and achievements, and saves. Souls and gems are saved as IntEnc strings; score and distance are
 * saved as plain PlayerPrefs ints.
 */
using UnityEngine;

[System.Serializable]
public class Core_SesStatControlSc : MonoBehaviour
{
    /// <summary>
    /// Run totals; ScoreSum is recomputed from the others every frame.
    /// </summary>
    public IntEnc ScoreSum = IntEnc.IntEncZero;
    public float Bonus;
    public FloatEnc Distance = FloatEnc.FloatEncZero;
    public IntEnc Souls = IntEnc.IntEncZero;
    public IntEnc Gems = IntEnc.IntEncZero;
    public int Ressurections;
    /// <summary>
    /// Cur_ fields mirror the saved lifetime totals and currencies. UpdateCurrentStats loads them
    /// and SaveCurrentStats writes them.
    /// </summary>
    public IntEnc Cur_Score = IntEnc.IntEncZero, Cur_Distance = IntEnc.IntEncZero, Cur_Souls = IntEnc.IntEncZero, Cur_Gems = IntEnc.IntEncZero;
    public int Jumps;
    public float JumpDistance;
    public float FormTime;
    public float FormDistance;
    public float FirstCoinAtDistance;
    public bool ReachMountain;
    public bool ReachLava;
    public bool ReachSnow;
    public int MagnetSouls;
    public int ShieldUse;
    public int PickupsCollected;
    public float[] startedObjectives = new float[3];
    /// <summary>
    /// Set from the boost data in ClearSessionStats. Until then it is 0, which makes every score 0.
    /// </summary>
    private int ScoreMulti;
    private AndroidNativeReciverJs ANReciver;
    private Core_ObjectiveTrackerSc OT;
    private Core_LevelControlSc LC;
    public bool isSliding;
    public bool isJumping;
    public bool isTurn;
    public bool inForm;
    public int ActiveCharacter;
    public int CurrentBiome;
    public bool SlipStatus;
    public bool isMagnet;
    public bool isShild;
    public bool isRunNoLimit;
    public float CharacterZPos;
    /// <summary>
    /// Amounts gained since the last Update; Update reports them and resets them to 0.
    /// </summary>
    public float DistanceFrame;
    public int SoulFrame, BonusFrame;
    private Core_BoostDataSc BD;
    public int GemBoostEnchanter;
    public Core_CharacterControllerSc CC;
    public bool addGems = false;
    public ChallengeCheckers.CheckerData mChallangeData = new ChallengeCheckers.CheckerData();
    public int lastSession_Score;
    public float lastSession_Distance;
    public int lastSession_Souls;
    public virtual void Start()
    {
        Distance = 0;
        startedObjectives = new float[3];
        ANReciver = (AndroidNativeReciverJs) GameObject.Find("InAppControl").GetComponent(typeof(AndroidNativeReciverJs));
    }

    /// <summary>
    /// Souls granted for a completed rewarded video.
    /// </summary>
    public int freeSoulForVideo = 500;
    public virtual void FreePopUpVireoCallBack(bool isOk)
    {
        // Only a successful video pays out, and the new soul count is saved straight away.
        if(isOk)
        {
            Cur_Souls += freeSoulForVideo;
            Cur_Souls.SerializeStr("Player_Souls");
            ((PopUpControlSc) GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc))).CallPopUp(12);
            // The text fill waits 0.1 seconds so that the popup created by CallPopUp exists when
            // _AddText looks for it.
            Invoke("_AddText", 0.1f);
            PlayerPrefs.Save();
        }
    }

    public void VideoCallback1()
    {
        FreePopUpVireoCallBack(true);
    }

    public virtual void _AddText()
    {
        // Does nothing if the popup clone is not found.
        if(GameObject.Find("PopUpMesh_RecivedGiftSoul(Clone)"))
            ((TextMesh) ((Component) GameObject.Find("PopUpMesh_RecivedGiftSoul(Clone)").transform.FindChild("Pop_Text2")).GetComponent(typeof(TextMesh))).text = freeSoulForVideo + " " + Singleton<LocalizationController>.Instance.GetStr("SOULS_ID_IN_RECIVE_POPUP");
    }

    public virtual void Update()
    {
        // References are fetched on first use if they are not set.
        if(!LC)
            LC = (Core_LevelControlSc) GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
        if(!CC)
            CC = (Core_CharacterControllerSc) GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
        // Score = floor(ScoreMulti × (distance × 0.5 + souls × 5 + bonus)). For example,
        // multiplier 2, distance 300, 10 souls and no bonus gives 2 × (150 + 50) = 400.
        ScoreSum = Mathf.FloorToInt(ScoreMulti * ((Distance.GetValue() * 0.5f) + (Souls.GetValue() * 5) + Bonus));
        // The same formula applied only to this frame's gains and not floored, so the challenge
        // system receives score increments.
        mChallangeData.score = ScoreMulti * ((DistanceFrame * 0.5f) + (SoulFrame * 5) + BonusFrame);
        mChallangeData.distance = DistanceFrame;
        mChallangeData.collectSouls = SoulFrame;
        mChallangeData.collectPickUps = PickupsCollected;
        // These two PlayerPrefs keys act as per-frame counters: they are read here and reset to 0
        // at the end of Update.
        mChallangeData.gatherShards = PlayerPrefs.GetInt("Obj SoulShards");
        mChallangeData.isSlide = isSliding;
        mChallangeData.isTurn = isTurn;
        mChallangeData.isJump = isJumping;
        // Running means neither sliding nor jumping; animalForm is -1 outside a form.
        mChallangeData.isRun = !isSliding && !isJumping;
        mChallangeData.animalForm = (!inForm) ? (-1) : ActiveCharacter;
        mChallangeData.characterType = ActiveCharacter;
        mChallangeData.location = CurrentBiome;
        mChallangeData.isMagnet = isMagnet;
        mChallangeData.isShild = isShild;
        mChallangeData.isRunNoLimit = isRunNoLimit;
        // Location -1 marks that no session is running.
        if(!GameInfo.SessionInProgress)
            mChallangeData.location = -1;
        mChallangeData.spendSouls = (int) PlayerPrefs.GetInt("Obj BoostSpent");
        // The gem bonus is handed over once. On the first in-session frame it is sent and zeroed,
        // then addGems stays true until Pay clears it. Every other frame reports 0 gems.
        if(GameInfo.SessionInProgress && !addGems)
        {
            addGems = true;
            mChallangeData.gems = GemBoostEnchanter;
            GemBoostEnchanter = 0;
        }
        else
            mChallangeData.gems = 0;
        mChallangeData.isMonsterBehinde = SlipStatus;
        // A dead zone of ±0.08 around the centre gives side 0. Below -0.08 is side 1, and above
        // 0.08 is side -1.
        if(CharacterZPos < -0.08f)
            mChallangeData.runningSide = 1;
        else if(CharacterZPos > 0.08f)
            mChallangeData.runningSide = -1;
        else
            mChallangeData.runningSide = 0;
        // Tutorial task flags are only forwarded at player level 1 or below, and once set here
        // they stay 1.
        if(LC.PlayerLevel <= 1)
        {
            if(PlayerPrefs.GetInt("Tut_1") == 1)
                mChallangeData.tutorTask1 = 1;
            if(PlayerPrefs.GetInt("Tut_2") == 1)
                mChallangeData.tutorTask2 = 1;
            if(PlayerPrefs.GetInt("Tut_3") == 1)
                mChallangeData.tutorTask3 = 1;
        }
        mChallangeData.isDead = CC.Dead;
        Singleton<ChallengeController>.Instance.currentBiome = CurrentBiome;
        Singleton<ChallengeController>.Instance.UpdateChallange(ref mChallangeData, GameInfo.SessionInProgress);
        // Per-frame counters and one-shot flags are reset after reporting, so each such event
        // counts in a single frame.
        DistanceFrame = 0;
        SoulFrame = 0;
        BonusFrame = 0;
        PlayerPrefs.SetInt("Obj SoulShards", 0);
        PlayerPrefs.SetInt("Obj BoostSpent", 0);
        PickupsCollected = 0;
        isTurn = false;
        isShild = false;
        isRunNoLimit = false;
        isMagnet = false;
    }

    public virtual void Pay(int Souls, int Gems)
    {
        // Paying re-arms the gem hand-off in Update, and the new balances are saved at once.
        addGems = false;
        Cur_Souls -= Souls;
        Cur_Gems -= Gems;
        SaveCurrentStats();
    }

    public virtual void UpdateCurrentStats()
    {
        UpdateCurrentStats(false);
    }

    public virtual void AddGemsFromfaceBookLike(int count)
    {
        Debug.Log("+++ add 5 gems");
        Cur_Gems += count;
        SaveCurrentStats();
    }

    /// <summary>
    /// With notUpdateGems true, the in-memory Cur_Gems is kept instead of reloaded, and
    /// SaveCurrentStats then writes it back.
    /// </summary>
    public virtual void UpdateCurrentStats(bool notUpdateGems)
    {
        Cur_Score = (int) PlayerPrefs.GetInt("Global Score");
        Cur_Distance = (int) PlayerPrefs.GetInt("Global Distance");
        Cur_Souls = IntEnc.DeSerializeFromStr("Player_Souls", 0);
        if(!notUpdateGems)
            Cur_Gems = IntEnc.DeSerializeFromStr("Player_Gems", 0);
    }

    public virtual void SaveCurrentStats()
    {
        PlayerPrefs.SetInt("Global Score", Cur_Score.GetValue());
        PlayerPrefs.SetInt("Global Distance", Cur_Distance.GetValue());
        Cur_Souls.SerializeStr("Player_Souls");
        Cur_Gems.SerializeStr("Player_Gems");
        PlayerPrefs.Save();
    }

    public virtual void GamePlayServiceProcess()
    {
        if(!LC)
            LC = (Core_LevelControlSc) GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
        // Every threshold at or below the current level is reported on each call. Level 30, for
        // example, reports 2, 5, 10, 15 and 25 again every time.
        if(LC.PlayerLevel >= 2)
            ((AndroidNativeReciverJs) ANReciver).ReportAchivement("ACHIEVEMENT_ID_LEVEL_2");
        if(LC.PlayerLevel >= 5)
            ((AndroidNativeReciverJs) ANReciver).ReportAchivement("ACHIEVEMENT_ID_LEVEL_5");
        if(LC.PlayerLevel >= 10)
            ((AndroidNativeReciverJs) ANReciver).ReportAchivement("ACHIEVEMENT_ID_LEVEL_10");
        if(LC.PlayerLevel >= 15)
            ((AndroidNativeReciverJs) ANReciver).ReportAchivement("ACHIEVEMENT_ID_LEVEL_15");
        if(LC.PlayerLevel >= 25)
            ((AndroidNativeReciverJs) ANReciver).ReportAchivement("ACHIEVEMENT_ID_LEVEL_25");
        if(LC.PlayerLevel >= 50)
            ((AndroidNativeReciverJs) ANReciver).ReportAchivement("ACHIEVEMENT_ID_LEVEL_50");
        if(LC.PlayerLevel >= 75)
            ((AndroidNativeReciverJs) ANReciver).ReportAchivement("ACHIEVEMENT_ID_LEVEL_75");
        if(LC.PlayerLevel >= 100)
            ((AndroidNativeReciverJs) ANReciver).ReportAchivement("ACHIEVEMENT_ID_LEVEL_100");
        // The biome flags are cleared by ClearSessionStats, so only biomes reached in this run are
        // reported.
        if(ReachMountain)
            ((AndroidNativeReciverJs) ANReciver).ReportAchivement("ACHIEVEMENT_ID_REACH_MOUNTAIN");
        if(ReachLava)
            ((AndroidNativeReciverJs) ANReciver).ReportAchivement("ACHIEVEMENT_ID_REACH_LAVA");
        if(ReachSnow)
            ((AndroidNativeReciverJs) ANReciver).ReportAchivement("ACHIEVEMENT_ID_REACH_SNOW");
    }

    public virtual void ProcessSessionStats()
    {
        // Totals are reloaded first so the run is added to the saved values, while gems keep their
        // in-memory value.
        UpdateCurrentStats(true);
        Cur_Score += ScoreSum.GetValue();
        Cur_Distance += Distance.GetValue();
        Cur_Souls += Souls.GetValue();
        // Leaderboards get only this run's score and floored distance, and only when signed in to
        // the game service.
        if(ANReciver.gameServiceSigned)
        {
            ((AndroidNativeReciverJs) ANReciver).CommitScoreTo_ScoreBoard(ScoreSum.GetValue());
            ((AndroidNativeReciverJs) ANReciver).CommitDistanceTo_DistanceBoard(Mathf.FloorToInt(Distance.GetValue()));
        }
        GamePlayServiceProcess();
        // The lastSession_ copies keep the run results after ClearSessionStats zeroes the run
        // fields.
        lastSession_Score = ScoreSum.GetValue();
        lastSession_Souls = Souls.GetValue();
        lastSession_Distance = Distance.GetValue();
        SaveCurrentStats();
    }

    public virtual void LevelUpClear()
    {
        // Resets the saved objective progress, then clears the run stats.
        PlayerPrefs.SetInt("Obj BoostSpent", 0);
        PlayerPrefs.SetInt("Obj SoulShards", 0);
        PlayerPrefs.SetInt("Obj Reached Magma", 0);
        PlayerPrefs.SetFloat("Obj Form", 0.0f);
        PlayerPrefs.SetInt("Obj MagmaRitual", 0);
        PlayerPrefs.SetInt("Obj RunWithBoughtCharacter", 0);
        PlayerPrefs.SetInt("Obj_1", 0);
        PlayerPrefs.SetInt("Obj_2", 0);
        PlayerPrefs.SetInt("Obj_3", 0);
        ClearSessionStats();
    }

    public virtual void ClearSessionStats()
    {
        if(!BD)
            BD = (Core_BoostDataSc) GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
        // The multiplier is reloaded each time the run stats are cleared.
        ScoreMulti = BD.GetPickUpPower(5);
        ScoreSum = 0;
        Bonus = 0;
        Distance = 0;
        Souls = 0;
        Gems = 0;
        Jumps = 0;
        JumpDistance = 0;
        FormTime = 0;
        FormDistance = 0;
        FirstCoinAtDistance = 0;
        MagnetSouls = 0;
        ShieldUse = 0;
        Ressurections = 0;
        PickupsCollected = 0;
        ReachMountain = false;
        ReachLava = false;
        ReachSnow = false;
        if(!OT)
            OT = (Core_ObjectiveTrackerSc) GameObject.Find("ObjectivesTracker").GetComponent(typeof(Core_ObjectiveTrackerSc));
        if(!LC)
            LC = (Core_LevelControlSc) GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
    }

    public virtual void Main()
    {
    }
}
