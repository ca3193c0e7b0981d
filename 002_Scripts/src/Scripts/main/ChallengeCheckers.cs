/*
 * Data types and comparison used to judge challenge progress. CheckerData is a value-type bundle
 * of run counters and state flags. SubHelper keeps one or three CheckerData slots per SubTask
 * type. SimpleCheck compares a counter with a limit according to CompareType. MainTask uses
 * SimpleCheck as its default check and reads SubHelper slots through ChallengeController.
 */
using System.Collections.Generic;


public class ChallengeCheckers {

	/// <summary>
	/// COMPARE_LESS and COMPARE_GREATER are inclusive (&lt;= and &gt;=), so reaching the limit
	/// exactly counts as passing.
	/// </summary>
	public enum CompareType
	{
		COMPARE_LESS,
		COMPARE_EQUALS,
		COMPARE_GREATER,
		COMPARE_NOT,
	}

	public class SubHelper
	{
		public Dictionary<SubTask.Type, CheckerData[]> subData = new Dictionary<SubTask.Type, CheckerData[]>();

		/// <summary>
		/// Fills a slot array for every type below TYPE_END, so this depends on TYPE_END being the
		/// last enum value. Types from TYPE_SUB_ANY_ANIM_FORM on get three slots, earlier types get
		/// one.
		/// </summary>
		public SubHelper()
		{
			for(int i = 0; i < (int)SubTask.Type.TYPE_END; i++)
			{
				if(i >= (int)SubTask.Type.TYPE_SUB_ANY_ANIM_FORM)
				{
					subData.Add((SubTask.Type)i, new CheckerData[]{new CheckerData(), new CheckerData(), new CheckerData()});
				}else
				{
					subData.Add((SubTask.Type)i, new CheckerData[]{new CheckerData()});
				}
			}
		}
	}

	/// <summary>
	/// A struct, so assignments copy it; it is passed by ref to update it in place.
	/// </summary>
	public struct CheckerData
	{
		public float score;
		public float distance;
		public int collectSouls;
		public int collectPickUps;
		public int spendSouls;
		public int gatherShards;
		public int tutorTask1;
		public int tutorTask2;
		public int tutorTask3;
		public float spendTime;
		public int jumps;
		public int slides;
		public int gems;
		public int soulWhileDead;


		public bool isRun;
		public bool isSlide;
		public bool isTurn;
		public bool isJump;

		public int animalForm;
		public int characterType;
		public int location;

		public bool isMagnet;
		public bool isShild;
		public bool isRunNoLimit;
		public bool isMonsterBehinde;
		public bool isDead;
		public int runningSide;

		/// <summary>
		/// Sums only the numeric counters; the tutor fields, flags, form, character, location and
		/// running side are left unchanged. For example, distance 10 plus 5 gives 15.
		/// </summary>
		public void Add(ref CheckerData otherData)
		{
			score += otherData.score;
			distance += otherData.distance;
			collectSouls += otherData.collectSouls;
			collectPickUps += otherData.collectPickUps;
			spendSouls += otherData.spendSouls;
			gatherShards += otherData.gatherShards;
			spendTime += otherData.spendTime;
			jumps += otherData.jumps;
			slides += otherData.slides;
			gems += otherData.gems;
			soulWhileDead += otherData.soulWhileDead;
		}

	}

	/// <summary>
	/// isPerSession is accepted to match the delegate signature but plays no part in the result.
	/// </summary>
	public static bool SimpleCheck(float count, float limmit, CompareType compareType, bool isPerSession)
	{
		return LimmitChecker(count, limmit, compareType);
	}

	/// <summary>
	/// Only this class can set it, and the code shown never does, so it stays a default struct with
	/// all values zero or false.
	/// </summary>
	public static CheckerData EmptyCheckerData { get; private set;}

	/// <summary>
	/// COMPARE_EQUALS uses exact float equality, and an unknown compareType yields false. Example:
	/// value 5, limit 5, COMPARE_LESS gives true.
	/// </summary>
	static private bool LimmitChecker(float value, float limmit, CompareType compareType)
	{
		switch(compareType)
		{
		case ChallengeCheckers.CompareType.COMPARE_LESS:return (value <= limmit); 
		case ChallengeCheckers.CompareType.COMPARE_EQUALS:return (value == limmit); 
		case ChallengeCheckers.CompareType.COMPARE_GREATER:return (value >= limmit); 
		case ChallengeCheckers.CompareType.COMPARE_NOT:return (value != limmit); 
			default:return false;
		}
	}
}
