using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An extra condition on a MainTask. Its type selects the counter slots in SubHelper, and value
/// holds the chosen variant.
/// </summary>
public class SubTask {
	public enum Type
	{
		/// <summary>
		/// Starting at -1 puts TYPE_SUB_RUN at 0, so TYPE_END equals the number of valid types that
		/// SubHelper loops over.
		/// </summary>
		TYPE_SUB_INVALID = -1,
		TYPE_SUB_RUN,
		TYPE_SUB_JUMP,
		TYPE_SUB_SLIDE,
		TYPE_SUB_TURN,
		TYPE_SUB_WHILE_GEM_MAGNET,
		TYPE_SUB_WHILE_GEM_SHILD,
		TYPE_SUB_WHILE_GEM_RUN_NO_LIMIT,
		TYPE_SUB_WHILE_MONSTER,
		/// <summary>
		/// Types from here on get three counter slots in SubHelper, so reordering this enum changes
		/// slot counts.
		/// </summary>
		TYPE_SUB_ANY_ANIM_FORM,
		TYPE_SUB_WHILE_RUN_BY_SIDE,
		TYPE_SUB_ANIM_FORM,
		TYPE_SUB_WHYLE_LOCATION,
		TYPE_SUB_WHILE_CHARACTER,
		TYPE_END,
	}

	public SubTask.Type type;
	public string tname;
	public string message;
	public bool isMultiple;
	public float difficulty;
	public int minDifficulty = -1;
	public int maxDifficulty = -1;
	public int index;
	public int value;

	public SubTask(List<SubTask> subTasks, string tname, string message, SubTask.Type type, float difficulty, bool isMultiple = false, int value = 0)
	{
		this.tname = tname;
		this.message = message;
		this.type = type;
		this.value = value;
		this.isMultiple = isMultiple;
		this.difficulty = difficulty;
		
		// index is set only when a list is given; otherwise it stays 0.
		if(subTasks != null)
		{
			index = subTasks.Count;
			subTasks.Add(this);
		}
	}

	public virtual void MakeRandomValue(int level)
	{
		value = 0;
	}

	/// <summary>
	/// Every field is a value type or a string, so the shallow copy shares nothing mutable.
	/// </summary>
	public SubTask Copy()
	{
		return (SubTask)MemberwiseClone();
	}

	public  virtual string GetMessage()
	{
		return message;
	}
}

public class SubTaskAnimal : SubTask
{
	 public static string[] valueToStr = new string[]
	 {
	 	"wolf",
	 	"olther1",
	 	"olther2",
	 	"olther3",
	 	"olther4",
	 	"olther5",
	 	"olther6",
	 	"olther7",
	 	"olther8",
	 	"olther9",
	 	
	 };

	public SubTaskAnimal(List<SubTask> subTasks, string tname, string message, SubTask.Type type, float difficulty, bool isMultiple = false, int value = 0)
		: base(subTasks, tname, message, type, difficulty, isMultiple, value)
	{
		
	}

	/// <summary>
	/// Below level 15 the result is 0. Level 15 gives 1 and level 20 gives 2, rising by one every 5
	/// levels up to 8 at level 50. From level 55 the pick is random in 0..8, because the upper
	/// bound is exclusive.
	/// </summary>
	public override void MakeRandomValue(int level)
	{
		int max = Mathf.Min(valueToStr.Length, (level - 15) / 5 + 1);
		if(level < 15)
		{
			value = 0;
		}
		else if(max < valueToStr.Length - 1)
		{
			value = max;
		}else
		{
			value = Random.Range(0, valueToStr.Length - 1);
		}
		// If the chosen entry has one of these names, the previous entry is used instead.
		if(valueToStr[value] == "HeavyPanda" || valueToStr[value] == "ThunderRhino")
		{
			value--;
		}
	}

	public override string GetMessage()
	{
		// Clamping lets an out-of-range value still show a name.
		var saveVal = Mathf.Clamp(value, 0, valueToStr.Length - 1);
		return string.Format(message, Singleton<LocalizationController>.Instance.GetStr(valueToStr[saveVal]));
	}
}

public class SubTaskCharacter : SubTask
{
	 public static string[] valueToStr = new string[]
	 {
	 	"Human",
	 	"olther1H",
	 	"olther2H",
	 	"olther3H",
	 	"olther4H",
	 	"olther5H",
	 	"olther6H",
	 	"olther7H",
	 	"olther8H",
	 	"Panda",
	 };

	public SubTaskCharacter(List<SubTask> subTasks, string tname, string message, SubTask.Type type, float difficulty, bool isMultiple = false, int value = 0)
		: base(subTasks, tname, message, type, difficulty, isMultiple, value)
	{
		
	}

	/// <summary>
	/// There is no level guard, but the value is raised to at least 1. Level 30 gives 4. From level
	/// 55 the pick is random in 0..8, so the last entry is not reached.
	/// </summary>
	public override void MakeRandomValue(int level)
	{
		int max = Mathf.Min(valueToStr.Length, (level - 15) / 5 + 1);
		if(max < valueToStr.Length - 1)
		{
			value = max;
			if(value < 1) value= 1;
		}else
		{
			value = Random.Range(0, valueToStr.Length - 1);
		}
		if(valueToStr[value] == "HeavyPanda" || valueToStr[value] == "ThunderRhino")
		{
			value--;
		}
	}

	public override string GetMessage()
	{
		var saveVal = Mathf.Clamp(value, 0, valueToStr.Length - 1);
		return string.Format(message, Singleton<LocalizationController>.Instance.GetStr(valueToStr[saveVal]));
	}
}

public class SubTaskLand : SubTask
{
	public static string[] valueToStr = new string[]
	{
		"Wooden",
		"Mountain",
		"Lava",
		"Snow",
	};

	public SubTaskLand(List<SubTask> subTasks, string tname, string message, SubTask.Type type, float difficulty, bool isMultiple = false, int value = 0)
		: base(subTasks, tname, message, type, difficulty, isMultiple, value)
	{
		
	}
	
	/// <summary>
	/// Gives 2 or 3. GetMessage shows value - 1, so this reads "Mountain" or "Lava".
	/// </summary>
	public override void MakeRandomValue(int level)
	{
		value = Random.Range(2, valueToStr.Length);
	}

	public override string GetMessage()
	{
		var saveVal = Mathf.Clamp(value - 1, 0, valueToStr.Length - 1);
		return string.Format(message, Singleton<LocalizationController>.Instance.GetStr(valueToStr[saveVal]));
	}
}

public class SubTaskWhileSide : SubTask
{
	public static string[] valueToStr = new string[]
	{
		"Left",
		"Center",
		"Right"
	};

	public SubTaskWhileSide(List<SubTask> subTasks, string tname, string message, SubTask.Type type, float difficulty, bool isMultiple = false, int value = 0)
		: base(subTasks, tname, message, type, difficulty, isMultiple, value)
	{
		
	}
	
	/// <summary>
	/// Gives -1 or 1, never 0. GetMessage adds 1, giving "Left" or "Right".
	/// </summary>
	public override void MakeRandomValue(int level)
	{
		value = Random.Range(-1.0f, 1.0f) >= 0 ? 1 : -1;
	}
	
	public override string GetMessage()
	{
		var saveVal = Mathf.Clamp(value + 1, 0, valueToStr.Length - 1);
		return string.Format(message, Singleton<LocalizationController>.Instance.GetStr(valueToStr[saveVal]));
	}
}
