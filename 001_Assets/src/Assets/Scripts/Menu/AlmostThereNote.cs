/*
 * Serializable record pairing description and icon strings with a scene transform, two text meshes
 * and a material.
 */
using System;

[Serializable]
public class AlmostThereNote
{
    public string Descr;
    public string Icon;
    public UnityEngine.Transform Trans;
    public UnityEngine.TextMesh anim_text;
    public UnityEngine.TextMesh anim_shadow;
    public UnityEngine.Material anim_icon;
}
