/*
 * Pools the parrot and crow objects that sit on tiles during a run. A timer raises PendingBirds,
 * but only outside the tutorial while a session runs. FetchBird spends one pending count and
 * places a bird at the tile's BirdPos, reusing a pooled instance or instantiating a prefab.
 * ReturnBird and ReturnAllBirds deactivate birds and file them back into the pool for their type.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class BirdPoolSc : UnityEngine.MonoBehaviour
{
	List<BirdSc> ParrotPool = new List<BirdSc>();
	List<BirdSc> CrowPool = new List<BirdSc>();
	public UnityEngine.Transform ParrotPref;
	public UnityEngine.Transform CrowPref;
	public int PendingBirds;
	Core_TutorialControlSc TC;
	
	public virtual void  Start()
	{
		// GetBirds is invoked by name after a 30-second delay and then every 15 seconds, so
		// renaming the method silently stops the timer.
		this.InvokeRepeating("GetBirds", 30f, 15f);
		this.TC = (Core_TutorialControlSc)UnityEngine.GameObject.Find("TutorialControl").GetComponent(typeof(Core_TutorialControlSc));
	}
	
	public virtual void  GetBirds()
	{
		if (!this.TC.TutorialActive && GameInfo.SessionInProgress)
		{
			// Integer Random.Range excludes the upper bound, so each tick adds 1 or 2.
			this.PendingBirds += UnityEngine.Random.Range(1, 3);
		}
	}
	
	public virtual void  ReturnAllBirds()
	{
		System.Collections.IEnumerator children = this.transform.GetEnumerator();
		while (children.MoveNext())
		{
			object current;
			current = children.Current;
			UnityEngine.Transform child;
			if (!(current is UnityEngine.Transform))
			{
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.Transform));
			}
			child = (UnityEngine.Transform)current;
			// Only active children are returned. Inactive ones were already filed by ReturnBird,
			// and returning them again would put duplicates in a pool.
			if (child.gameObject.active)
			{
				this.ReturnBird((BirdSc)child.GetComponent(typeof(BirdSc)));
				UnityScript.Lang.UnityRuntimeServices.Update(children, child);
			}
		}
	}
	
	public virtual void  ReturnBird(BirdSc TrgBird)
	{
		if (TrgBird.birdType == 0)
		{
			this.ParrotPool.Add(TrgBird);
		}
		if (TrgBird.birdType == 1)
		{
			this.CrowPool.Add(TrgBird);
		}
		TrgBird.gameObject.SetActive(false);
	}
	
	public virtual void  FetchBird(Tile TrgTile)
	{
		// The pending count drops even when the tile's config produces no bird.
		--this.PendingBirds;
		int NewType;
		NewType = default(int);
		// Config 3 gives a crow (type 1) and config 1 gives a parrot (type 0). Any other config
		// maps to 3, which means no bird is placed.
		if (TrgTile.TileInfo.Config == 3)
		{
			NewType = 1;
		}
		else
		{
			if (TrgTile.TileInfo.Config == 1)
			{
				NewType = 0;
			}
			else
			{
				NewType = 3;
			}
		}
		if (NewType != 3)
		{
			BirdSc Bird = null;
			List<BirdSc> Curpool = null;
			if (NewType == 0)
			{
				Curpool = this.ParrotPool;
			}
			if (NewType == 1)
			{
				Curpool = this.CrowPool;
			}
			if (Curpool.Count > 0)
			{
				Bird = Curpool[0];
				Curpool.RemoveAt(0);
				Bird.gameObject.SetActive(true);
			}
			else
			{
				UnityEngine.Transform NewTransform = null;
				if (NewType == 0)
				{
					NewTransform = (UnityEngine.Transform)UnityEngine.Object.Instantiate(this.ParrotPref);
				}
				if (NewType == 1)
				{
					NewTransform = (UnityEngine.Transform)UnityEngine.Object.Instantiate(this.CrowPref);
				}
				NewTransform.parent = this.transform;
				Bird = (BirdSc)NewTransform.GetComponent(typeof(BirdSc));
				// New instances get a back-reference so they can hand themselves back to this
				// pool.
				Bird.BP = this;
			}
			Bird.IniBird(TrgTile.TileInfo.BirdPos);
		}
	}
}
