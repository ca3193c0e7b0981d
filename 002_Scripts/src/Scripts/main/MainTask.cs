/*
 * Defines one challenge goal. Its type picks which CheckerData counter to read, and it also
 * carries a limit, a comparison and an optional SubTask that narrows the reading to a SubHelper
 * slot. The constructor wires getDelegate from the type, sets checkDelegate to
 * ChallengeCheckers.SimpleCheck, and appends the task to a list to fix its index. CheckTask
 * rebuilds counter from the carried total (or zero per session) plus the current reading from
 * ChallengeController.challengeData. GetTaskProgress turns that counter into a fraction and sets
 * isCompleted, and UpdateTmpData stores the counter as the new carried total.
 */
using System.Collections.Generic;
using UnityEngine;


public class MainTask {
	public  enum Type
	{
		TASK_SCORE,
		TASK_DISTANCE,
		TASK_SOUL,
		TASK_PICK_UP,
		TASK_SPEND_SOUL,
		TASK_SHARDS,
		TASK_TUTOR1,
		TASK_TUTOR2,
		TASK_TUTOR3,
		TASK_WHILE_TIME,
		TASK_JUMP,
		TASK_SLIDE,
		TASK_GEMS_USE,
		TASK_SOUL_WHILE_FALL,
	}

	/// <summary>
	/// Matches ChallengeCheckers.SimpleCheck, which the constructor installs by default.
	/// </summary>
	public delegate bool CheckProgressDelegate(float count, float limmit, ChallengeCheckers.CompareType compareType, bool isPerSession);
	/// <summary>
	/// Receives the task itself so a getter can use its cell when the SubTask has several slots.
	/// </summary>
	public delegate float GetProgressDelegate(MainTask mainTask, ref ChallengeCheckers.CheckerData chechingData, ref SubTask subTask);

	public string tname;
	public string message;
	public string shortMessage;
	public AnimationCurve growCurve;
	public float chance;
	public float limmitFactor;
	public float subTaskFactor = 1f;
	public List<SubTask.Type> ignoredSubTask;
	public ChallengeCheckers.CompareType compareType;
	public Type type;
	
	public CheckProgressDelegate checkDelegate;
	public GetProgressDelegate getDelegate;
	public bool isAlwaysTotal = false;

	protected int id;
	public int index { get; private set; }

	/// <summary>
	/// The value computed by the last CheckTask call, which GetTaskProgress reads.
	/// </summary>
	public float counter;
	
	public float limmit;

	public SubTask subTask;

	public bool isPerSession;

	/// <summary>
	/// Index into a SubHelper slot array, used only when subTask.isMultiple; for three-slot types
	/// it must be 0, 1 or 2.
	/// </summary>
	public int cell;
	/// <summary>
	/// Total carried between runs for tasks that are not per session; CheckTask starts from it.
	/// </summary>
	public float globTmpCounter;

	public bool isGrowByMultiplier;

	public bool isCompleted;
	public bool isLimmitBuilded;

	/// <summary>
	/// Each Type value below has its own case with no default, so any new Type also needs a case
	/// here or getDelegate stays null. With a list of 3 tasks the new task gets index 3; a null
	/// list gives index -1.
	/// </summary>
	public MainTask(List<MainTask> listToFill, string tname, string message, float limitFactor, AnimationCurve growCurve, float chance,
	                ChallengeCheckers.CompareType compareType, Type type, params SubTask.Type[] ignoredSubTask) 
	{
		this.tname = tname;
		this.message = message;
		limmitFactor = limitFactor;
		this.growCurve = growCurve;
		this.chance = chance;
		this.compareType = compareType;
		this.type = type;
		// Copies the params array into a new list that this task owns.
		this.ignoredSubTask = new List<SubTask.Type>(ignoredSubTask);
		checkDelegate = ChallengeCheckers.SimpleCheck;
		switch(type)
		{
		case Type.TASK_SCORE: getDelegate = MainTask.GetScore;break;
		case Type.TASK_DISTANCE: getDelegate = MainTask.GetDistance;break;
		case Type.TASK_SOUL: getDelegate = MainTask.GetCollectSouls;break;
		case Type.TASK_PICK_UP: getDelegate = MainTask.GetCollectPickUps;break;
		case Type.TASK_SPEND_SOUL: getDelegate = MainTask.GetSpendSouls;break;
		case Type.TASK_SHARDS: getDelegate = MainTask.GetGatherShards;break;
		case Type.TASK_TUTOR1: getDelegate = MainTask.GetTutorTask1;break;
		case Type.TASK_TUTOR2: getDelegate = MainTask.GetTutorTask2;break;
		case Type.TASK_TUTOR3: getDelegate = MainTask.GetTutorTask3;break;
		case Type.TASK_WHILE_TIME: getDelegate = MainTask.GetTimeSpend;break;
		case Type.TASK_JUMP: getDelegate = MainTask.GetJumps;break;
		case Type.TASK_SLIDE: getDelegate = MainTask.GetSlides;break;
		case Type.TASK_GEMS_USE: getDelegate = MainTask.GetGemsUsed;break;
		case Type.TASK_SOUL_WHILE_FALL: getDelegate = MainTask.GetSoulWhileDead;break;
		}
		

		if(listToFill != null)
		{
			index = listToFill.Count;
			listToFill.Add(this);
		}else
		{
			index = -1;
		}


		isCompleted = false;
		isLimmitBuilded = false;
	}
	
	
	/// <summary>
	/// Copies the definition and progress settings but resets counter and isCompleted. The copy
	/// shares the same ignoredSubTask list and subTask object with the original.
	/// </summary>
	public MainTask(MainTask other)
	{
		tname = other.tname;
		message = other.message;
		shortMessage = other.shortMessage;
		growCurve = other.growCurve;
		chance = other.chance;
		limmitFactor = other.limmitFactor;
		ignoredSubTask = other.ignoredSubTask;
		compareType = other.compareType;
		type = other.type;
		checkDelegate = other.checkDelegate;
		getDelegate = other.getDelegate;
		isAlwaysTotal = other.isAlwaysTotal;
		subTaskFactor = other.subTaskFactor;

		id = other.id;
		index = other.index;

		counter = 0;
		isCompleted = false;

		limmit = other.limmit;
		subTask = other.subTask;
		isPerSession = other.isPerSession;
		cell = other.cell;
		globTmpCounter = other.globTmpCounter;

		isGrowByMultiplier = other.isGrowByMultiplier;

		isLimmitBuilded = other.isLimmitBuilded;
	}

	public virtual bool IsGemsTask()
	{
		if(type == Type.TASK_GEMS_USE) return true;
		return false;
	}

	/// <summary>
	/// Example: a task that is not per session, with globTmpCounter 40, a reading of 15, limmit 50
	/// and COMPARE_GREATER, gets counter 55 and passes. Per session the counter would be 15 and
	/// fail. A completed task pins counter to limmit, which passes for LESS, EQUALS and GREATER but
	/// not for NOT.
	/// </summary>
	public bool CheckTask()
	{
		if(!isPerSession)  counter = globTmpCounter;
		else counter = 0;
		if(isCompleted) counter = limmit;
		else counter += getDelegate(this, ref Singleton<ChallengeController>.Instance.challengeData, ref subTask);
		bool added = checkDelegate(counter, limmit, compareType, isPerSession);
		return added;
	}

	/// <summary>
	/// Uses counter as left by CheckTask; for example counter 20 with limmit 50 gives 0.4. Passing
	/// the check returns 1, which also avoids dividing by a zero limit in the GREATER case.
	/// </summary>
	public float GetTaskProgress()
	{
		isCompleted = checkDelegate(counter, limmit, compareType, isPerSession);
		if(isCompleted) return 1;
		return counter / limmit;
	}

	/// <summary>
	/// Treats message as a format string whose {0} receives the limit cut to an integer, so 12.7
	/// shows as 12. The localized "IN_A_RUN" text is added only for per-session tasks without
	/// isAlwaysTotal.
	/// </summary>
	public virtual string GetMessage()
	{
		return string.Format(message, (int)limmit)
				+ (subTask != null ? " " + subTask.GetMessage() : string.Empty)
			 	+ " " + (isAlwaysTotal ? string.Empty : (isPerSession ? Singleton<LocalizationController>.Instance.GetStr("IN_A_RUN") : string.Empty));
	}

	/// <summary>
	/// Like GetMessage, but prefers shortMessage when set and leaves out the SubTask text.
	/// </summary>
	public virtual string GetMainMessageOnly()
	{
		return string.Format(shortMessage != null ? shortMessage : message, (int)limmit) 
				+ " " + (isAlwaysTotal ? string.Empty : (isPerSession ? Singleton<LocalizationController>.Instance.GetStr("IN_A_RUN") : string.Empty));
	}

	public void ClearTmpData()
	{
		// Resets both the current and the carried progress, and marks the limit as not yet built.
		counter = 0;
		globTmpCounter = 0;
		isCompleted = false;
		isLimmitBuilded = false;
	}

	/// <summary>
	/// Must follow CheckTask to keep the newly computed total for later checks.
	/// </summary>
	public void UpdateTmpData()
	{
		globTmpCounter = counter;
	}

	/// <summary>
	/// Returns the SubTask value only for a location sub-task, and -1 in every other case.
	/// </summary>
	public int GetLocation()
	{
		if(subTask == null) return -1;
		if(subTask.type == SubTask.Type.TYPE_SUB_WHYLE_LOCATION)
		{
			return subTask.value;
		}
		return -1;
	}

	/// <summary>
	/// Every getter below follows this pattern except the tutor ones: without a SubTask it reads
	/// the passed data; with one it ignores data and reads the SubHelper slot for the sub-task
	/// type, at cell when isMultiple and otherwise at slot 0.
	/// </summary>
	public static float GetScore(MainTask mainTask, ref ChallengeCheckers.CheckerData data, ref SubTask subTask)
	{
		if(subTask == null) return data.score;
		return Singleton<ChallengeController>.Instance.subHelper.subData[subTask.type][(subTask.isMultiple ? mainTask.cell : 0)].score;
	}
	
	public static float GetDistance(MainTask mainTask, ref ChallengeCheckers.CheckerData data, ref SubTask subTask)
	{
		if(subTask == null) return data.distance;
		return Singleton<ChallengeController>.Instance.subHelper.subData[subTask.type][(subTask.isMultiple ? mainTask.cell : 0)].distance;
	}

	public static float GetCollectSouls(MainTask mainTask, ref ChallengeCheckers.CheckerData data, ref SubTask subTask)
	{
		if(subTask == null) return data.collectSouls;
		return Singleton<ChallengeController>.Instance.subHelper.subData[subTask.type][(subTask.isMultiple ? mainTask.cell : 0)].collectSouls;
	}

	public static float GetCollectPickUps(MainTask mainTask, ref ChallengeCheckers.CheckerData data, ref SubTask subTask)
	{
		if(subTask == null) return data.collectPickUps;
		return Singleton<ChallengeController>.Instance.subHelper.subData[subTask.type][(subTask.isMultiple ? mainTask.cell : 0)].collectPickUps;
	}

	public static float GetSpendSouls(MainTask mainTask, ref ChallengeCheckers.CheckerData data, ref SubTask subTask)
	{
		if(subTask == null) return data.spendSouls;
		return Singleton<ChallengeController>.Instance.subHelper.subData[subTask.type][(subTask.isMultiple ? mainTask.cell : 0)].spendSouls;
	}

	public static float GetGatherShards(MainTask mainTask, ref ChallengeCheckers.CheckerData data, ref SubTask subTask)
	{
		if(subTask == null) return data.gatherShards;
		return Singleton<ChallengeController>.Instance.subHelper.subData[subTask.type][(subTask.isMultiple ? mainTask.cell : 0)].gatherShards;
	}

	/// <summary>
	/// The tutor getters always read the passed data and ignore any SubTask.
	/// </summary>
	public static float GetTutorTask1(MainTask mainTask, ref ChallengeCheckers.CheckerData data, ref SubTask subTask)
	{
		return data.tutorTask1;
	}

	public static float GetTutorTask2(MainTask mainTask, ref ChallengeCheckers.CheckerData data, ref SubTask subTask)
	{
		return data.tutorTask2;
	}

	public static float GetTutorTask3(MainTask mainTask, ref ChallengeCheckers.CheckerData data, ref SubTask subTask)
	{
		return data.tutorTask3;
	}

	public static float GetTimeSpend(MainTask mainTask, ref ChallengeCheckers.CheckerData data, ref SubTask subTask)
	{
		if(subTask == null) return data.spendTime;
		return Singleton<ChallengeController>.Instance.subHelper.subData[subTask.type][(subTask.isMultiple ? mainTask.cell : 0)].spendTime;
	}

	public static float GetJumps(MainTask mainTask, ref ChallengeCheckers.CheckerData data, ref SubTask subTask)
	{
		if(subTask == null) return data.jumps;
		return Singleton<ChallengeController>.Instance.subHelper.subData[subTask.type][(subTask.isMultiple ? mainTask.cell : 0)].jumps;
	}

	public static float GetSlides(MainTask mainTask, ref ChallengeCheckers.CheckerData data, ref SubTask subTask)
	{
		if(subTask == null) return data.slides;
		return Singleton<ChallengeController>.Instance.subHelper.subData[subTask.type][(subTask.isMultiple ? mainTask.cell : 0)].slides;
	}

	public static float GetGemsUsed(MainTask mainTask, ref ChallengeCheckers.CheckerData data, ref SubTask subTask)
	{
		if(subTask == null) return data.gems;
		return Singleton<ChallengeController>.Instance.subHelper.subData[subTask.type][(subTask.isMultiple ? mainTask.cell : 0)].gems;
	}

	public static float GetSoulWhileDead(MainTask mainTask, ref ChallengeCheckers.CheckerData data, ref SubTask subTask)
	{
		if(subTask == null) return data.soulWhileDead;
		return Singleton<ChallengeController>.Instance.subHelper.subData[subTask.type][(subTask.isMultiple ? mainTask.cell : 0)].soulWhileDead;
	}
}

/// <summary>
/// A MainTask that reports itself as a gems task whatever its type field holds.
/// </summary>
public class MainTaskGemsUsed : MainTask
{
	public MainTaskGemsUsed(List<MainTask> listToFill, string tname, string message, float limitFactor, AnimationCurve growCurve, float chance, ChallengeCheckers.CompareType compareType, MainTask.Type type, params SubTask.Type[] ignoredSubTask) : base(listToFill, tname, message, limitFactor, growCurve, chance, compareType, type, ignoredSubTask)
	{

	}

	public override bool IsGemsTask()
	{
		return true;
	}
}
