// Stand-in for the SplitForce A/B-testing SDK (UnitySplitForce): prints initialisation and each tracked goal.
using System;
using System.Collections;
using UnityEngine;

namespace UnitySplitForce
{
	public class SFManager
	{
		public static readonly SFManager Instance = new SFManager();

		public Action<bool, Hashtable> initCallback;

		private bool initialised;

		public static void Init(string appId, string apiKey)
		{
			Debug.Log("[SplitForce] Init " + appId);
			Instance.initialised = true;
			if (Instance.initCallback != null)
			{
				Instance.initCallback(false, new Hashtable());
			}
		}

		public SFVariation getExperiment(string experiment)
		{
			Debug.Log("[SplitForce] getExperiment " + experiment + (initialised ? "" : ": not initialised"));
			return initialised ? new SFVariation(experiment) : null;
		}
	}

	public class SFVariation
	{
		private readonly string experiment;

		public SFVariation(string experiment)
		{
			this.experiment = experiment;
		}

		public void trackQuantifiedGoal(string goal, double quantity)
		{
			Debug.Log("[SplitForce] " + experiment + ": goal " + goal + " = " + quantity);
		}

		public void endVariation()
		{
			Debug.Log("[SplitForce] " + experiment + ": end variation");
		}
	}
}
