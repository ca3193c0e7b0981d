/*
 * Base reward class. Subclasses override Type to tag themselves with an ObjectType, and the base
 * itself reports None.
 */
using UnityEngine;

[System.Serializable]
public class LevelRewardObject
{
    [System.Serializable]
    public enum ObjectType
    {
        None,
        BoostLevel,
        PickUp,
        Multiplier,
        CollectedSoulValue,
        Gems
    }

    public LevelRewardObject()
    {
    }

    public virtual ObjectType Type
    {
        get
        {
            return ObjectType.None;
        }
    }
}
