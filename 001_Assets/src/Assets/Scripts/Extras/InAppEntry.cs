/*
 * Holds one in-app offer's display text, texture name, price, bonus text, type, value and
 * reference ids; it has no methods.
 */
using System;
using UnityEngine;

[Serializable]
public class InAppEntry
{
	public string Description;
	
	public string SubDescription;
	
	public string DisplayTexture;
	
	public string DisplayPrice;
	
	public string BonusString;
	
	public InAppType Type;
	
	public int Value;
	
	public string ReferenceId;
	
	public string AndroidReferenceId;
	
	public string AmazonReferenceId;
}
