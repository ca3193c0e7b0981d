/*
 * Gives each subclass one shared instance; the first Instance read adopts a scene object of that
 * type or creates one, then runs AfterInitInstance once.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
	private static T instance;

	private bool isInitialised;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(T)) as T;
				if (instance == null)
				{
					instance = (T)new GameObject(typeof(T).Name).AddComponent(typeof(T));
				}
				instance.InitInstance();
			}
			return instance;
		}
	}

	protected void InitInstance()
	{
		if (instance == null)
		{
			instance = (T)this;
		}
		// A second copy that calls this is neither registered nor initialised.
		if (instance == this && !isInitialised)
		{
			isInitialised = true;
			AfterInitInstance();
		}
	}

	public virtual void AfterInitInstance()
	{
	}
}
