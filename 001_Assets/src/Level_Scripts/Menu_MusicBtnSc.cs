/*
 * Toggles music or sound effects when the sibling Menu_BtnSc reports Active, with thisMusic
 * choosing the channel, and keeps two renderers showing the channel's state in Sound: rend[0]
 * while it is on, rend[1] while it is off.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class Menu_MusicBtnSc : UnityEngine.MonoBehaviour
{
	
	private Menu_BtnSc myBtn;
	
	public bool thisMusic;
	
	public UnityEngine.Renderer[] rend;
	
	public Menu_MusicBtnSc()
	{
	}
	
	public virtual void Start()
	{
		myBtn = (Menu_BtnSc)transform.GetComponent(typeof(Menu_BtnSc));
	}
	
	public virtual void Update()
	{
		if (myBtn.Active)
		{
			if (thisMusic)
			{
				Sound.SwitchMusic();
			}
			else
			{
				Sound.SwitchSound();
			}
		}
		if (thisMusic)
		{
			// Testing rend[0].enabled as well means the renderers are only written on frames where
			// the shown icon disagrees with Sound.
			if (Sound.MusicActive && !rend[0].enabled)
			{
				rend[0].enabled = true;
				rend[1].enabled = false;
			}
			if (!Sound.MusicActive && rend[0].enabled)
			{
				rend[0].enabled = false;
				rend[1].enabled = true;
			}
		}
		else
		{
			if (Sound.SounActive && !rend[0].enabled)
			{
				rend[0].enabled = true;
				rend[1].enabled = false;
			}
			if (!Sound.SounActive && rend[0].enabled)
			{
				rend[0].enabled = false;
				rend[1].enabled = true;
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
