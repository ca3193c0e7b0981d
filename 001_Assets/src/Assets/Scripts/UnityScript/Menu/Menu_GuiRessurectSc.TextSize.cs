/*
 * Forwards text wrapping to GameGui's control, found on first use and cached.
 */
using UnityEngine;

public partial class Menu_GuiRessurectSc
{
	private Core_GuiControlSc GuiC;

	public virtual string ResolveTextSize(string input, int lineLength)
	{
		// Unity's bool test is also false for a destroyed component, which forces a new lookup.
		if (!(bool)GuiC)
		{
			GuiC = (Core_GuiControlSc)GameObject.Find("GameGui").GetComponent(typeof(Core_GuiControlSc));
		}
		return GuiC.ResolveTextSize(input, lineLength);
	}
}
