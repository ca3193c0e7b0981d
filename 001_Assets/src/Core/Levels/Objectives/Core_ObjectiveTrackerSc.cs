/*
 * Reports the state of the three tasks of the next level's challenge, always read for
 * PlayerLevel+1 through Core_LevelControlSc. The session and level controllers are found on
 * "SceneControl" the first time they are needed. UpdateProgress counts the finished objectives,
 * lets ChallengeController update its data, and calls NextLevel only when all three are done.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Core_ObjectiveTrackerSc : MonoBehaviour
{
	private Core_SesStatControlSc SSC;

	private Core_LevelControlSc LC;

    public virtual void LoadCurrentObjectives()
    {
    }

    /// <summary>
    /// Uses the first of tasks 0 to 2 whose type is TASK_SHARDS; it is true only while counter is
    /// below limmit, so limmit 10 with counter 7 gives true and counter 10 gives false.
    /// </summary>
    public virtual bool GetSoulShardsMod()
    {
        if (!SSC)
        {
            SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
        }
        if (!LC)
        {
            LC = (Core_LevelControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
        }
        MainTask mainTask = null;
        if (LC.GetLevelData(LC.PlayerLevel + 1).LevelChallange.tasks[0].type == MainTask.Type.TASK_SHARDS)
        {
            mainTask = LC.GetLevelData(LC.PlayerLevel + 1).LevelChallange.tasks[0] as MainTask;
        }
        else if (LC.GetLevelData(LC.PlayerLevel + 1).LevelChallange.tasks[1].type == MainTask.Type.TASK_SHARDS)
        {
            mainTask = LC.GetLevelData(LC.PlayerLevel + 1).LevelChallange.tasks[1] as MainTask;
        }
        else if (LC.GetLevelData(LC.PlayerLevel + 1).LevelChallange.tasks[2].type == MainTask.Type.TASK_SHARDS)
        {
            mainTask = LC.GetLevelData(LC.PlayerLevel + 1).LevelChallange.tasks[2] as MainTask;
        }
        return (mainTask != null && !(mainTask.limmit <= mainTask.counter)) ? true : false;
    }

    public virtual MainTask GetCurrentObjective(int index)
    {
        if (!LC)
        {
            LC = (Core_LevelControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
        }
        return LC.GetLevelData(LC.PlayerLevel + 1).LevelChallange.tasks[index] as MainTask;
    }

    /// <summary>
    /// Counts as done at progress of 1 or more, while GetObjectiveAlreadyCompleted needs exactly 1.
    /// </summary>
    public virtual bool GetObjectiveStatus(int index)
    {
        float taskProgress;
        if (!LC)
        {
            LC = (Core_LevelControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
        }
        taskProgress = ((MainTask)LC.GetLevelData(LC.PlayerLevel + 1).LevelChallange.tasks[index]).GetTaskProgress();
        return taskProgress >= 1f ? true : false;
    }

    public virtual bool GetObjectiveAlreadyCompleted(int index)
    {
        if (!LC)
        {
            LC = (Core_LevelControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
        }
        MainTask mainTask = (MainTask)LC.GetLevelData(LC.PlayerLevel + 1).LevelChallange.tasks[index];
        return (mainTask.GetTaskProgress() == 1f) ? true : false;
    }

    /// <summary>
    /// Sets an "Obj_n" flag for each finished objective and returns a count from 0 to 3; it only
    /// ever sets flags to 1, and NextLevel resets them to 0.
    /// </summary>
    public virtual int GetProgress()
    {
        int completed;
        if (!SSC)
        {
            SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
        }
        if (!LC)
        {
            LC = (Core_LevelControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
        }
        completed = default(int);
        if (GetObjectiveStatus(0))
        {
            PlayerPrefs.SetInt("Obj_1", 1);
            completed++;
            Debug.Log((object)"Objective 1 is Completed");
        }
        if (GetObjectiveStatus(1))
        {
            PlayerPrefs.SetInt("Obj_2", 1);
            completed++;
            Debug.Log((object)"Objective 2 is Completed");
        }
        if (GetObjectiveStatus(2))
        {
            PlayerPrefs.SetInt("Obj_3", 1);
            completed++;
            Debug.Log((object)"Objective 3 is Completed");
        }
        return completed;
    }

    public virtual void UpdateProgress()
    {
        // GetProgress runs first because it finds LC, which the next line uses directly;
        // UpdateAndClearData then gets the level number from before NextLevel can advance it.
        int progress = GetProgress();
        Singleton<ChallengeController>.Instance.UpdateAndClearData(LC.PlayerLevel + 1);
        if (progress == 3)
        {
            LC.NextLevel();
            Singleton<ChallengeController>.Instance.ClearTmpData();
        }
    }

    public virtual void AddNextChallenge()
    {
    }

    public virtual void Main()
    {
    }
}
