/*
 * Runs the level-up screen. AnimateLevelUp shows the back plate, finds the scene components once,
 * fills the level labels and starts the objective and reward coroutines. After a delay it raises a
 * popup and sets a target of 14 dots. Unity's per-frame Update then steps the lit dots toward that
 * target, switches three stars on or off at dot thresholds, and fades and scales the reward slots.
 * CurrentDots and TrgDots link AnimateLevelUp, UpdateDots and UpdateStars. RewardObjects and
 * RewardsAnim link UpdateRewards and AnimateRewards. CheckInitialize must run before anything
 * reads LC, BD or MenuCam.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Menu_LevelUpSc : MonoBehaviour
{
    public Transform BackPlate;
    /// <summary>
    /// LC, BD, CR, OT and MenuCam are all filled together by CheckInitialize from named scene
    /// objects, so they stay null until AnimateLevelUp has run.
    /// </summary>
    private Core_LevelControlSc LC;
    private Core_BoostDataSc BD;
    private Core_CharacteReaderSc CR;
    private Core_ObjectiveTrackerSc OT;
    public Menu_ObjectiveDisplaySc[] ObjectiveDisplay;
    private PopUpControlSc PC;
    public TextMesh[] CurLevel;
    public TextMesh[] NextLevel;
    public TextMesh[] LevelRewardText;
    public GameObject RewardObj;
    /// <summary>
    /// Slot instances created by UpdateRewards. They are destroyed and the list is cleared at the
    /// start of the next UpdateRewards call, so repeated level-ups do not stack slots.
    /// </summary>
    private List<Transform> RewardObjects = new List<Transform>();
    private Camera MenuCam;
    public Transform rewardParticle;
    /// <summary>
    /// Per-slot animation state, in the same order as RewardObjects. AnimateRewards reads and
    /// advances it every frame.
    /// </summary>
    private List<AnimatedRewardObject> RewardsAnim = new List<AnimatedRewardObject>();
    /// <summary>
    /// Evaluated at each slot's Anim2 (seconds since that slot's start) to get its uniform scale.
    /// </summary>
    public AnimationCurve scaleAnim;
    /// <summary>
    /// Number of dots that should be lit. UpdateDots raises CurrentDots toward it one step at a
    /// time, but drops CurrentDots to it at once when it is lower.
    /// </summary>
    public int TrgDots;
    private int CurrentDots;
    /// <summary>
    /// Earliest Time.time at which UpdateDots may light the next dot.
    /// </summary>
    private float DorAnimTimer;
    public MeshFilter[] Dots;
    public Mesh[] DotM;
    /// <summary>
    /// Remembers which of the three stars is lit, so the mesh swap and particle burst happen only
    /// when a threshold is crossed, not on every frame.
    /// </summary>
    public bool[] StarStatus = new bool[3];
    public MeshFilter[] Stars;
    public Mesh[] StarsM;
	
    public void Start()
    {
    }

    public void Update()
    {
        // Dots are updated before stars so UpdateStars sees this frame's CurrentDots.
        UpdateDots();
        UpdateStars();
        AnimateRewards();
    }

    /// <summary>
    /// Order matters here: CheckInitialize must come before UpdateLevelStatus, which reads LC. The
    /// timeline is as follows. At 0 s the objectives and rewards coroutines start. At 0.5 s the
    /// popup is raised. At 1.0 s TrgDots becomes 14, so the dots fill in about 14 × 0.065 ≈ 0.9 s
    /// or more, depending on frame rate.
    /// </summary>
    public IEnumerator AnimateLevelUp()
    {
        BackPlate.gameObject.SetActive(true);
        CheckInitialize();
        UpdateLevelStatus();
        StartCoroutine(UpdateObjectives());
        // Resetting to 0 makes UpdateDots clear all dots and UpdateStars turn lit stars off on the
        // next frame, so the fill replays from empty.
        CurrentDots = 0;
        StartCoroutine(UpdateRewards());
        yield return new WaitForSeconds(0.5f);
        CallPopUp();
        yield return new WaitForSeconds(0.5f);
        TrgDots = 14;
    }

    /// <summary>
    /// Maps the newly reached player level to a popup id: 2→1, 3→2, 4→3, 5→8, 6→7, 7→16. Any other
    /// level raises no popup. The popup controller is looked up by name only on the first call, and
    /// LC must already be set.
    /// </summary>
    public void CallPopUp()
    {
        if (!PC)
            PC = (PopUpControlSc) GameObject.Find("PopupControl").GetComponent(typeof(PopUpControlSc));
        if (LC.PlayerLevel == 2)
            PC.CallPopUp(1);
        if (LC.PlayerLevel == 3)
            PC.CallPopUp(2);
        if (LC.PlayerLevel == 4)
            PC.CallPopUp(3);
        if (LC.PlayerLevel == 5)
            PC.CallPopUp(8);
        if (LC.PlayerLevel == 6)
            PC.CallPopUp(7);
        if (LC.PlayerLevel == 7)
            PC.CallPopUp(16);
    }

    /// <summary>
    /// LC.PlayerLevel already holds the new level, so PlayerLevel - 1 is shown as the previous one.
    /// For example, at PlayerLevel 4 the current labels read the LV_ID text plus 3, and the next
    /// labels read it plus 4. Each value is written into two labels of a pair. Index 4 carries the
    /// reached-level message.
    /// </summary>
    public void UpdateLevelStatus()
    {
        string lvPrefix = Singleton<LocalizationController>.Instance.GetStr("LV_ID") + " ";
        string levelPrefix = Singleton<LocalizationController>.Instance.GetStr("LEVEL_ID") + " ";
        string ritualsLabel = " " + Singleton<LocalizationController>.Instance.GetStr("RITUALS_ID") + ":";
        string rewardsLabel = " " + Singleton<LocalizationController>.Instance.GetStr("REWARDS_ID") + ":";
        this.CurLevel[0].text = lvPrefix + (this.LC.PlayerLevel - 1).ToString();
        this.CurLevel[1].text = lvPrefix + (this.LC.PlayerLevel - 1).ToString();
        this.NextLevel[0].text = lvPrefix + this.LC.PlayerLevel.ToString();
        this.NextLevel[1].text = lvPrefix + this.LC.PlayerLevel.ToString();
        this.LevelRewardText[0].text = levelPrefix + (this.LC.PlayerLevel - 1).ToString() + ritualsLabel;
        this.LevelRewardText[1].text = levelPrefix + (this.LC.PlayerLevel - 1).ToString() + ritualsLabel;
        this.LevelRewardText[2].text = levelPrefix + this.LC.PlayerLevel.ToString() + rewardsLabel;
        this.LevelRewardText[3].text = levelPrefix + this.LC.PlayerLevel.ToString() + rewardsLabel;
        this.LevelRewardText[4].text = Singleton<LocalizationController>.Instance.GetStr("YOU_REACHED_LEVEL") + " " + this.LC.PlayerLevel.ToString();
    }

    /// <summary>
    /// Runs in two passes over the current level's challenge tasks. The first pass shows each task
    /// at once with a progress of 0. After 0.5 s, the second pass starts each display's animated
    /// coroutine, staggered by 0.7 s per task. ObjectiveDisplay needs at least as many entries as
    /// there are tasks, or indexing throws.
    /// </summary>
    public IEnumerator UpdateObjectives()
    {
        int i;
        MainTask task;
        for (i = 0; i < LC.GetLevelData(LC.PlayerLevel).LevelChallange.tasks.Length; i++)
        {
            task = LC.GetLevelData(LC.PlayerLevel).LevelChallange.tasks[i];
            ObjectiveDisplay[i].DisplayObjective(task.GetMessage(), 0.0f, task.limmit, i);
        }
        yield return new WaitForSeconds(0.5f);
        for (i = 0; i < LC.GetLevelData(LC.PlayerLevel).LevelChallange.tasks.Length; i++)
        {
            task = LC.GetLevelData(LC.PlayerLevel).LevelChallange.tasks[i];
            StartCoroutine(ObjectiveDisplay[i].DisplayObjective(task.GetMessage(), 10000000000.0f, task.limmit, i, 1.2f));
            yield return new WaitForSeconds(0.7f);
        }
    }

    /// <summary>
    /// Only LC is checked, so all five lookups happen together once. If a named object is absent,
    /// GameObject.Find returns null and the GetComponent call throws.
    /// </summary>
    public void CheckInitialize()
    {
        if (LC)
            return;
        LC = (Core_LevelControlSc) GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
        BD = (Core_BoostDataSc) GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
        CR = (Core_CharacteReaderSc) GameObject.Find("CharacterReader").GetComponent(typeof(Core_CharacteReaderSc));
        OT = (Core_ObjectiveTrackerSc) GameObject.Find("ObjectivesTracker").GetComponent(typeof(Core_ObjectiveTrackerSc));
        MenuCam = GameObject.Find("Menu Camera").camera;
    }

    /// <summary>
    /// Removes the previous slots, waits 1 s, then turns the current level's rewards into tickets.
    /// The tickets are laid out evenly across the menu camera's width. Each slot gets its own
    /// animation record.
    /// </summary>
    public IEnumerator UpdateRewards()
    {
        int i;
        for (i = 0; i < RewardObjects.Count; i++)
            UnityEngine.Object.Destroy(RewardObjects[i].gameObject);
        RewardObjects.Clear();
        if (RewardsAnim != null)
            RewardsAnim.Clear();
        yield return new WaitForSeconds(1f);

        List<RevardTicket> tickets = new List<RevardTicket>();
        for (i = 0; i < LC.GetLevelData(LC.PlayerLevel).LevelReward.Length; i++)
        {
            LevelRewardObject rewardObj = LC.GetLevelData(LC.PlayerLevel).LevelReward[i];
            // A BoostLevel reward can expand into several tickets, one per boost returned for
            // LC.Boostlevel - 1. Their Level is 0, so the level badge stays hidden.
            if (rewardObj.Type == LevelRewardObject.ObjectType.BoostLevel)
            {
                List<BoostData> boosts = BD.GetNextLevelBoost(LC.Boostlevel - 1);
                for (int j = 0; j < boosts.Count; j++)
                {
                    RevardTicket ticket = new RevardTicket();
                    ticket.TextureS = boosts[j].BoostTexture;
                    ticket.Description = boosts[j].RewardDiscrition;
                    ticket.Level = 0;
                    tickets.Add(ticket);
                }
            }
            else if (rewardObj.Type == LevelRewardObject.ObjectType.PickUp)
            {
                RevardTicket ticket = new RevardTicket();
                LevelRewardPickUp pickUp = (LevelRewardPickUp) rewardObj;
                PickUpData pickUpData = BD.GetPickUpData(pickUp.PickupType);
                ticket.TextureS = pickUpData.GetTexture();
                ticket.Description = pickUpData.LevelDiscr[pickUpData.CurrentLevel];
                ticket.Level = pickUpData.GetLevel();
                tickets.Add(ticket);
            }
            else if (rewardObj.Type == LevelRewardObject.ObjectType.Multiplier)
            {
                RevardTicket ticket = new RevardTicket();
                PickUpData multData = BD.GetMultiplierData();
                ticket.TextureS = multData.GetTexture();
                // CurrentLevel is lowered for the two reads below, then restored at the end, so
                // after this branch it holds its starting value. The description index
                // (CurrentLevel + 1 after the decrement) equals the starting level, clamped into
                // LevelDiscr. For a starting level of 3 with five descriptions, the index is 3;
                // with three descriptions it clamps to 2.
                multData.CurrentLevel = multData.CurrentLevel - 1;
                ticket.Description = multData.LevelDiscr[Mathf.Clamp(multData.CurrentLevel + 1, 0, multData.LevelDiscr.Length - 1)];
                ticket.Level = multData.GetLevel() + 1;
                multData.CurrentLevel = multData.CurrentLevel + 1;
                tickets.Add(ticket);
            }
            else if (rewardObj.Type == LevelRewardObject.ObjectType.CollectedSoulValue)
            {
                RevardTicket ticket = new RevardTicket();
                PickUpData coinData = BD.GetCoinLevelData();
                ticket.TextureS = coinData.GetTexture();
                ticket.Description = coinData.LevelDiscr[coinData.CurrentLevel];
                ticket.Level = coinData.GetLevel();
                tickets.Add(ticket);
            }
            else if (rewardObj.Type == LevelRewardObject.ObjectType.Gems)
            {
                LevelRewardGems gems = (LevelRewardGems) rewardObj;
                RevardTicket ticket = new RevardTicket();
                PickUpData gemData = BD.GetGemRewardData();
                ticket.TextureS = gemData.GetTexture();
                // The gem count is appended after a newline inside a size tag, for example "x50"
                // when Value is 50.
                ticket.Description = Singleton<LocalizationController>.Instance.GetStr("GEMS_REWARD") + "\n<size=40>x" + gems.Value + "</size>";
                ticket.Level = gemData.GetLevel();
                tickets.Add(ticket);
            }
        }

        // halfWidth is the x coordinate of the viewport's right edge in this object's local space.
        // The tickets divide the full width into Count + 1 equal gaps. With 3 tickets and
        // halfWidth 2, step is 1, which gives x = -1, 0 and 1.
        float halfWidth = transform.InverseTransformPoint(MenuCam.ViewportToWorldPoint(new Vector3(1f, 0.0f, 0.0f))).x;
        float step = halfWidth * 2 / (1 + tickets.Count);
        for (i = 0; i < tickets.Count; i++)
        {
            Transform rewardObject = ((GameObject) UnityEngine.Object.Instantiate(RewardObj)).transform;
            RewardObjects.Add(rewardObject);
            rewardObject.parent = transform;
            rewardObject.localPosition = new Vector3(step * (i + 1) - halfWidth, 0.1f, -0.188f);
            // Slots more than 0.1 off centre are pushed a further 0.1 outward, so the example
            // becomes -1.1, 0 and 1.1. A slot within ±0.1 of centre stays where it is.
            if (rewardObject.localPosition.x > 0.1f)
            {
                Vector3 position = rewardObject.localPosition;
                position.x = rewardObject.localPosition.x + 0.1f;
                rewardObject.localPosition = position;
            }
            else if (rewardObject.localPosition.x < -0.1f)
            {
                Vector3 position = rewardObject.localPosition;
                position.x = rewardObject.localPosition.x - 0.1f;
                rewardObject.localPosition = position;
            }

            // Icons are loaded from Resources under Menu/BoostIcons/. If none is found, the slot
            // keeps the prefab's texture.
            Texture2D tex = (Texture2D) Resources.Load("Menu/BoostIcons/" + tickets[i].TextureS, typeof(Texture2D));
            if (tex)
                rewardObject.FindChild("RewardSlotRoot").renderer.material.SetTexture("_Main", tex);
            ((TextMesh) rewardObject.FindChild("ObjectiveText").GetComponent(typeof(TextMesh))).text = Singleton<LocalizationController>.Instance.GetStr(tickets[i].Description);
            ((TextMesh) rewardObject.FindChild("ObjectiveTextShadow").GetComponent(typeof(TextMesh))).text = Singleton<LocalizationController>.Instance.GetStr(tickets[i].Description);

            AnimatedRewardObject animatedReward = new AnimatedRewardObject();
            animatedReward.DiscrText = (TextMesh) rewardObject.FindChild("ObjectiveText").GetComponent(typeof(TextMesh));
            animatedReward.DiscrTextShadow = (TextMesh) rewardObject.FindChild("ObjectiveTextShadow").GetComponent(typeof(TextMesh));
            animatedReward.Root = rewardObject.FindChild("RewardSlotRoot");
            animatedReward.LevelText = (TextMesh) animatedReward.Root.FindChild("LevelText").GetComponent(typeof(TextMesh));
            animatedReward.levelBackPlate = animatedReward.Root.FindChild("LevelPlane").renderer.material;
            animatedReward.RewardTex = animatedReward.Root.renderer.material;
            // Starting at -i staggers the slots: slot i stays idle in AnimateRewards until about i
            // seconds have passed.
            animatedReward.Anim2 = -1 * i;
            // The level badge and its number are shown only for level 2 and above.
            if (tickets[i].Level > 1)
            {
                animatedReward.Root.FindChild("LevelPlane").renderer.enabled = true;
                animatedReward.LevelText.renderer.enabled = true;
                animatedReward.LevelText.text = tickets[i].Level.ToString();
            }
            else
            {
                animatedReward.Root.FindChild("LevelPlane").renderer.enabled = false;
                animatedReward.LevelText.renderer.enabled = false;
            }
            // Each slot gets its own particle instance under its root. AnimateRewards emits from
            // it once.
            Transform particle = ((Transform) UnityEngine.Object.Instantiate(rewardParticle)).transform;
            particle.parent = animatedReward.Root;
            particle.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            animatedReward.Partcles = (ParticleSystem) particle.GetComponent(typeof(ParticleSystem));
            RewardsAnim.Add(animatedReward);
        }
    }

    /// <summary>
    /// Walks RewardsAnim through the UnityScript runtime enumerator helpers. Each element is
    /// written back with UnityRuntimeServices.Update after every change. Slots whose Anim2 is still
    /// at or below zero are skipped.
    /// </summary>
    public void AnimateRewards()
    {
        IEnumerator enumerator = (IEnumerator) UnityRuntimeServices.GetEnumerator(RewardsAnim);
        while (enumerator.MoveNext())
        {
            object Current = enumerator.Current;
            if (!(Current is AnimatedRewardObject))
                Current = RuntimeServices.Coerce(Current, typeof(AnimatedRewardObject));
            AnimatedRewardObject animatedRewardObject = (AnimatedRewardObject) Current;
            animatedRewardObject.Anim2 = animatedRewardObject.Anim2 + Time.deltaTime;
            UnityRuntimeServices.Update(enumerator, animatedRewardObject);
            if (animatedRewardObject.Anim2 > 0)
            {
                // Lerping by deltaTime × 2 each frame eases Anim toward 1, closing most of the gap
                // in the first second. It then drives the text alpha, the shadow (at half alpha),
                // the level text alpha and both materials' _Blend.
                animatedRewardObject.Anim = Mathf.Lerp(animatedRewardObject.Anim, 1f, Time.deltaTime * 2);
                UnityRuntimeServices.Update(enumerator, animatedRewardObject);
                Color textColor = animatedRewardObject.DiscrText.color;
                textColor.a = animatedRewardObject.Anim;
                animatedRewardObject.DiscrText.color = textColor;
                UnityRuntimeServices.Update(enumerator, animatedRewardObject);
                Color shadowColor = animatedRewardObject.DiscrTextShadow.color;
                shadowColor.a = animatedRewardObject.Anim * 0.5f;
                animatedRewardObject.DiscrTextShadow.color = shadowColor;
                UnityRuntimeServices.Update(enumerator, animatedRewardObject);
                Color levelColor = animatedRewardObject.LevelText.color;
                levelColor.a = animatedRewardObject.Anim;
                animatedRewardObject.LevelText.color = levelColor;
                UnityRuntimeServices.Update(enumerator, animatedRewardObject);
                animatedRewardObject.levelBackPlate.SetFloat("_Blend", animatedRewardObject.Anim);
                UnityRuntimeServices.Update(enumerator, animatedRewardObject);
                animatedRewardObject.RewardTex.SetFloat("_Blend", animatedRewardObject.Anim);
                UnityRuntimeServices.Update(enumerator, animatedRewardObject);
                float scale = scaleAnim.Evaluate(animatedRewardObject.Anim2);
                UnityRuntimeServices.Update(enumerator, animatedRewardObject);
                animatedRewardObject.Root.localScale = new Vector3(scale, scale, scale);
                UnityRuntimeServices.Update(enumerator, animatedRewardObject);
                // Fires ten particles once, when the slot is 1.5 s into its animation. For slot 2
                // that is about 3.5 s after the slot was built.
                if (!animatedRewardObject.ParticlesSpawned && animatedRewardObject.Anim2 > 1.5f)
                {
                    animatedRewardObject.ParticlesSpawned = true;
                    UnityRuntimeServices.Update(enumerator, animatedRewardObject);
                    animatedRewardObject.Partcles.Emit(10);
                    UnityRuntimeServices.Update(enumerator, animatedRewardObject);
                }
            }
        }
    }

    public void DeactivateMenu()
    {
        // Only hides the back plate. Dot, star and reward state stay as they are until the next
        // AnimateLevelUp.
        BackPlate.gameObject.SetActive(false);
    }

    public void UpdateDots()
    {
        // Adds at most one dot per 0.065 s. A lit dot uses DotM[1] and an unlit one DotM[0].
        // Target counts above Dots.Length keep the counter rising, but no extra meshes change.
        if (CurrentDots < TrgDots && DorAnimTimer < Time.time)
        {
            DorAnimTimer = Time.time + 0.065f;
            if (TrgDots > CurrentDots)
                CurrentDots = CurrentDots + 1;
            for (int i = 0; i < Dots.Length; i++)
            {
                if (i < CurrentDots)
                    Dots[i].mesh = DotM[1];
                else
                    Dots[i].mesh = DotM[0];
            }
        }
        // A lowered target is applied in a single step, with all dot meshes refreshed at once.
        if (CurrentDots > TrgDots)
        {
            CurrentDots = TrgDots;
            for (int i = 0; i < Dots.Length; i++)
            {
                if (i < CurrentDots)
                    Dots[i].mesh = DotM[1];
                else
                    Dots[i].mesh = DotM[0];
            }
        }
    }

    /// <summary>
    /// Stars light at 5, 7 and 9 dots. Lighting one swaps its mesh and plays the Level_StarParticle
    /// child's particle system. Falling below a threshold only swaps the mesh back.
    /// </summary>
    public void UpdateStars()
    {
        if (CurrentDots >= 5 && !StarStatus[0])
        {
            StarStatus[0] = true;
            Stars[0].mesh = StarsM[1];
            ((ParticleSystem) Stars[0].transform.FindChild("Level_StarParticle").GetComponent(typeof(ParticleSystem))).Play();
        }
        if (CurrentDots < 5 && StarStatus[0])
        {
            StarStatus[0] = false;
            Stars[0].mesh = StarsM[0];
        }
        if (CurrentDots >= 7 && !StarStatus[1])
        {
            StarStatus[1] = true;
            Stars[1].mesh = StarsM[1];
            ((ParticleSystem) Stars[1].transform.FindChild("Level_StarParticle").GetComponent(typeof(ParticleSystem))).Play();
        }
        if (CurrentDots < 7 && StarStatus[1])
        {
            StarStatus[1] = false;
            Stars[1].mesh = StarsM[0];
        }
        if (CurrentDots >= 9 && !StarStatus[2])
        {
            StarStatus[2] = true;
            Stars[2].mesh = StarsM[1];
            ((ParticleSystem) Stars[2].transform.FindChild("Level_StarParticle").GetComponent(typeof(ParticleSystem))).Play();
        }
        if (CurrentDots < 9 && StarStatus[2])
        {
            StarStatus[2] = false;
            Stars[2].mesh = StarsM[0];
        }
    }
}
