/*
 * Reports goals for the "Difficulty Experiment" test unless SwitchOff is set. Each report method
 * looks up the experiment by name, records one quantified goal and then ends the variation.
 * Nothing is sent when the lookup returns null.
 */
using System;
using UnitySplitForce;
using Boo.Lang.Runtime;
[Serializable]
public class AnalyticsSc : UnityEngine.MonoBehaviour
{
	public bool SwitchOff;
	Core_CharacterControllerSc CC;
	Core_CoinControlSc CoinC;
	
	public virtual void  Start()
	{
	}
	
	public virtual void  ReciveExperiment()
	{
	}
	
	public virtual void  ReportExperiment()
	{
		if (!this.SwitchOff)
		{
			SFVariation exprimint = SFManager.Instance.getExperiment("Difficulty Experiment");
			if (!RuntimeServices.EqualityOperator(exprimint, null))
			{
				// The goal is always recorded with a weight of 1, so each call counts one run
				// session.
				int SpawnConfigWeight = 1;
				exprimint.trackQuantifiedGoal("Run Session", SpawnConfigWeight);
				exprimint.endVariation();
				UnityEngine.Debug.Log("Experement Reported.");
			}
			else
			{
				UnityEngine.Debug.Log("Unable to report Experement.");
			}
		}
	}
	
	public virtual void  ReportGemExperiment()
	{
		if (!this.SwitchOff)
		{
			SFVariation exprimint = SFManager.Instance.getExperiment("Difficulty Experiment");
			if (!RuntimeServices.EqualityOperator(exprimint, null))
			{
				exprimint.trackQuantifiedGoal("SpiritRun Bought", 1);
				exprimint.endVariation();
			}
		}
	}
}
