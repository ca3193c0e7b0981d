/*
 * A reward subtype that carries no data and only reports the BoostLevel type.
 */
using UnityEngine;

[System.Serializable]
public class LevelRewardBoost : LevelRewardObject
{
    public LevelRewardBoost()
    {
    }

    public override LevelRewardObject.ObjectType Type
    {
        get
        {
            return ObjectType.BoostLevel;
        }
    }
}
