/*
 * One objective: type, target value, and description text that defaults to empty.
 */
using System;
using Boo.Lang;

[Serializable]
public class LevelObjective
{
	public LevelObjectiveType Type;

	public float TargetValue;

	public string OverDescription;

	public LevelObjective()
	{
		OverDescription = string.Empty;
	}
}
