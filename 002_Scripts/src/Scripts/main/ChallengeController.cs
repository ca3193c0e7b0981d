/*
 * Builds, tracks and saves a three-task challenge for each difficulty level of a runner game.
 * LoadTasks fills the pools of random main tasks and subtasks, the per-level reward table and a
 * map of predefined challenges. BuildNextChallenge then either uses a predefined set or draws
 * three tasks through MakeMainTasks, and caches the result by level. During play, UpdateChallange
 * passes each frame's CheckerData through FillCheckerData into running totals and per-subtask
 * buckets, then lets each task check itself. Serrialize and DeSerialize write and rebuild the
 * current challenge and the recent-task history in player prefs; DeSerialize indexes the pools, so
 * LoadTasks must run first.
 */
using System;
using System.Collections.Generic;
using static ChallengeCheckers;
using UnityEngine;

public class ChallengeController : Singleton<ChallengeController>
{
    /// <summary>
    /// Evaluated at diff / Challenge.LVL_TO_GROWFACTOR in BuildNextChallenge; the result is the
    /// probability that MakeMainTasks tries to attach a subtask.
    /// </summary>
    public AnimationCurve subTaskChanceFactor;

    /// <summary>
    /// Evaluated on the same diff / LVL_TO_GROWFACTOR scale; the result is the probability that a
    /// generated task counts across sessions instead of per session.
    /// </summary>
    public AnimationCurve globalTaskChanceFactor;

    /// <summary>
    /// LoadTasks reads entries 0 through 5, so the array needs at least six curves; entry 5 is
    /// shared by the shard, jump and slide tasks.
    /// </summary>
    public AnimationCurve[] challengeGrovFactors;

    /// <summary>
    /// Running totals of every frame's data, summed by FillCheckerData and reset to
    /// EmptyCheckerData by RestartData.
    /// </summary>
    public CheckerData challengeData;

    /// <summary>
    /// Task slot that a rewarded skip completes; DefaultRewardCallBack clamps it into 0..2 before
    /// using it.
    /// </summary>
    public int currentChallengeSkipID;

    public DateTime dateToStartCheckBtn;

    /// <summary>
    /// Reward sets indexed by the shifted difficulty; LoadTasks adds 26 entries, so levels 0 to 25
    /// come from here and MakeReward generates the rest.
    /// </summary>
    public List<RewardInfo[]> rewardInfo = new List<RewardInfo[]>();

    /// <summary>
    /// Holds a CheckerData array per subtask type; slot 0 collects condition-only data, and slots 0
    /// to 2 collect data that matches the subtask value of the task in that cell.
    /// </summary>
    public SubHelper subHelper;

    public int currentBiome = -1;

    /// <summary>
    /// Pool of main tasks that can be picked at random. MakeMainTasks draws from it, and
    /// DeSerialize looks up saved tasks by their position in it.
    /// </summary>
    private List<MainTask> tasks = new List<MainTask>();

    /// <summary>
    /// Pool of subtasks; DeSerialize restores a saved subtask by its position here, so the order
    /// set in LoadTasks must stay stable between saves.
    /// </summary>
    private List<SubTask> subTasks = new List<SubTask>();

    /// <summary>
    /// Maps MainTask.index to the subtasks whose type is not in that task's ignoredSubTask list;
    /// MakeMainTasks chooses subtasks only from this list.
    /// </summary>
    private Dictionary<int, List<SubTask>> subTasksFormainTask = new Dictionary<int, List<SubTask>>();

    /// <summary>
    /// Active challenge. BuildNextChallenge replaces it only with a higher difficulty, while
    /// DeSerialize replaces it unconditionally.
    /// </summary>
    public Challenge challenge { get; private set; }

    /// <summary>
    /// Cached from subTaskChanceFactor at the start of each non-predefined build, before the three
    /// MakeMainTasks calls read it.
    /// </summary>
    private float chanceToGetSubTask;

    /// <summary>
    /// Cached from globalTaskChanceFactor alongside chanceToGetSubTask, for use by MakeMainTasks.
    /// </summary>
    private float chanceToBeGlobalTask;

    /// <summary>
    /// Challenges keyed by shifted difficulty. A hit in BuildNextChallenge returns the stored
    /// challenge without generating a new one.
    /// </summary>
    private Dictionary<int, Challenge> savedChallenges = new Dictionary<int, Challenge>();

    /// <summary>
    /// Sliding history of generated tasks, capped at six entries by MakeMainTasks, that steers
    /// later picks away from repeats; it is also saved and restored.
    /// </summary>
    private List<PrevTaskInfo> prevTasks = new List<PrevTaskInfo>();

    /// <summary>
    /// The three tutorial tasks that make up predefined challenge 0.
    /// </summary>
    private MainTask[] tutors = new MainTask[3];

    /// <summary>
    /// Fixed challenge templates keyed by shifted difficulty; only keys with all three tasks set
    /// are used whole, and the others supply just their first task.
    /// </summary>
    private Dictionary<int, PredefChallange> predefChallenge = new Dictionary<int, PredefChallange>();

    /// <summary>
    /// Flat curve with value 1 at both keys 0 and 1, passed to fixed tasks where random tasks get a
    /// challengeGrovFactors curve.
    /// </summary>
    private AnimationCurve tutorCurve = new AnimationCurve();

    /// <summary>
    /// Cached result of GameObject.Find so the scene search runs only once.
    /// </summary>
    private GameObject gameGui;

    /// <summary>
    /// Jump state from the previous frame, so a held jump input is counted once.
    /// </summary>
    private bool isJumping;

    private bool isSliding;

    /// <summary>
    /// Seconds of the current slide, accumulated from Time.deltaTime while isSliding is set.
    /// </summary>
    private float slideTime;

    /// <summary>
    /// Localization keys for short land names, indexed by land number; index 0 has no name.
    /// </summary>
    private string[] landShorts;

    private void OnGUI()
    {
    }

    /// <summary>
    /// Sets up the subtask buckets and pools, then restores any saved challenge; DeSerialize only
    /// runs when a previous Serrialize left the challengeSaved flag at 1.
    /// </summary>
    public override void AfterInitInstance()
    {
        challengeData = default(CheckerData);
        subHelper = new SubHelper();
        // Must be filled before LoadTasks, because MakeRitchLandForm reads landShorts while the
        // predefined challenges are built.
        landShorts = new string[] { null, "Wooden", "Mountain", "Lava", "Snow" };
        // Fills the tasks and subTasks pools that DeSerialize indexes into, so it has to come
        // before DeSerialize.
        LoadTasks();
        if (SPlayerPrefs.GetInt("challengeSaved", 0) == 1)
        {
            DeSerialize();
        }
    }

    private void Awake()
    {
        InitInstance();
    }

    private void Start()
    {
        TestNotify();
    }

    /// <summary>
    /// Clears pending notifications, asks for notification permission from the second session on,
    /// and schedules a lock-screen notification whose text is picked from localized strings.
    /// </summary>
    private void TestNotify()
    {
        Singleton<Notification>.Instance.ClearNotification();
        int sessionCount = PlayerPrefs.GetInt("SessionCount", 0);
        if (sessionCount >= 2)
        {
            Singleton<Notification>.Instance.RequestForLocalNotify();
        }
        List<string> notifyTexts = new List<string>();
        // NOTIFY_COUNT is a localized string; int.Parse throws if it is not a plain integer, and
        // the keys NOTIFY_1 through NOTIFY_n are then read in order.
        int lockNotifyCount = int.Parse(Singleton<LocalizationController>.Instance.GetStr("NOTIFY_COUNT"));
        for (int i = 1; i <= lockNotifyCount; i++)
        {
            string str = Singleton<LocalizationController>.Instance.GetStr("NOTIFY_" + i);
            notifyTexts.Add(str);
        }
        Singleton<Notification>.Instance.SetLockRandomStr(notifyTexts.ToArray());
        Singleton<Notification>.Instance.SetLockNotifyDelay(172800000L);
        Singleton<Notification>.Instance.SheduleOnLockNotification("Spirit Run", "Spirit Run", "Spirit Run", 7000, 10);
    }

    /// <summary>
    /// Starts a new challenge at the given caller difficulty: it zeroes the overall totals and
    /// every subtask bucket, builds or fetches the challenge, and saves it.
    /// </summary>
    public void RestartData(int difficulty)
    {
        challengeData = EmptyCheckerData;
        // subData holds arrays, so writing into cellData changes the stored buckets in place.
        foreach (KeyValuePair<SubTask.Type, CheckerData[]> subDatum in subHelper.subData)
        {
            CheckerData[] cellData = subDatum.Value;
            for (int i = 0; i < cellData.Length; i++)
            {
                cellData[i] = EmptyCheckerData;
            }
        }
        // BuildNextChallenge subtracts 2, so a caller difficulty of 2 selects predefined challenge
        // 0.
        BuildNextChallenge(difficulty);
        Serrialize();
    }

    /// <summary>
    /// Handler for the rewarded skip. On success the chosen slot counts as done: its counter is
    /// raised to the limit, it is marked completed and skipped, the GUI is notified, and the state
    /// is saved.
    /// </summary>
    public void DefaultRewardCallBack(bool isOk)
    {
        if (isOk)
        {
            // Clamping keeps the index inside the three task slots; for example a skip ID of 5
            // completes slot 2 and -1 completes slot 0.
            int taskIndex = Mathf.Clamp(currentChallengeSkipID, 0, 2);
            challenge.tasks[taskIndex].counter = challenge.tasks[taskIndex].limmit;
            challenge.tasks[taskIndex].isCompleted = true;
            challenge.isSkiped[taskIndex] = 1;
            if (!gameGui)
            {
                gameGui = GameObject.Find("GameGui");
            }
            gameGui.SendMessage("EndRewardedCallback");
            Singleton<ChallengeController>.Instance.Serrialize();
        }
    }

    /// <summary>
    /// Used by DeSerialize to give earlier levels a task-less challenge that only carries that
    /// level's rewards. It uses the table entry for diff, or a single multiplier if the table is
    /// too short.
    /// </summary>
    private Challenge BuildEmptyChallengeWithReward(int diff)
    {
        RewardInfo[] rewards = ((diff < rewardInfo.Count) ? rewardInfo[diff] : new RewardInfo[1]
        {
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1)
        });
        Challenge challenge = new Challenge(diff, rewards);
        // An existing entry is left untouched, but the caller still gets the new, uncached
        // instance.
        if (!savedChallenges.ContainsKey(diff))
        {
            savedChallenges.Add(diff, challenge);
        }
        return challenge;
    }

    /// <summary>
    /// Returns the challenge for a caller difficulty, building and caching it on first use; it
    /// makes the result current only if that raises the active difficulty.
    /// </summary>
    public Challenge BuildNextChallenge(int diff)
    {
        // Caller difficulties are offset by 2 from the keys used by savedChallenges,
        // predefChallenge and rewardInfo.
        diff -= 2;
        Challenge nextChallenge = null;
        if (savedChallenges.TryGetValue(diff, out nextChallenge))
        {
            return nextChallenge;
        }
        bool isPredefined = false;
        MainTask mainTask = null;
        MainTask mainTask2 = null;
        MainTask mainTask3 = null;
        PredefChallange predef;
        // Each template task is copied and given its predefined limit, session mode and cell, so
        // tasks are not shared with the template.
        if (predefChallenge.TryGetValue(diff, out predef))
        {
            nextChallenge = predef.challange;
            mainTask = (nextChallenge.task1 != null) ? new MainTask(nextChallenge.task1) : null;
            mainTask2 = (nextChallenge.task2 != null) ? new MainTask(nextChallenge.task2) : null;
            mainTask3 = (nextChallenge.task3 != null) ? new MainTask(nextChallenge.task3) : null;
            // This writes into the template object itself, which is then also the object returned
            // and cached when all three tasks exist.
            nextChallenge.difficulty = diff;
            if (mainTask != null)
            {
                mainTask.ClearTmpData();
                mainTask.cell = 0;
                mainTask.limmit = predef.task1Limit;
                mainTask.isLimmitBuilded = true;
                mainTask.isPerSession = predef.isperSession1;
            }
            if (mainTask2 != null)
            {
                mainTask2.ClearTmpData();
                mainTask2.cell = 1;
                mainTask2.limmit = predef.task2Limit;
                mainTask2.isLimmitBuilded = true;
                mainTask2.isPerSession = predef.isperSession2;
            }
            if (mainTask3 != null)
            {
                mainTask3.ClearTmpData();
                mainTask3.cell = 2;
                mainTask3.limmit = predef.task3Limit;
                mainTask3.isLimmitBuilded = true;
                mainTask3.isPerSession = predef.isperSession3;
            }
            // Only a template with all three tasks is used as is. Partial templates (for example
            // key 14, which has only its first task) keep that task in slot 0, while the other
            // slots are filled at random below.
            if (mainTask != null && mainTask2 != null && mainTask3 != null)
            {
                isPredefined = true;
                nextChallenge.task1 = mainTask;
                nextChallenge.task2 = mainTask2;
                nextChallenge.task3 = mainTask3;
                MainTask[] predefTasks = new MainTask[3];
                predefTasks[0] = mainTask;
                predefTasks[1] = mainTask2;
                predefTasks[2] = mainTask3;
                nextChallenge.tasks = predefTasks;
            }
        }
        // For a partial template the existing predefined task is kept, and rewards come from
        // MakeReward, not from the template; for example caller difficulty 16 gives key 14 with a
        // souls-at-death task limited to 10, plus two random tasks and rewardInfo[14].
        if (!isPredefined)
        {
            chanceToGetSubTask = subTaskChanceFactor.Evaluate((float)diff / Challenge.LVL_TO_GROWFACTOR);
            chanceToBeGlobalTask = globalTaskChanceFactor.Evaluate((float)diff / Challenge.LVL_TO_GROWFACTOR);
            if (mainTask == null)
            {
                mainTask = MakeMainTasks(diff);
            }
            if (mainTask2 == null)
            {
                mainTask2 = MakeMainTasks(diff);
            }
            if (mainTask3 == null)
            {
                mainTask3 = MakeMainTasks(diff);
            }
            RewardInfo[] rewards = MakeReward(diff);
            nextChallenge = new Challenge(diff, mainTask, mainTask2, mainTask3, rewards);
        }
        // A rebuild of an earlier level never replaces a more advanced active challenge.
        if (challenge == null || challenge.difficulty < nextChallenge.difficulty)
        {
            challenge = nextChallenge;
            Serrialize();
        }
        // The key cannot be present here, because the lookup at the top already missed, so Add
        // does not throw.
        savedChallenges.Add(diff, nextChallenge);
        return nextChallenge;
    }

    /// <summary>
    /// Draws one main task for a random challenge. It favours high-chance tasks, avoids repeating
    /// recent types, attaches and varies a subtask within difficulty bounds, randomizes the session
    /// mode, and records the result in prevTasks.
    /// </summary>
    private MainTask MakeMainTasks(int diff)
    {
        // One roll is shared by every retry: a task is accepted once its chance is at least the
        // roll, with up to three redraws; after that the last draw is kept even if it fails. For
        // example, pick-up (0.4) against a roll of 0.7 forces a redraw.
        float roll = UnityEngine.Random.Range(0f, 1f);
        int index = UnityEngine.Random.Range(0, tasks.Count);
        MainTask task = tasks[index];
        for (int i = 0; i < 3; i++)
        {
            if (task.chance >= roll)
            {
                break;
            }
            index = UnityEngine.Random.Range(0, tasks.Count);
            task = tasks[index];
        }
        int attempts = 0;
        // Up to ten passes compare the pick against the last three history entries; each type
        // match moves to the next pool index, wrapping to 0, and the pass is repeated.
        while (true)
        {
            if (++attempts > 10)
            {
                break;
            }
            bool isRepeatFree = true;
            for (int j = prevTasks.Count - 1; j > prevTasks.Count - 1 - 3 && j >= 0; j--)
            {
                PrevTaskInfo prevTaskInfo = prevTasks[j];
                if (task.type == prevTaskInfo.taskType)
                {
                    isRepeatFree = false;
                    if (++index >= tasks.Count)
                    {
                        index = 0;
                    }
                    task = tasks[index];
                }
            }
            if (isRepeatFree)
            {
                break;
            }
        }
        // Works on a copy so that per-challenge changes never touch the pooled template.
        task = new MainTask(task);
        List<SubTask> candidateSubTasks = subTasksFormainTask[task.index];
        // The range includes Count, and that value means no subtask, so with 4 candidates index 4
        // leaves the slot empty.
        int subTaskIndex = UnityEngine.Random.Range(0, candidateSubTasks.Count + 1);
        // A task marked isAlwaysTotal is never per session; otherwise it becomes global when the
        // random value is at or below chanceToBeGlobalTask.
        task.isPerSession = !task.isAlwaysTotal && !(UnityEngine.Random.Range(0f, 1f) <= chanceToBeGlobalTask);
        if (UnityEngine.Random.Range(0f, 1f) <= chanceToGetSubTask)
        {
            if (candidateSubTasks.Count > 0)
            {
                task.subTask = (subTaskIndex != candidateSubTasks.Count) ? candidateSubTasks[subTaskIndex] : null;
            }
            int minDifficulty = -1;
            int maxDifficulty = -1;
            if (task.subTask != null)
            {
                minDifficulty = task.subTask.minDifficulty;
                maxDifficulty = task.subTask.maxDifficulty;
            }
            // The bounds are exclusive: the monster subtask (minimum 14) is dropped at difficulty
            // 14 and kept at 15, and the side subtask (maximum 70) is dropped at 70.
            if ((minDifficulty > -1 && diff <= minDifficulty) || (maxDifficulty > -1 && diff >= maxDifficulty))
            {
                task.subTask = null;
            }
        }
        int subAttempts = 0;
        // Up to ten passes check every history entry except the newest, and only once the history
        // holds more than three. For a same-type entry, a repeated subtype or a subtask outside
        // its bounds moves subTaskIndex to the next candidate, with Count meaning none.
        while (true)
        {
            if (++subAttempts > 10)
            {
                break;
            }
            bool isSubRepeatFree = true;
            for (int k = 0; k < prevTasks.Count - 1 && prevTasks.Count > 3; k++)
            {
                PrevTaskInfo prevTaskInfo = prevTasks[k];
                if (task.type == prevTaskInfo.taskType)
                {
                    // A missing subtask is compared as TYPE_SUB_INVALID, so a bare task after a
                    // bare task of the same type also moves on to a subtask, provided candidates
                    // exist.
                    SubTask.Type subType = (task.subTask == null) ? SubTask.Type.TYPE_SUB_INVALID : task.subTask.type;
                    int minDifficulty = -1;
                    int maxDifficulty = -1;
                    if (task.subTask != null)
                    {
                        minDifficulty = task.subTask.minDifficulty;
                        maxDifficulty = task.subTask.maxDifficulty;
                    }
                    if ((subType == prevTaskInfo.subType && candidateSubTasks.Count > 0) || (minDifficulty > -1 && diff <= minDifficulty) || (maxDifficulty > -1 && diff >= maxDifficulty))
                    {
                        isSubRepeatFree = false;
                        if (++subTaskIndex > candidateSubTasks.Count)
                        {
                            subTaskIndex = 0;
                        }
                        task.subTask = (subTaskIndex != candidateSubTasks.Count) ? candidateSubTasks[subTaskIndex] : null;
                    }
                    // If the session mode equals that entry's, it is flipped: always when a
                    // subtask is attached, with probability 0.5 when there is none.
                    if (UnityEngine.Random.Range(0f, 1f) <= ((task.subTask == null) ? 0.5f : 1f) && task.isPerSession == prevTaskInfo.isPerSession)
                    {
                        task.isPerSession = !prevTaskInfo.isPerSession;
                    }
                }
            }
            if (isSubRepeatFree)
            {
                break;
            }
        }
        // The flips above may have set per-session mode, so tasks marked isAlwaysTotal are forced
        // back to totals here.
        if (task.isAlwaysTotal)
        {
            task.isPerSession = false;
        }
        if (task.subTask != null)
        {
            // The pooled subtask is copied before MakeRandomValue gives it a value for this
            // difficulty, so the pool keeps its defaults.
            task.subTask = task.subTask.Copy();
            task.subTask.MakeRandomValue(diff);
        }
        prevTasks.Add(new PrevTaskInfo(task.type, (task.subTask == null) ? SubTask.Type.TYPE_SUB_INVALID : task.subTask.type, task.isPerSession));
        // Keeps only the six newest entries, which is the window both repeat checks read.
        if (prevTasks.Count > 6)
        {
            prevTasks.RemoveAt(0);
        }
        return task;
    }

    /// <summary>
    /// Uses the fixed table up to index 25. Above that, odd difficulties give gems plus a
    /// multiplier and even ones only a multiplier: 27 gives both, 26 only the multiplier.
    /// </summary>
    private RewardInfo[] MakeReward(int diff)
    {
        if (diff < rewardInfo.Count)
        {
            return rewardInfo[diff];
        }
        RewardInfo[] result = null;
        if ((diff + 1) % 2 == 0 && diff > 25)
        {
            result = new RewardInfo[2]
            {
                new RewardInfo(RewardInfo.Type.REWARD_Gems, 1, 1),
                new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1)
            };
        }
        else
        {
            result = new RewardInfo[1]
            {
                new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1)
            };
        }
        return result;
    }

    /// <summary>
    /// Per-frame entry point: it folds currentData into the totals and buckets, lets the three
    /// tasks update, then empties currentData. The caller's counters are therefore deltas since the
    /// last call, and its flags must be set again every frame.
    /// </summary>
    public void UpdateChallange(ref CheckerData currentData, bool sessionInProgress)
    {
        if (challenge != null)
        {
            FillCheckerData(ref currentData, sessionInProgress);
            challenge.task1.CheckTask();
            challenge.task2.CheckTask();
            challenge.task3.CheckTask();
            currentData = EmptyCheckerData;
        }
    }

    /// <summary>
    /// Commits the challenge's temporary progress before RestartData resets all accumulated data
    /// and moves on to the given caller difficulty.
    /// </summary>
    public void UpdateAndClearData(int diff)
    {
        challenge.UpdateTmpData();
        RestartData(diff);
    }

    /// <summary>
    /// Drops the challenge's temporary progress and resets the GemBoosterPOP_after preference to 0.
    /// </summary>
    public void ClearTmpData()
    {
        challenge.ClearTmpData();
        PlayerPrefs.SetInt("GemBoosterPOP_after", 0);
    }

    /// <summary>
    /// Adds one frame of gameplay data to the overall totals and to the subtask buckets of the
    /// current challenge, deriving jump and slide counts from input edges and adding up time spent
    /// in locations from 1 upward.
    /// </summary>
    public void FillCheckerData(ref CheckerData currentData, bool sessionInProgress)
    {
        // Cells are reassigned on every call so that _setToSubData always routes task1, task2 and
        // task3 into bucket slots 0, 1 and 2.
        challenge.task1.cell = 0;
        challenge.task2.cell = 1;
        challenge.task3.cell = 2;
        challengeData.tutorTask1 += currentData.tutorTask1;
        challengeData.tutorTask2 += currentData.tutorTask2;
        challengeData.tutorTask3 += currentData.tutorTask3;
        // Animal form is overwritten rather than summed, so the totals keep the latest form.
        challengeData.animalForm = currentData.animalForm;
        if (challenge == null)
        {
            return;
        }
        if (sessionInProgress)
        {
            // A jump is counted on the frame isJump turns on; it must turn off before another jump
            // counts.
            if (!isJumping && currentData.isJump)
            {
                isJumping = true;
                currentData.jumps++;
            }
            else if (!currentData.isJump)
            {
                isJumping = false;
            }
            // A slide held without a break ends after more than 0.6 s, and the check below then
            // counts it again. A continuous 1.3 s slide therefore counts as three: at the start,
            // after about 0.6 s and after about 1.2 s.
            if (isSliding)
            {
                slideTime += Time.deltaTime;
                if (slideTime > 0.6f)
                {
                    isSliding = false;
                }
            }
            if (!isSliding && currentData.isSlide)
            {
                slideTime = 0f;
                isSliding = true;
                currentData.slides++;
            }
            else if (!currentData.isSlide)
            {
                isSliding = false;
            }
            // Time is added only for location 1 and above, so location 0 never builds up
            // spendTime.
            if (currentData.location >= 1)
            {
                currentData.spendTime += Time.deltaTime;
            }
        }
        if (currentData.isDead)
        {
            // On death the souls collected so far become the souls-at-death value for this frame.
            currentData.soulWhileDead = currentData.collectSouls;
        }
        // Jump and slide increments happen before this Add, so both the totals and the buckets
        // below include them.
        challengeData.Add(ref currentData);
        if (currentData.isRun)
        {
            // Subtasks that depend only on a condition feed bucket slot 0 whenever the condition
            // holds, whatever the task slot.
            subHelper.subData[SubTask.Type.TYPE_SUB_RUN][0].Add(ref currentData);
        }
        if (currentData.isJump)
        {
            subHelper.subData[SubTask.Type.TYPE_SUB_JUMP][0].Add(ref currentData);
        }
        if (currentData.isSlide)
        {
            subHelper.subData[SubTask.Type.TYPE_SUB_SLIDE][0].Add(ref currentData);
        }
        if (currentData.isTurn)
        {
            subHelper.subData[SubTask.Type.TYPE_SUB_TURN][0].Add(ref currentData);
        }
        // Any form above -1 feeds the any-form bucket; the specific-form bucket is fed only for a
        // task whose subtask value equals this form.
        if (currentData.animalForm > -1)
        {
            subHelper.subData[SubTask.Type.TYPE_SUB_ANY_ANIM_FORM][0].Add(ref currentData);
            _setToSubData(ref currentData, currentData.animalForm, challenge.task1, SubTask.Type.TYPE_SUB_ANIM_FORM);
            _setToSubData(ref currentData, currentData.animalForm, challenge.task2, SubTask.Type.TYPE_SUB_ANIM_FORM);
            _setToSubData(ref currentData, currentData.animalForm, challenge.task3, SubTask.Type.TYPE_SUB_ANIM_FORM);
        }
        if (currentData.characterType > -1)
        {
            _setToSubData(ref currentData, currentData.characterType, challenge.task1, SubTask.Type.TYPE_SUB_WHILE_CHARACTER);
            _setToSubData(ref currentData, currentData.characterType, challenge.task2, SubTask.Type.TYPE_SUB_WHILE_CHARACTER);
            _setToSubData(ref currentData, currentData.characterType, challenge.task3, SubTask.Type.TYPE_SUB_WHILE_CHARACTER);
        }
        if (currentData.location > -1)
        {
            _setToSubData(ref currentData, currentData.location, challenge.task1, SubTask.Type.TYPE_SUB_WHYLE_LOCATION);
            _setToSubData(ref currentData, currentData.location, challenge.task2, SubTask.Type.TYPE_SUB_WHYLE_LOCATION);
            _setToSubData(ref currentData, currentData.location, challenge.task3, SubTask.Type.TYPE_SUB_WHYLE_LOCATION);
        }
        // An active shield also feeds the no-limit bucket, so a shield-only frame counts toward
        // both subtasks.
        if (currentData.isRunNoLimit || currentData.isShild)
        {
            subHelper.subData[SubTask.Type.TYPE_SUB_WHILE_GEM_RUN_NO_LIMIT][0].Add(ref currentData);
        }
        if (currentData.isMagnet)
        {
            subHelper.subData[SubTask.Type.TYPE_SUB_WHILE_GEM_MAGNET][0].Add(ref currentData);
        }
        if (currentData.isShild)
        {
            subHelper.subData[SubTask.Type.TYPE_SUB_WHILE_GEM_SHILD][0].Add(ref currentData);
        }
        if (currentData.isMonsterBehinde)
        {
            subHelper.subData[SubTask.Type.TYPE_SUB_WHILE_MONSTER][0].Add(ref currentData);
        }
        // Side 0 means no side; other values go only to a task whose side subtask has the same
        // value.
        if (currentData.runningSide != 0)
        {
            _setToSubData(ref currentData, currentData.runningSide, challenge.task1, SubTask.Type.TYPE_SUB_WHILE_RUN_BY_SIDE);
            _setToSubData(ref currentData, currentData.runningSide, challenge.task2, SubTask.Type.TYPE_SUB_WHILE_RUN_BY_SIDE);
            _setToSubData(ref currentData, currentData.runningSide, challenge.task3, SubTask.Type.TYPE_SUB_WHILE_RUN_BY_SIDE);
        }
    }

    /// <summary>
    /// Writes the active challenge to prefs under per-slot keys: difficulty, rewards, the three
    /// tasks with progress and subtask, the skip flags and the task history. It does nothing when
    /// there is no challenge.
    /// </summary>
    public void Serrialize()
    {
        if (challenge == null)
        {
            return;
        }
        Debug.Log("ChallengeSerrialize");
        SPlayerPrefs.SetInt("challengeSaved", 1);
        SPlayerPrefs.SetInt("challengeDiff", challenge.difficulty);
        SPlayerPrefs.SetInt("ri_Size", challenge.rewards.Length);
        // Skip flags and history below go to plain PlayerPrefs, while the rest goes to
        // SPlayerPrefs; DeSerialize reads each key from the same store.
        PlayerPrefs.SetInt("isSkip0", challenge.isSkiped[0]);
        PlayerPrefs.SetInt("isSkip1", challenge.isSkiped[1]);
        PlayerPrefs.SetInt("isSkip2", challenge.isSkiped[2]);
        int index = 0;
        RewardInfo[] rewards = challenge.rewards;
        foreach (RewardInfo rewardInfo in rewards)
        {
            SPlayerPrefs.SetInt("ri_type" + index, (int)rewardInfo.type);
            SPlayerPrefs.SetInt("ri_power" + index, rewardInfo.power);
            SPlayerPrefs.SetInt("ri_value" + index, rewardInfo.value);
            index++;
        }
        index = 0;
        MainTask[] tasks = challenge.tasks;
        foreach (MainTask mainTask in tasks)
        {
            SPlayerPrefs.SetInt("ri_listID" + index, mainTask.index);
            SPlayerPrefs.SetFloat("ri_counter" + index, mainTask.counter);
            SPlayerPrefs.SetFloat("ri_limmit" + index, mainTask.limmit);
            SPlayerPrefs.SetInt("ri_completed" + index, mainTask.isCompleted ? 1 : 0);
            SPlayerPrefs.SetInt("ri_isperSession" + index, (mainTask.isPerSession) ? 1 : 0);
            SPlayerPrefs.SetFloat("ri_globTmp" + index, mainTask.globTmpCounter);
            // -1 marks a slot without a subtask; DeSerialize treats any negative ID as none.
            SPlayerPrefs.SetInt("ri_subID" + index, (mainTask.subTask == null) ? (-1) : mainTask.subTask.index);
            SPlayerPrefs.SetInt("ri_subValue" + index, (mainTask.subTask == null) ? (-1) : mainTask.subTask.value);
            index++;
        }
        index = 0;
        // The count is stored first so that DeSerialize knows how many indexed history entries to
        // read.
        PlayerPrefs.SetInt("prevTasks", prevTasks.Count);
        foreach (PrevTaskInfo prevTask in prevTasks)
        {
            PlayerPrefs.SetInt("prevTask_ps" + index, (prevTask.isPerSession) ? 1 : 0);
            PlayerPrefs.SetInt("prevTask_tt" + index, (int)prevTask.taskType);
            PlayerPrefs.SetInt("prevTask_st" + index, (int)prevTask.subType);
            index++;
        }
    }

    /// <summary>
    /// Rebuilds the saved challenge; call only after LoadTasks. Predefined levels start from fresh
    /// template copies, while other levels copy pool tasks by saved index. Saved progress is
    /// applied on top, and earlier levels get placeholder challenges.
    /// </summary>
    public void DeSerialize()
    {
        int difficulty = SPlayerPrefs.GetInt("challengeDiff", 0);
        // Slots come back null where no template task exists, which is how each slot decides
        // between a predefined copy and a pooled task.
        MainTask[] preDefTasks = GetPreDefTasks(difficulty);
        int rewardCount = SPlayerPrefs.GetInt("ri_Size", 0);
        RewardInfo[] rewards = new RewardInfo[rewardCount];
        for (int i = 0; i < rewards.Length; i++)
        {
            rewards[i] = new RewardInfo((RewardInfo.Type)SPlayerPrefs.GetInt("ri_type" + i, 0), SPlayerPrefs.GetInt("ri_value" + i, 0), SPlayerPrefs.GetInt("ri_power" + i, 0));
        }
        MainTask[] loadedTasks = new MainTask[3];
        for (int j = 0; j < 3; j++)
        {
            int listID = SPlayerPrefs.GetInt("ri_listID" + j, 0);
            // The saved limit then overrides whatever limit the template or pool task carried.
            MainTask mainTask = loadedTasks[j] = (preDefTasks[j] != null) ? preDefTasks[j] : new MainTask(tasks[listID]);
            mainTask.counter = SPlayerPrefs.GetFloat("ri_counter" + j);
            mainTask.limmit = SPlayerPrefs.GetFloat("ri_limmit" + j);
            mainTask.isPerSession = (SPlayerPrefs.GetInt("ri_isperSession" + j, 0) == 1);
            mainTask.isCompleted = (SPlayerPrefs.GetInt("ri_completed" + j, 0) == 1);
            mainTask.globTmpCounter = SPlayerPrefs.GetFloat("ri_globTmp" + j);
            mainTask.cell = j;
            // Predefined tasks keep their template subtask; only pooled tasks get their subtask
            // rebuilt from the saved index and value.
            if (preDefTasks[j] == null)
            {
                int subID = SPlayerPrefs.GetInt("ri_subID" + j, 0);
                if (subID >= 0)
                {
                    // The pooled subtask is copied before its saved value is written, so the pool
                    // keeps its own value.
                    SubTask subTask = subTasks[subID].Copy();
                    subTask.value = SPlayerPrefs.GetInt("ri_subValue" + j, 0);
                    mainTask.subTask = subTask;
                }
                else
                {
                    mainTask.subTask = null;
                }
            }
        }
        int prevTaskCount = PlayerPrefs.GetInt("prevTasks");
        // Entries are appended to prevTasks, which is empty only if nothing has been generated
        // since startup.
        for (int k = 0; k < prevTaskCount; k++)
        {
            PrevTaskInfo prevTask = new PrevTaskInfo((MainTask.Type)PlayerPrefs.GetInt("prevTask_tt" + k), (SubTask.Type)PlayerPrefs.GetInt("prevTask_st" + k), PlayerPrefs.GetInt("prevTask_ps" + k) == 1);
            prevTasks.Add(prevTask);
        }
        challenge = new Challenge(difficulty, rewards);
        challenge.task1 = loadedTasks[0];
        challenge.task2 = loadedTasks[1];
        challenge.task3 = loadedTasks[2];
        MainTask[] challengeTasks = new MainTask[3];
        challengeTasks[0] = challenge.task1;
        challengeTasks[1] = challenge.task2;
        challengeTasks[2] = challenge.task3;
        challenge.tasks = challengeTasks;
        // Placeholders for levels 1 to difficulty-1 make BuildNextChallenge return a cached
        // challenge for those levels instead of generating one; level 0 is not filled. A saved
        // level 5, for example, gets placeholders at 1 to 4.
        for (int l = 1; l < difficulty; l++)
        {
            BuildEmptyChallengeWithReward(l);
        }
        // The restored challenge takes over the slot even if a placeholder or an earlier build is
        // stored there.
        if (savedChallenges.ContainsKey(difficulty))
        {
            savedChallenges[difficulty] = challenge;
        }
        else
        {
            savedChallenges.Add(difficulty, challenge);
        }
        challenge.isSkiped[0] = PlayerPrefs.GetInt("isSkip0", 0);
        challenge.isSkiped[1] = PlayerPrefs.GetInt("isSkip1", 0);
        challenge.isSkiped[2] = PlayerPrefs.GetInt("isSkip2", 0);
    }

    /// <summary>
    /// Adds the frame into the bucket of the task's cell only when the task's subtask has this type
    /// and its value equals the current one. For example, task2 with land subtask 3 while on land 3
    /// feeds subData[TYPE_SUB_WHYLE_LOCATION][1].
    /// </summary>
    private void _setToSubData(ref CheckerData currentData, int value, MainTask task, SubTask.Type type)
    {
        if (task.subTask != null && task.subTask.type == type && value == task.subTask.value)
        {
            subHelper.subData[type][task.cell].Add(ref currentData);
        }
    }

    /// <summary>
    /// For each pool task, keeps the subtasks whose type is not in its ignoredSubTask list. It runs
    /// once from LoadTasks after both pools are filled; a second run would throw on the duplicate
    /// dictionary keys.
    /// </summary>
    private void MakeSubTasksForMainTaks()
    {
        foreach (MainTask task in tasks)
        {
            List<SubTask> allowedSubTasks = new List<SubTask>();
            foreach (SubTask subTask in subTasks)
            {
                int ignoredIndex = task.ignoredSubTask.FindIndex((SubTask.Type x) => x == subTask.type);
                if (ignoredIndex < 0)
                {
                    allowedSubTasks.Add(subTask);
                }
            }
            subTasksFormainTask.Add(task.index, allowedSubTasks);
        }
    }

    /// <summary>
    /// Same copying as the predefined branch of BuildNextChallenge, minus the cell numbers, which
    /// DeSerialize sets itself. The result always has three entries, null where a slot has no
    /// template task or the level has no template.
    /// </summary>
    private MainTask[] GetPreDefTasks(int diff)
    {
        Challenge challenge = null;
        MainTask mainTask = null;
        MainTask mainTask2 = null;
        MainTask mainTask3 = null;
        PredefChallange value;
        if (predefChallenge.TryGetValue(diff, out value))
        {
            challenge = value.challange;
            mainTask = ((challenge.task1 != null) ? new MainTask(challenge.task1) : null);
            mainTask2 = ((challenge.task2 != null) ? new MainTask(challenge.task2) : null);
            mainTask3 = ((challenge.task3 != null) ? new MainTask(challenge.task3) : null);
            challenge.difficulty = diff;
            if (mainTask != null)
            {

                mainTask.ClearTmpData();
                mainTask.limmit = value.task1Limit;
                mainTask.isLimmitBuilded = true;
                mainTask.isPerSession = value.isperSession1;
            }
            if (mainTask2 != null)
            {
                mainTask2.ClearTmpData();
                mainTask2.limmit = value.task2Limit;
                mainTask2.isLimmitBuilded = true;
                mainTask2.isPerSession = value.isperSession2;
            }
            if (mainTask3 != null)
            {
                mainTask3.ClearTmpData();
                mainTask3.limmit = value.task3Limit;
                mainTask3.isLimmitBuilded = true;
                mainTask3.isPerSession = value.isperSession3;
            }
        }
        MainTask[] preDefTasks = new MainTask[3];
        preDefTasks[0] = mainTask;
        preDefTasks[1] = mainTask2;
        preDefTasks[2] = mainTask3;
        return preDefTasks;
    }

    /// <summary>
    /// Builds everything the controller draws on, in order: the flat curve, eight random main
    /// tasks, three tutorial tasks, twelve pooled subtasks and their difficulty bounds, 26 reward
    /// sets, the per-task subtask lists, and the predefined challenges, which need all of the
    /// earlier parts.
    /// </summary>
    public void LoadTasks()
    {
        tutorCurve.AddKey(new Keyframe(0f, 1f));
        tutorCurve.AddKey(new Keyframe(1f, 1f));
        MainTask scoreTask = new MainTask(tasks, "ScoreMore", Singleton<LocalizationController>.Instance.GetStr("Score {0} Points"), 16000f, challengeGrovFactors[0], 1f, ChallengeCheckers.CompareType.COMPARE_GREATER, MainTask.Type.TASK_SCORE, new SubTask.Type[2]
        {
            SubTask.Type.TYPE_SUB_RUN,
            SubTask.Type.TYPE_SUB_TURN
        });
        MainTask distanceTask = new MainTask(tasks, "DistanceMore", Singleton<LocalizationController>.Instance.GetStr("Run {0} Meters"), 4500f, challengeGrovFactors[1], 1f, ChallengeCheckers.CompareType.COMPARE_GREATER, MainTask.Type.TASK_DISTANCE, new SubTask.Type[4]
        {
            SubTask.Type.TYPE_SUB_RUN,
            SubTask.Type.TYPE_SUB_SLIDE,
            SubTask.Type.TYPE_SUB_JUMP,
            SubTask.Type.TYPE_SUB_TURN
        });
        MainTask soulTask = new MainTask(tasks, "SoulMore", Singleton<LocalizationController>.Instance.GetStr("Collect {0} Souls"), 2800f, challengeGrovFactors[2], 1f, ChallengeCheckers.CompareType.COMPARE_GREATER, MainTask.Type.TASK_SOUL, new SubTask.Type[2]
        {
            SubTask.Type.TYPE_SUB_RUN,
            SubTask.Type.TYPE_SUB_TURN
        });
        MainTask pickUpTask = new MainTask(tasks, "PickUpMore", Singleton<LocalizationController>.Instance.GetStr("Gather {0} Pick-ups"), 15f, challengeGrovFactors[3], 0.4f, ChallengeCheckers.CompareType.COMPARE_GREATER, MainTask.Type.TASK_PICK_UP, new SubTask.Type[5]
        {
            SubTask.Type.TYPE_SUB_RUN,
            SubTask.Type.TYPE_SUB_JUMP,
            SubTask.Type.TYPE_SUB_SLIDE,
            SubTask.Type.TYPE_SUB_TURN,
            SubTask.Type.TYPE_SUB_WHILE_RUN_BY_SIDE
        });
        MainTask spendSoulTask = new MainTask(tasks, "SpendSoulMore", Singleton<LocalizationController>.Instance.GetStr("Spend {0} Souls on Boost"), 6000f, challengeGrovFactors[4], 0.6f, ChallengeCheckers.CompareType.COMPARE_GREATER, MainTask.Type.TASK_SPEND_SOUL, new SubTask.Type[12]
        {
            SubTask.Type.TYPE_SUB_RUN,
            SubTask.Type.TYPE_SUB_JUMP,
            SubTask.Type.TYPE_SUB_SLIDE,
            SubTask.Type.TYPE_SUB_TURN,
            SubTask.Type.TYPE_SUB_WHILE_GEM_MAGNET,
            SubTask.Type.TYPE_SUB_WHILE_GEM_SHILD,
            SubTask.Type.TYPE_SUB_WHILE_GEM_RUN_NO_LIMIT,
            SubTask.Type.TYPE_SUB_WHILE_MONSTER,
            SubTask.Type.TYPE_SUB_WHILE_RUN_BY_SIDE,
            SubTask.Type.TYPE_SUB_WHYLE_LOCATION,
            SubTask.Type.TYPE_SUB_WHILE_CHARACTER,
            SubTask.Type.TYPE_SUB_ANIM_FORM
        });
        MainTask shardTask = new MainTask(tasks, "ShardMore", Singleton<LocalizationController>.Instance.GetStr("Pick Up {0} Shards"), 20f, challengeGrovFactors[5], 1f, ChallengeCheckers.CompareType.COMPARE_GREATER, MainTask.Type.TASK_SHARDS, new SubTask.Type[5]
        {
            SubTask.Type.TYPE_SUB_RUN,
            SubTask.Type.TYPE_SUB_JUMP,
            SubTask.Type.TYPE_SUB_SLIDE,
            SubTask.Type.TYPE_SUB_TURN,
            SubTask.Type.TYPE_SUB_WHILE_RUN_BY_SIDE
        });
        MainTask jumpTask = new MainTask(tasks, "JumpMore", Singleton<LocalizationController>.Instance.GetStr("Jump {0} Times"), 150f, challengeGrovFactors[5], 1f, ChallengeCheckers.CompareType.COMPARE_GREATER, MainTask.Type.TASK_JUMP, new SubTask.Type[6]
        {
            SubTask.Type.TYPE_SUB_RUN,
            SubTask.Type.TYPE_SUB_JUMP,
            SubTask.Type.TYPE_SUB_SLIDE,
            SubTask.Type.TYPE_SUB_TURN,
            SubTask.Type.TYPE_SUB_WHILE_RUN_BY_SIDE,
            SubTask.Type.TYPE_SUB_WHILE_CHARACTER
        });
        MainTask slideTask = new MainTask(tasks, "SlideMore", Singleton<LocalizationController>.Instance.GetStr("Slide {0} Times"), 200f, challengeGrovFactors[5], 1f, ChallengeCheckers.CompareType.COMPARE_GREATER, MainTask.Type.TASK_SLIDE, new SubTask.Type[6]
        {
            SubTask.Type.TYPE_SUB_RUN,
            SubTask.Type.TYPE_SUB_JUMP,
            SubTask.Type.TYPE_SUB_SLIDE,
            SubTask.Type.TYPE_SUB_TURN,
            SubTask.Type.TYPE_SUB_WHILE_RUN_BY_SIDE,
            SubTask.Type.TYPE_SUB_ANIM_FORM
        });
        // isAlwaysTotal makes MakeMainTasks always create these two tasks with totals kept across
        // sessions.
        pickUpTask.isAlwaysTotal = true;
        spendSoulTask.isAlwaysTotal = true;
        shardTask.subTaskFactor = 0.15f;
        pickUpTask.subTaskFactor = 0.15f;
        scoreTask.isGrowByMultiplier = true;

        tutors[0] = new MainTask(null, "Tutor1", Singleton<LocalizationController>.Instance.GetStr("Learn dodge moves"), 1f, tutorCurve, 1f, ChallengeCheckers.CompareType.COMPARE_GREATER, MainTask.Type.TASK_TUTOR1, new SubTask.Type[0]);
        tutors[1] = new MainTask(null, "Tutor2", Singleton<LocalizationController>.Instance.GetStr("Learn how to collect souls"), 1f, tutorCurve, 1f, ChallengeCheckers.CompareType.COMPARE_GREATER, MainTask.Type.TASK_TUTOR2, new SubTask.Type[0]);
        tutors[2] = new MainTask(null, "Tutor3", Singleton<LocalizationController>.Instance.GetStr("Release your inner beast"), 1f, tutorCurve, 1f, ChallengeCheckers.CompareType.COMPARE_GREATER, MainTask.Type.TASK_TUTOR3, new SubTask.Type[0]);
        tutors[0].isAlwaysTotal = true;
        tutors[1].isAlwaysTotal = true;
        tutors[2].isAlwaysTotal = true;
        new SubTask(subTasks, "RunSubTask", Singleton<LocalizationController>.Instance.GetStr("while running"), SubTask.Type.TYPE_SUB_RUN, 1f, false, 0);
        SubTask jumpSubTask = new SubTask(subTasks, "JumpSubTask", Singleton<LocalizationController>.Instance.GetStr("while jumping"), SubTask.Type.TYPE_SUB_JUMP, 0.1f, false, 0);
        new SubTask(subTasks, "SlideSubTask", Singleton<LocalizationController>.Instance.GetStr("while sliding"), SubTask.Type.TYPE_SUB_SLIDE, 0.35f, false, 0);
        new SubTask(subTasks, "TurnSubTask", Singleton<LocalizationController>.Instance.GetStr("while turn"), SubTask.Type.TYPE_SUB_TURN, 1f, false, 0);
        new SubTask(subTasks, "MagnetSubTask", Singleton<LocalizationController>.Instance.GetStr("with magnet active"), SubTask.Type.TYPE_SUB_WHILE_GEM_MAGNET, 0.1f, false, 0);
        new SubTask(subTasks, "ShildSubTask", Singleton<LocalizationController>.Instance.GetStr("with shield active"), SubTask.Type.TYPE_SUB_WHILE_GEM_SHILD, 0.1f, false, 0);
        new SubTask(subTasks, "RunNoLimitSubTask", Singleton<LocalizationController>.Instance.GetStr("being immortal"), SubTask.Type.TYPE_SUB_WHILE_GEM_RUN_NO_LIMIT, 0.2f, false, 0);
        SubTask monsterSubTask = new SubTask(subTasks, "MonsterSubTask", Singleton<LocalizationController>.Instance.GetStr("with monster behind"), SubTask.Type.TYPE_SUB_WHILE_MONSTER, 0.1f, false, 0);
        SubTaskWhileSide subTaskWhileSide = new SubTaskWhileSide(subTasks, "SideSubTask", Singleton<LocalizationController>.Instance.GetStr("close to {0} side"), SubTask.Type.TYPE_SUB_WHILE_RUN_BY_SIDE, 0.2f, true, 0);
        new SubTaskLand(subTasks, "LocationSubTask", Singleton<LocalizationController>.Instance.GetStr("being on {0} land"), SubTask.Type.TYPE_SUB_WHYLE_LOCATION, 0.2f, true, 0);
        SubTaskCharacter subTaskCharacter = new SubTaskCharacter(subTasks, "CharacterSubTask", Singleton<LocalizationController>.Instance.GetStr("with character {0}"), SubTask.Type.TYPE_SUB_WHILE_CHARACTER, 1f, true, 0);
        new SubTaskAnimal(subTasks, "AnimFormSubTask", Singleton<LocalizationController>.Instance.GetStr("in {0} beast form"), SubTask.Type.TYPE_SUB_ANIM_FORM, 0.25f, true, 0);
        // These bounds are exclusive in MakeMainTasks: monster is allowed above 14, jump above 25,
        // character above 15, and run-by-side only below 70.
        monsterSubTask.minDifficulty = 14;
        jumpSubTask.minDifficulty = 25;
        subTaskCharacter.minDifficulty = 15;
        subTaskWhileSide.maxDifficulty = 70;
        rewardInfo.Add(new RewardInfo[1]
        {
            new RewardInfo(RewardInfo.Type.REWARD_Gems, 1, 5)
        });
        rewardInfo.Add(new RewardInfo[1]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 4, 1)
        });
        rewardInfo.Add(new RewardInfo[1]
        {
            new RewardInfo(RewardInfo.Type.REWARD_BoostLevel, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[1]
        {
            new RewardInfo(RewardInfo.Type.REWARD_CollectedSoulValue, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[2]
        {
            new RewardInfo(RewardInfo.Type.REWARD_BoostLevel, 1, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[2]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 2, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[2]
        {
            new RewardInfo(RewardInfo.Type.REWARD_BoostLevel, 1, 1),
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[3]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 3, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1),
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 4, 1)
        });
        rewardInfo.Add(new RewardInfo[2]
        {
            new RewardInfo(RewardInfo.Type.REWARD_BoostLevel, 1, 1),
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 2, 1)
        });
        rewardInfo.Add(new RewardInfo[2]
        {
            new RewardInfo(RewardInfo.Type.REWARD_BoostLevel, 1, 1),
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[2]
        {
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1),
            new RewardInfo(RewardInfo.Type.REWARD_CollectedSoulValue, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[2]
        {
            new RewardInfo(RewardInfo.Type.REWARD_BoostLevel, 1, 1),
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 3, 1)
        });
        rewardInfo.Add(new RewardInfo[2]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 2, 1),
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 4, 1)
        });
        rewardInfo.Add(new RewardInfo[2]
        {
            new RewardInfo(RewardInfo.Type.REWARD_CollectedSoulValue, 1, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[2]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 1, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[2]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 3, 1),
            new RewardInfo(RewardInfo.Type.REWARD_CollectedSoulValue, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[2]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 2, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[2]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 4, 1),
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[2]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 3, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[2]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 2, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[2]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 1, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[2]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 4, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[1]
        {
            new RewardInfo(RewardInfo.Type.REWARD_PickUp, 3, 1)
        });
        rewardInfo.Add(new RewardInfo[2]
        {
            new RewardInfo(RewardInfo.Type.REWARD_CollectedSoulValue, 1, 1),
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[1]
        {
            new RewardInfo(RewardInfo.Type.REWARD_Gems, 1, 1)
        });
        rewardInfo.Add(new RewardInfo[1]
        {
            new RewardInfo(RewardInfo.Type.REWARD_Multiplier, 1, 1)
        });
        // Must run before the predefined entries below only in that it needs the filled pools; the
        // predefined tasks are built with a null pool and are never drawn at random.
        MakeSubTasksForMainTaks();
        // Keys 0 to 8 have three tasks each and are used whole; the three integers and three flags
        // give each slot's limit and per-session mode. Key 1, for example, asks to reach land 2,
        // 6000 score and 100 souls, all as totals.
        predefChallenge[0] = new PredefChallange(new Challenge(0, tutors[0], tutors[1], tutors[2], rewardInfo[0]), 1, 1, 1, false, false, false);
        predefChallenge[1] = new PredefChallange(new Challenge(1, MakeRitchLandForm("REACH_MOUNT", 2), scoreTask, soulTask, rewardInfo[1]), 1, 6000, 100, false, false, false);
        predefChallenge[2] = new PredefChallange(new Challenge(2, shardTask, soulTask, distanceTask, rewardInfo[2]), 5, 500, 1000, false, false, false);
        predefChallenge[3] = new PredefChallange(new Challenge(3, spendSoulTask, scoreTask, soulTask, rewardInfo[3]), 500, 60000, 350, false, false, true);
        predefChallenge[4] = new PredefChallange(new Challenge(4, MakeKeepAnimForm(20, true), distanceTask, scoreTask, rewardInfo[4]), 20, 800, 40000, true, true, true);
        predefChallenge[5] = new PredefChallange(new Challenge(5, spendSoulTask, soulTask, distanceTask, rewardInfo[5]), 500, 750, 1000, false, false, false);
        predefChallenge[6] = new PredefChallange(new Challenge(6, shardTask, scoreTask, soulTask, rewardInfo[6]), 7, 75000, 400, false, false, true);
        predefChallenge[7] = new PredefChallange(new Challenge(7, spendSoulTask, MakeRitchLandForm("REACH_LAVA", 3), soulTask, rewardInfo[7]), 750, 1, 900, false, false, false);
        predefChallenge[8] = new PredefChallange(new Challenge(8, MakeKeepAnimForm(40, true), distanceTask, MakeRitchLandForm("REACH_SNOW", 4), rewardInfo[8]), 40, 1500, 1, false, true, false);
        // Single-task keys leave slots 2 and 3 to MakeMainTasks, so their zero limits are never
        // used, and their rewardInfo[0] is replaced by MakeReward for that level.
        predefChallenge[14] = new PredefChallange(new Challenge(14, MakeSoulWhileDead(), null, null, rewardInfo[0]), 10, 0, 0, false, false, false);
        predefChallenge[22] = new PredefChallange(new Challenge(22, MakeSoulWhileDead(), null, null, rewardInfo[0]), 10, 0, 0, true, true, true);
        predefChallenge[39] = new PredefChallange(new Challenge(39, MakeSoulWhileDead(), null, null, rewardInfo[0]), 200, 0, 0, false, false, false);
        predefChallenge[69] = new PredefChallange(new Challenge(69, MakeSoulWhileDead(SubTask.Type.TYPE_SUB_WHILE_MONSTER), null, null, rewardInfo[0]), 50, 0, 0, false, false, false);
        predefChallenge[27] = new PredefChallange(new Challenge(27, MakeKeepAnimForm(30, true), null, null, rewardInfo[0]), 30, 0, 0, true, false, false);
        predefChallenge[28] = new PredefChallange(new Challenge(28, MakeGemsUsed(), null, null, rewardInfo[0]), 3, 0, 0, false, false, false);
        predefChallenge[48] = new PredefChallange(new Challenge(48, MakeGemsUsed(), null, null, rewardInfo[0]), 3, 0, 0, true, true, true);
        predefChallenge[78] = new PredefChallange(new Challenge(78, MakeGemsUsed(), null, null, rewardInfo[0]), 6, 0, 0, false, false, false);
        predefChallenge[98] = new PredefChallange(new Challenge(98, MakeGemsUsed(), null, null, rewardInfo[0]), 6, 0, 0, true, true, true);
    }

    /// <summary>
    /// Creates a timed task whose subtask accepts any beast form with value 0. FillCheckerData
    /// feeds that bucket in slot 0 whenever a form is active. The time argument is later replaced
    /// by the predefined limit.
    /// </summary>
    private MainTask MakeKeepAnimForm(int time, bool isPerSession)
    {
        MainTask mainTask = new MainTask(null, "DistanceMore", Singleton<LocalizationController>.Instance.GetStr("Keep animal form {0}s"), time, tutorCurve, 1f, ChallengeCheckers.CompareType.COMPARE_GREATER, MainTask.Type.TASK_WHILE_TIME, new SubTask.Type[0]);
        SubTask subTask = new SubTask(subTasks, "TMP_LocationSubTask", string.Empty, SubTask.Type.TYPE_SUB_ANY_ANIM_FORM, 1f, true, 0);
        subTask.value = 0;
        mainTask.isPerSession = isPerSession;
        mainTask.subTask = subTask;
        return mainTask;
    }

    /// <summary>
    /// Creates a distance task tied to a land through a location subtask whose value is the land
    /// number. Land 3, for example, looks up the short name under Lava and counts only data while
    /// location equals 3. The task is always a total.
    /// </summary>
    private MainTask MakeRitchLandForm(string landStr, int land)
    {
        MainTask mainTask = new MainTask(null, "RichMore", Singleton<LocalizationController>.Instance.GetStr(landStr), 1f, tutorCurve, 1f, ChallengeCheckers.CompareType.COMPARE_GREATER, MainTask.Type.TASK_DISTANCE, new SubTask.Type[0]);
        SubTask subTask = new SubTask(subTasks, "TMP_LocationSubTask", string.Empty, SubTask.Type.TYPE_SUB_WHYLE_LOCATION, 1f, true, 0);
        if (landShorts[land] != null)
        {
            mainTask.shortMessage = Singleton<LocalizationController>.Instance.GetStr(landShorts[land]);
        }
        subTask.value = land;
        mainTask.isAlwaysTotal = true;
        mainTask.subTask = subTask;
        return mainTask;
    }

    /// <summary>
    /// Creates the gem-spending task as a MainTaskGemsUsed, with no subtask attached.
    /// </summary>
    private MainTask MakeGemsUsed()
    {
        MainTaskGemsUsed mainTaskGemsUsed = new MainTaskGemsUsed(null, "GemsUseMore", Singleton<LocalizationController>.Instance.GetStr("Boost your beast with {0} gems"), 1f, tutorCurve, 1f, ChallengeCheckers.CompareType.COMPARE_GREATER, MainTask.Type.TASK_GEMS_USE, new SubTask.Type[12]
        {
            SubTask.Type.TYPE_SUB_RUN,
            SubTask.Type.TYPE_SUB_JUMP,
            SubTask.Type.TYPE_SUB_SLIDE,
            SubTask.Type.TYPE_SUB_TURN,
            SubTask.Type.TYPE_SUB_WHILE_GEM_MAGNET,
            SubTask.Type.TYPE_SUB_WHILE_GEM_SHILD,
            SubTask.Type.TYPE_SUB_WHILE_GEM_RUN_NO_LIMIT,
            SubTask.Type.TYPE_SUB_WHILE_MONSTER,
            SubTask.Type.TYPE_SUB_WHILE_RUN_BY_SIDE,
            SubTask.Type.TYPE_SUB_WHYLE_LOCATION,
            SubTask.Type.TYPE_SUB_WHILE_CHARACTER,
            SubTask.Type.TYPE_SUB_ANIM_FORM
        });
        return mainTaskGemsUsed;
    }

    /// <summary>
    /// Creates the souls-at-death task. The default TYPE_END means no subtask; any other type
    /// attaches the first pooled subtask of that type itself, without calling Copy().
    /// </summary>
    private MainTask MakeSoulWhileDead(SubTask.Type subTaskType = SubTask.Type.TYPE_END)
    {
        MainTask mainTask = new MainTask(null, "SoulWhileDeadMore", Singleton<LocalizationController>.Instance.GetStr("Collect {0} souls at the time of death"), 1f, tutorCurve, 1f, ChallengeCheckers.CompareType.COMPARE_GREATER, MainTask.Type.TASK_SOUL_WHILE_FALL, new SubTask.Type[12]
        {
            SubTask.Type.TYPE_SUB_RUN,
            SubTask.Type.TYPE_SUB_JUMP,
            SubTask.Type.TYPE_SUB_SLIDE,
            SubTask.Type.TYPE_SUB_TURN,
            SubTask.Type.TYPE_SUB_WHILE_GEM_MAGNET,
            SubTask.Type.TYPE_SUB_WHILE_GEM_SHILD,
            SubTask.Type.TYPE_SUB_WHILE_GEM_RUN_NO_LIMIT,
            SubTask.Type.TYPE_SUB_WHILE_MONSTER,
            SubTask.Type.TYPE_SUB_WHILE_RUN_BY_SIDE,
            SubTask.Type.TYPE_SUB_WHYLE_LOCATION,
            SubTask.Type.TYPE_SUB_WHILE_CHARACTER,
            SubTask.Type.TYPE_SUB_ANIM_FORM
        });
        if (subTaskType != SubTask.Type.TYPE_END)
        {
            foreach (SubTask subTask in subTasks)
            {
                if (subTask.type == subTaskType)
                {
                    mainTask.subTask = subTask;
                    break;
                }
            }
        }
        return mainTask;
    }

    /// <summary>
    /// One history entry: the main type, the subtype (TYPE_SUB_INVALID when none) and the session
    /// mode of a generated task, which is all the repeat checks compare.
    /// </summary>
    private struct PrevTaskInfo
    {
        public MainTask.Type taskType;

        public SubTask.Type subType;

        public bool isPerSession;

        public PrevTaskInfo(MainTask.Type _taskType, SubTask.Type _subType, bool _isPerSession)
        {
            taskType = _taskType;
            subType = _subType;
            isPerSession = _isPerSession;
        }
    }

    /// <summary>
    /// A template challenge plus one limit and one per-session flag per slot; these override the
    /// copied tasks in BuildNextChallenge and GetPreDefTasks.
    /// </summary>
    private struct PredefChallange
    {
        public Challenge challange;

        public int task1Limit;

        public int task2Limit;

        public int task3Limit;

        public bool isperSession1;

        public bool isperSession2;

        public bool isperSession3;


        public PredefChallange(Challenge challange, int task1Limit, int task2Limit, int task3Limit, bool isperSession1, bool isperSession2, bool isperSession3)
        {
            this.challange = challange;
            this.task1Limit = task1Limit;
            this.task2Limit = task2Limit;
            this.task3Limit = task3Limit;
            this.isperSession1 = isperSession1;
            this.isperSession2 = isperSession2;
            this.isperSession3 = isperSession3;
        }
    }
}
