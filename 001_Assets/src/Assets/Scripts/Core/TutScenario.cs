/*
 * Serializable data describing a tutorial scenario: the tiles to lay out, the timed messages and a
 * TutScript reference. Nothing in this data acts on its own.
 */
using System;
using UnityEngine;

[Serializable]
public class TutTile
{
    public Vector3 TileIndex;
    public bool TileStartFlag;
    public int TileSoulsLine = 4;
    public int TileSouls;
}

[Serializable]
public class TutMsg
{
    public string Text;
    public TutMsgAnim TextAnimation;
    public float Length = 2;
    public float StartTime;

    public TutAnim ShowAnimation;

    /// <summary>
    /// Played is not serialized, so it is false each time the data is loaded.
    /// </summary>
    [NonSerialized]
    public bool Played;
}

[Serializable]
public class TutScenario
{
    public string ScenarioName;
    public TutTile[] TilesArr;
    public TutMsg[] MsgArr;
    public TutScript TutScript;
}
