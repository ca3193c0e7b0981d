/*
 * Builds a challenge of up to three tasks for one difficulty level and works out each task's
 * target count, limmit. The long constructor gives each non-null task its slot index and calls
 * MakeTaskLimmit. That method reads the task's grow curve at the difficulty, scales the result by
 * the sub-task and per-session factors, and rounds it to a step that grows with its size.
 * UpdateTmpData and ClearTmpData pass through to the three task fields.
 */
using UnityEngine;

public class Challenge
{
	/// <summary>
	/// Extra multiplier for tasks counted across sessions instead of within one session.
	/// </summary>
	public static float GLOBAL_TASK_FACTOR = 3f;
	/// <summary>
	/// Maps a difficulty level onto the curve's time axis: level 50 reads the curve at time 0.5.
	/// </summary>
	public static float LVL_TO_GROWFACTOR = 100f;

	public MainTask task1;
	public MainTask task2;
	public MainTask task3;
	public MainTask[] tasks;
	public RewardInfo[] rewards;
	
	public int difficulty;
	public int[] isSkiped = new int[3];

	public Challenge (int difficulty, params RewardInfo[] rewards)
	{
		this.difficulty = difficulty;
		this.rewards = rewards;
	}
	
	public Challenge (int difficulty, MainTask task1, MainTask task2, MainTask task3, params RewardInfo[] rewards)
	{
		this.difficulty = difficulty;
		this.task1 = task1;
		this.task2 = task2;
		this.task3 = task3;
		this.rewards = rewards;

		tasks = new [] {task1, task2, task3};

		// cell also advances on null slots, so each task keeps its position 0..2 even when an
		// earlier slot is empty.
		int cell = 0;
		foreach (var task in tasks) {
			if (task != null) {
				if (task.isAlwaysTotal){
					task.isPerSession = false;
				}
				task.cell = cell;
				MakeTaskLimmit(task);
			}
			cell++;
		}
	}

	void MakeTaskLimmit(MainTask task)
	{
		float factor = 1f;
		
		// A task whose limit is already built only has its temporary data cleared; its existing
		// limmit is kept.
		if (task.isLimmitBuilded) {
			task.ClearTmpData();
			return;
		} else {
			task.ClearTmpData();
			if (task.subTask != null) {			
				factor *= task.subTask.difficulty*(task.subTaskFactor);
			}
			factor *= task.isPerSession?1f:GLOBAL_TASK_FACTOR;
			
			Keyframe lastKey = task.growCurve.keys[task.growCurve.keys.Length-1];			
			// Example: a last key at time 1.0 gives maxLvl 100, so difficulty 101 and above takes
			// the else branch.
			int maxLvl = (int)(lastKey.time*LVL_TO_GROWFACTOR);
			if(difficulty<=maxLvl) {
				task.limmit = task.limmitFactor * factor * task.growCurve.Evaluate(difficulty/LVL_TO_GROWFACTOR);
			} else{
				// Past the curve, the limit grows 0.5% per level over 100 and is then jittered by
				// ±3%. Above 115, the level is a random 100..129 (integer Random.Range excludes
				// its max). Example: level 110, maxLim 2, factors 1 gives 2 * 1.05 = 2.1 before
				// the jitter.
				float maxLim = task.growCurve.Evaluate(LVL_TO_GROWFACTOR);
				int lvl = difficulty;
				if(difficulty>115)
					lvl = Random.Range(100,130);
				task.limmit = task.limmitFactor * factor * maxLim*(1f+0.005f*(lvl-LVL_TO_GROWFACTOR));
				task.limmit *=Random.Range(0.97f,1.03f);
			}
			// Example: difficulty 15 multiplies the limit by 30.
			if(task.isGrowByMultiplier){
				if(difficulty<10)
					task.limmit = task.limmit*(difficulty+10);
				else if(difficulty<20)
					task.limmit = task.limmit*(difficulty+15);
				else 
					task.limmit = task.limmit*(difficulty+20);
			}

			if (task.limmit <= 1) {
				task.limmit = 1;
			}
			// Rounds to a step set by the band: values up to 50 stay as they are, up to 100 round
			// to 5, up to 500 to 10, up to 2000 to 50, up to 5000 to 100, up to 15000 to 500, up
			// to 150000 to 1000, and anything larger to 10000. Example: 237 becomes 240 and 1234
			// becomes 1250.
			if (task.limmit <= 50) {
			} else if (task.limmit > 50 && task.limmit <= 100) {
				task.limmit = (int)(Mathf.Round (task.limmit / 5));
				task.limmit = task.limmit * 5;
			} else if (task.limmit > 100 && task.limmit <= 500) {
				task.limmit = (int)(Mathf.Round (task.limmit / 10));
				task.limmit = task.limmit * 10;								
			} else if (task.limmit > 500 && task.limmit <= 2000) {
				task.limmit = (int)(Mathf.Round (task.limmit / 50));
				task.limmit = task.limmit * 50;								
			} else if (task.limmit > 2000 && task.limmit <= 5000) {
				task.limmit = (int)(Mathf.Round (task.limmit / 100));
				task.limmit = task.limmit * 100;								
			} else if (task.limmit > 5000 && task.limmit <= 15000) {
				task.limmit = (int)(Mathf.Round (task.limmit / 500));
				task.limmit = task.limmit * 500;								
			} else if (task.limmit > 15000 && task.limmit <= 150000) {
				task.limmit = (int)(Mathf.Round (task.limmit / 1000));
				task.limmit = task.limmit * 1000;								
			} else {
				task.limmit = (int)(Mathf.Round (task.limmit / 10000));
				task.limmit = task.limmit * 10000;								
			}
			
			if (task.limmit <= 1) {
				task.limmit = 1;
			}
			
			// Only values above 50 were rounded, so this truncates the smaller ones, e.g. 37.8
			// becomes 37.
			task.limmit = (int)task.limmit;
		}
	}

	public void UpdateTmpData()
	{
		task1.UpdateTmpData();
		task2.UpdateTmpData();
		task3.UpdateTmpData();
	}

	public void ClearTmpData()
	{
		task1.ClearTmpData();
		task2.ClearTmpData();
		task3.ClearTmpData();
	}
}
