/*
 * Plays all game audio through the static Sound class, which holds the scene's audio sources and
 * the sound and music flags, while Core_SoundSc supplies the clip sets and drives it.
 * Core_SoundSc.Start calls IniSound to find the sources by object name, then loads the flags from
 * PlayerPrefs. Its Update calls Sound.Update each frame, which replays registered loops, ties
 * pitch to GameInfo.TimeFlow, fades the magnet and wind loops and swaps footstep clips. One-shot
 * Play methods sound only while their flag is on, and coroutines sequence music fades around the
 * menu and run start.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public static class Sound
{
	[System.NonSerialized]
	public static bool SounActive;
	[System.NonSerialized]
	public static bool MusicActive;
	[System.NonSerialized]
	public static Core_SoundSc SD;
	[System.NonSerialized]
	private static Core_CharacteReaderSc CR;
	[System.NonSerialized]
	private static Core_CharacterControllerSc CC;
	[System.NonSerialized]
	private static AudioSource ASource;
	[System.NonSerialized]
	private static AudioSource FootSource;
	[System.NonSerialized]
	private static AudioSource CoinSource;
	[System.NonSerialized]
	public static AudioSource MusicSource;
	[System.NonSerialized]
	private static AudioSource LoopMagnetSource;
	[System.NonSerialized]
	private static AudioSource LoopWindSource;
	/// <summary>
	/// Each coin pickup raises this by 0.05, and Update eases it back toward 1.
	/// </summary>
	[System.NonSerialized]
	private static float CoinPitch;
	[System.NonSerialized]
	private static float GemsPitch;
	[System.NonSerialized]
	private static float loopAnim_Magnet;
	[System.NonSerialized]
	private static float loopAnim_Wind;
	[System.NonSerialized]
	private static bool musicLoop;
	/// <summary>
	/// Each clip here is replayed by UpdateLoop whenever its stored length has passed. AddLoop
	/// keeps at most one entry per clip.
	/// </summary>
	[System.NonSerialized]
	public static System.Collections.Generic.List<AudioLoop> LoopList = new System.Collections.Generic.List<AudioLoop>();
	
	/// <summary>
	/// Must run before any other member, because every method reads these sources or SD. Each
	/// lookup needs an active scene object with exactly that name.
	/// </summary>
	public static void IniSound()
	{
		Sound.SD = GameObject.Find("SoundControl").GetComponent(typeof(Core_SoundSc)) as Core_SoundSc;
		Sound.CR = GameObject.Find("CharacterReader").GetComponent(typeof(Core_CharacteReaderSc)) as Core_CharacteReaderSc;
		Sound.CC = GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc)) as Core_CharacterControllerSc;
		Sound.ASource = GameObject.Find("Main Camera").GetComponent(typeof(AudioSource)) as AudioSource;
		Sound.FootSource = GameObject.Find("Audio_Foot").GetComponent(typeof(AudioSource)) as AudioSource;
		Sound.CoinSource = GameObject.Find("Audio_Coin").GetComponent(typeof(AudioSource)) as AudioSource;
		Sound.MusicSource = GameObject.Find("Audio_Music").GetComponent(typeof(AudioSource)) as AudioSource;
		Sound.LoopMagnetSource = GameObject.Find("Audio_MagnetLoop").GetComponent(typeof(AudioSource)) as AudioSource;
		Sound.LoopWindSource = GameObject.Find("Audio_WindLoop").GetComponent(typeof(AudioSource)) as AudioSource;
		Sound.LoopMagnetSource.clip = Sound.SD.FXSounds.MagnetLoopSound;
		Sound.LoopMagnetSource.loop = true;
		Sound.LoopWindSource.clip = Sound.SD.FXSounds.WindLoopSound;
		Sound.LoopWindSource.loop = true;
		Sound.FootSource.clip = Sound.SD.EnvironmentSounds.Footsteps;		
	}
	
	public static void Update()
	{
		Sound.UpdateLoop();
		Sound.UpdatePitch();
		Sound.UpdateMagnetLoop();
		Sound.UpdateWindLoop();
		Sound.UpdateFootstepsSwitch();
		// Using Time.deltaTime as t closes that share of the gap each frame, about 1.7% at 60 fps.
		// So a pitch of 1.15 is back near 1.05 after about a second.
		Sound.GemsPitch = Mathf.Lerp(Sound.GemsPitch, 1, Time.deltaTime);
		Sound.CoinPitch = Mathf.Lerp(Sound.CoinPitch, 1, Time.deltaTime);
	}
	
	public static void UpdatePitch()
	{
		Sound.FootSource.pitch = GameInfo.TimeFlow;
		Sound.MusicSource.pitch = GameInfo.TimeFlow;
		Sound.LoopMagnetSource.pitch = GameInfo.TimeFlow;
		Sound.LoopWindSource.pitch = GameInfo.TimeFlow;
		Sound.ASource.pitch = GameInfo.TimeFlow;
	}
	
	public static void UpdateLoop()
	{
		int i;
		if (Sound.SounActive)
		{
			for (i = 0; i < Sound.LoopList.Count; i++)
			{
				// An entry replays once Time.time passes LStartTime plus Length. A new entry has
				// LStartTime 0, so it plays on the first update after Time.time exceeds its
				// length, as a one-shot at volume 0.2.
				if (!(Sound.LoopList[i].Length + Sound.LoopList[i].LStartTime >= Time.time))
				{
					Sound.LoopList[i].LStartTime = Time.time;
					Sound.ASource.PlayOneShot(Sound.LoopList[i].Audio, 0.2f);
				}
			}
			
		}
		
	}
	
	public static void UpdateMagnetLoop()
	{
		// The level fades toward 1 while Boost_Magnet is above 0.1 and toward 0 while it is below.
		// With sound off, or Boost_Magnet exactly 0.1, it drops straight to 0.
		if (Sound.SounActive && !(Sound.CC.Boost_Magnet <= 0.1f))
		{
			Sound.loopAnim_Magnet = Mathf.Lerp(Sound.loopAnim_Magnet, 1, Time.deltaTime);
		}
		else
		{
			if (Sound.SounActive && !(Sound.CC.Boost_Magnet >= 0.1f))
			{
				Sound.loopAnim_Magnet = Mathf.Lerp(Sound.loopAnim_Magnet, 0, Time.deltaTime);
			}
			else
			{
				Sound.loopAnim_Magnet = 0;
			}
			
		}
		
		// Below level 0.01 the source object is switched off. Above it, the object is switched
		// back on and the clip restarted, so nothing plays while silent. Volume peaks at 0.15.
		if (Sound.LoopMagnetSource.gameObject.activeSelf && !(Sound.loopAnim_Magnet >= 0.01f))
		{
			Sound.LoopMagnetSource.gameObject.SetActive(false);
		}
		
		if (!Sound.LoopMagnetSource.gameObject.activeSelf && !(Sound.loopAnim_Magnet <= 0.01f))
		{
			Sound.LoopMagnetSource.gameObject.SetActive(true);
			Sound.LoopMagnetSource.Play();
		}
		
		if (!(Sound.loopAnim_Magnet <= 0.01f))
		{
			Sound.LoopMagnetSource.volume = Sound.loopAnim_Magnet * 0.15f;
		}
		
	}
	
	public static void UpdateWindLoop()
	{
		// Same scheme as the magnet loop, but keyed on Boost_InviRun above or below 1, with volume
		// peaking at 0.1.
		if (Sound.SounActive && !(Sound.CC.Boost_InviRun <= 1))
		{
			Sound.loopAnim_Wind = Mathf.Lerp(Sound.loopAnim_Wind, 1, Time.deltaTime);
		}
		else
		{
			if (Sound.SounActive && !(Sound.CC.Boost_InviRun >= 1))
			{
				Sound.loopAnim_Wind = Mathf.Lerp(Sound.loopAnim_Wind, 0, Time.deltaTime);
			}
			else
			{
				Sound.loopAnim_Wind = 0;
			}
			
		}
		
		if (Sound.LoopWindSource.gameObject.activeSelf && !(Sound.loopAnim_Wind >= 0.01f))
		{
			Sound.LoopWindSource.gameObject.SetActive(false);
		}
		
		if (!Sound.LoopWindSource.gameObject.activeSelf && !(Sound.loopAnim_Wind <= 0.01f))
		{
			Sound.LoopWindSource.gameObject.SetActive(true);
			Sound.LoopWindSource.Play();
		}
		
		if (!(Sound.loopAnim_Wind <= 0.01f))
		{
			Sound.LoopWindSource.volume = Sound.loopAnim_Wind * 0.1f;
		}
		
	}
	
	public static void SwitchSound()
	{
		if (Sound.SounActive)
		{
			Sound.SounActive = false;
			// Saved as 1 or 0 under the key that Core_SoundSc.Start reads, so the choice survives
			// restarts.
			PlayerPrefs.SetInt("SounActive", 0);
		}
		else
		{
			Sound.SounActive = true;
			PlayerPrefs.SetInt("SounActive", 1);
		}
		
	}
	
	public static void SwitchMusic()
	{
		if (Sound.MusicActive)
		{
			Sound.MusicActive = false;
			PlayerPrefs.SetInt("MusicActive", 0);
			Sound.StopMusic();
		}
		else
		{
			Sound.MusicActive = true;
			PlayerPrefs.SetInt("MusicActive", 1);
			// Turning music on picks the run track during a session and the menu track otherwise.
			if (GameInfo.SessionInProgress)
			{
				Sound.PlayMusic();
			}
			else
			{
				Sound.PlayMenuMusic();
			}
			
		}
		
	}
	
	public static void StopAllLoops()
	{
		// Only registered loops and footsteps stop. One-shots already started keep playing.
		Sound.LoopList.Clear();
		Sound.StopFootsteps();
	}
	
	public static void PlayMusic()
	{
		if (Sound.MusicActive)
		{
			Sound.MusicSource.clip = Sound.SD.Music;
			Sound.MusicSource.loop = true;
			// Run music plays at 0.4 and menu music at 0.2.
			Sound.MusicSource.volume = 0.4f;
			Sound.MusicSource.Play();
		}
	}
	
	public static void MenuTransition()
	{
		if (Sound.MusicActive)
		{
			Sound.ASource.PlayOneShot(Sound.SD.MenuSounds.RunOutro, 0.4f);
		}
		
	}
	
	public static void StopMusic()
	{
		Sound.MusicSource.Stop();
	}
	
	public static void PlayMenuMusic()
	{
		if (Sound.MusicActive)
		{
			Sound.MusicSource.clip = Sound.SD.MusicMenu;
			Sound.MusicSource.loop = true;
			Sound.MusicSource.volume = 0.2f;
			Sound.MusicSource.Play();
		}
	}
	
	public static void PlayRunStart()
	{
		// Plays if either sound or music is on.
		if (Sound.MusicActive || Sound.SounActive)
		{
			Sound.ASource.PlayOneShot(Sound.SD.MenuSounds.RunIntro, 0.4f);
		}
		
	}
	public static void AddLoop(AudioClip TrgAudio)
	{
		int i;
		bool exist;
		exist = false;
		for (i = 0; i < Sound.LoopList.Count; i++)
		{
			if (Sound.LoopList[i].Audio == TrgAudio)
			{
				exist = true;
				break;
			}
		}
		
		if (!exist)
		{
			AudioLoop loop;
			loop = new AudioLoop();
			loop.Audio = TrgAudio;
			// Stored 0.01 s shorter than the clip, so UpdateLoop retriggers it just before it
			// ends.
			loop.Length = TrgAudio.length - 0.01f;
			Sound.LoopList.Add(loop);
		}
		
	}
	
	
	public static void RemoveLoop(AudioClip TrgAudio)
	{
		int i;
		// Only the first match is removed, which is enough because AddLoop keeps entries unique.
		for (i = 0; i < Sound.LoopList.Count; i++)
		{
			if (Sound.LoopList[i].Audio == TrgAudio)
			{
				Sound.LoopList.RemoveAt(i);
				break;
			}
		}
		
	}
	
	
	public static int GetCharGroup()
	{
		int group;
		int soundGroup;
		// Falls back to group 0 and logs an error when SoundGroup has no entry in
		// CharactersSounds, for example group 3 with only 2 entries.
		soundGroup = Sound.CR.CharacterData[Sound.CR.ActiveChar].SoundGroup;
		group = 0;
		if (soundGroup >= 0 && soundGroup < Sound.SD.CharactersSounds.Length)
		{
			group = soundGroup;
		}
		else
		{
			Debug.LogError("Sound Group Exeption.");
			group = 0;
		}
		
		return group;
	}
	
	public static void UpdateFootstepsSwitch()
	{
		bool wasPlaying;
		if (Sound.SounActive)
		{
			wasPlaying = default(bool);
			// Uses morph footsteps at volume 0.3 while ActiveBoostTime is above 0.01 and normal
			// ones at 0.086 below it. The clip is swapped only when it differs, and playback
			// restarts only if the source was playing before.
			if (!(Sound.CC.ActiveBoostTime >= 0.01f) && Sound.FootSource.clip != Sound.SD.EnvironmentSounds.Footsteps)
			{
				if (Sound.FootSource.isPlaying)
				{
					wasPlaying = true;
				}
				
				Sound.FootSource.clip = Sound.SD.EnvironmentSounds.Footsteps;
				Sound.FootSource.volume = 0.086f;
				if (wasPlaying)
				{
					wasPlaying = false;
					Sound.FootSource.Play();
				}
				
			}
			
			if (!(Sound.CC.ActiveBoostTime <= 0.01f) && Sound.FootSource.clip != Sound.SD.EnvironmentSounds.FootstepsMorph)
			{
				if (Sound.FootSource.isPlaying)
				{
					wasPlaying = true;
				}
				
				Sound.FootSource.clip = Sound.SD.EnvironmentSounds.FootstepsMorph;
				Sound.FootSource.volume = 0.3f;
				if (wasPlaying)
				{
					wasPlaying = false;
					Sound.FootSource.Play();
				}
				
			}
			
		}
		
	}
	
	public static void PlayFootsteps()
	{
		if (Sound.SounActive)
		{
			Sound.FootSource.loop = true;
			Sound.FootSource.Play();
		}
		
	}
	
	public static void StopFootsteps()
	{
		Sound.FootSource.Stop();
	}
	
	public static void PlayCoin()
	{
		if (Sound.SounActive)
		{
			// Coins and gems share CoinSource but keep separate pitch counters. For example, ten
			// quick coins starting from pitch 1 reach 1.5.
			Sound.CoinPitch += 0.05f;
			Sound.CoinSource.pitch = Sound.CoinPitch;
			Sound.CoinSource.PlayOneShot(Sound.SD.FXSounds.Pickup_Soul, 1);
		}
		
	}
	
	public static void PlayGems()
	{
		if (Sound.SounActive)
		{
			Sound.GemsPitch += 0.05f;
			Sound.CoinSource.pitch = Sound.GemsPitch;
			Sound.CoinSource.PlayOneShot(Sound.SD.FXSounds.PickUp, 1);
		}
		
	}
	
	public static void PlayCharacterJump()
	{
		int group;
		if (Sound.SounActive)
		{
			group = Sound.GetCharGroup();
			// A positive ActiveBoostTime selects the morph variants. The integer Random.Range
			// picks an index from 0 to Length-1.
			if (!(Sound.CC.ActiveBoostTime <= 0))
			{
				Sound.ASource.PlayOneShot(Sound.SD.CharactersSounds[group].MorphJump[Random.Range(0, Sound.SD.CharactersSounds[group].MorphJump.Length)], 0.4f);
			}
			else
			{
				Sound.ASource.PlayOneShot(Sound.SD.CharactersSounds[group].Jump[Random.Range(0, Sound.SD.CharactersSounds[group].Jump.Length)], 0.4f);
			}
			
		}
		
	}
	
	public static void PlayCharacterLand()
	{
		int group;
		if (Sound.SounActive)
		{
			group = Sound.GetCharGroup();
			if (!(Sound.CC.ActiveBoostTime <= 0))
			{
				Sound.ASource.PlayOneShot(Sound.SD.CharactersSounds[group].MorphLand[Random.Range(0, Sound.SD.CharactersSounds[group].MorphLand.Length)], 0.4f);
			}
			else
			{
				Sound.ASource.PlayOneShot(Sound.SD.CharactersSounds[group].Land[Random.Range(0, Sound.SD.CharactersSounds[group].Land.Length)], 0.4f);
			}
			
		}
		
	}
	
	public static void PlayCharacterSlip()
	{
		int group;
		if (Sound.SounActive)
		{
			group = Sound.GetCharGroup();
			if (!(Sound.CC.ActiveBoostTime <= 0))
			{
				Sound.ASource.PlayOneShot(Sound.SD.CharactersSounds[group].MorphSlip[Random.Range(0, Sound.SD.CharactersSounds[group].MorphSlip.Length)], 0.4f);
			}
			else
			{
				Sound.ASource.PlayOneShot(Sound.SD.CharactersSounds[group].Slip[Random.Range(0, Sound.SD.CharactersSounds[group].Slip.Length)], 0.4f);
			}
			
		}
		
	}
	
	public static void PlayCharacterMorph()
	{
		int group;
		if (Sound.SounActive)
		{
			group = Sound.GetCharGroup();
			Sound.ASource.PlayOneShot(Sound.SD.CharactersSounds[group].Morph, 0.4f);
		}
		
	}
	
	public static void PlayCharacterHit()
	{
		if (Sound.SounActive)
		{
			Sound.ASource.PlayOneShot(Sound.SD.EnvironmentSounds.Hits[Random.Range(0, Sound.SD.EnvironmentSounds.Hits.Length)], 0.16f);
		}
		
	}
	
	public static void PlayCharacterSlide()
	{
		if (Sound.SounActive)
		{
			Sound.ASource.PlayOneShot(Sound.SD.EnvironmentSounds.Slide, 0.11f);
		}
		
	}
	
	public static void PlayCharacterTurn()
	{
		if (Sound.SounActive)
		{
			Sound.ASource.PlayOneShot(Sound.SD.EnvironmentSounds.Turn, 0.04f);
		}
		
	}
	
	public static void PlayGolem()
	{
		if (Sound.SounActive)
		{
			Sound.ASource.PlayOneShot(Sound.SD.FXSounds.GolemShouts[Random.Range(0, Sound.SD.FXSounds.GolemShouts.Length)], 0.16f);
		}
		
	}
	
	public static void PlayRessurect()
	{
		if (Sound.SounActive)
		{
			Sound.ASource.PlayOneShot(Sound.SD.FXSounds.RessurectChoir, 0.16f);
		}
		
	}
	
	public static void PlayMagnet()
	{
		if (Sound.SounActive)
		{
			Sound.ASource.PlayOneShot(Sound.SD.FXSounds.MagnetSound, 0.16f);
		}
		
	}
	
	public static void PlayShield()
	{
		if (Sound.SounActive)
		{
			Sound.ASource.PlayOneShot(Sound.SD.FXSounds.ShieldSound, 0.16f);
		}
		
	}
	
	public static void PlaySpeedBoost()
	{
		if (Sound.SounActive)
		{
			Sound.ASource.PlayOneShot(Sound.SD.FXSounds.SpeedBoostSound, 0.16f);
		}
		
	}
	
	public static void PlayScoreStart()
	{
		if (Sound.SounActive)
		{
			Sound.ASource.PlayOneShot(Sound.SD.MenuSounds.ScoreStart, 0.4f);
		}
		
	}
	
	public static void PlayBtnClick()
	{
		if (Sound.SounActive)
		{
			Sound.ASource.PlayOneShot(Sound.SD.MenuSounds.BtnSound, 0.1f);
		}
		
	}
	
	public static void PlayPopUp()
	{
		if (Sound.SounActive)
		{
			Sound.ASource.PlayOneShot(Sound.SD.MenuSounds.PopUp, 0.3f);
		}
		
	}
	
	public static void PlayInAppMini()
	{
		if (Sound.SounActive)
		{
			Sound.ASource.PlayOneShot(Sound.SD.MenuSounds.InAppMini, 0.3f);
		}
		
	}
	
	public static void PlayPickUp()
	{
		if (Sound.SounActive)
		{
			Sound.ASource.PlayOneShot(Sound.SD.FXSounds.PickUp, 0.3f);
		}
		
	}
	
	/// <summary>
	/// Length is the replay interval and LStartTime the Time.time of the last play.
	/// </summary>
	[System.Serializable]
	public class AudioLoop {
		public AudioClip Audio;
		public float Length;
		public float LStartTime;
		
		public AudioLoop()
		{
		}
	}
}

/// <summary>
/// Holds one clip set per character sound group, indexed by Sound.GetCharGroup.
/// </summary>
[System.Serializable]
public class CharacterSound
{
	public AudioClip[] Jump;
	public AudioClip[] Land;
	public AudioClip[] Slip;
	public AudioClip[] MorphJump;
	public AudioClip[] MorphLand;
	public AudioClip[] MorphSlip;
	public AudioClip Morph;
	public CharacterSound()
	{
	}
}

[System.Serializable]
public class EnvironmentSound
{
	public AudioClip Footsteps;
	public AudioClip FootstepsMorph;
	public AudioClip[] Hits;
	public AudioClip Slide;
	public AudioClip Turn;
	public EnvironmentSound()
	{
	}
}

[System.Serializable]
public class FXSound
{
	public AudioClip Pickup_Soul;
	public AudioClip[] GolemShouts;
	public AudioClip RessurectChoir;
	public AudioClip MagnetSound;
	public AudioClip ShieldSound;
	public AudioClip SpeedBoostSound;
	public AudioClip MagnetLoopSound;
	public AudioClip WindLoopSound;
	public AudioClip PickUp;
	public FXSound()
	{
	}
}

[System.Serializable]
public class MenuSound
{
	public AudioClip ScoreStart;
	public AudioClip BtnSound;
	public AudioClip PopUp;
	public AudioClip InAppMini;
	public AudioClip RunIntro;
	public AudioClip RunOutro;
	public MenuSound()
	{
	}
}

/// <summary>
/// Sound reads the clips through Sound.SD, which IniSound takes from the SoundControl object.
/// </summary>
[System.Serializable]
public class Core_SoundSc : MonoBehaviour
{
	public	CharacterSound[] CharactersSounds;
	public EnvironmentSound EnvironmentSounds;
	public FXSound FXSounds;
	public MenuSound MenuSounds;
	public AudioClip Music;
	public AudioClip MusicMenu;
	
	public Core_SoundSc()
	{
	}
	
	/// <summary>
	/// Fades music from 0 to 0.2 in about 3.3 s, because volanim gains 0.3 per second.
	/// </summary>
	public virtual System.Collections.IEnumerator AnimateMusicVolume()
	{
		Sound.MusicSource.volume = 0;
		float volanim;
		volanim = default(float);
		while (volanim < 1)
		{
			Sound.MusicSource.volume = Mathf.Lerp(0, 0.2f, volanim);
			volanim += Time.deltaTime * 0.3f;
			yield return null;
		}
		
		Sound.MusicSource.volume = 0.2f;
	}
	
	/// <summary>
	/// Fades music from 0.2 to 0 in about 0.5 s.
	/// </summary>
	public virtual System.Collections.IEnumerator AnimateMusicVolumeDown()
	{
		Sound.MusicSource.volume = 0.2f;
		float volanim;
		volanim = default(float);
		while (volanim < 1)
		{
			Sound.MusicSource.volume = Mathf.Lerp(0.2f, 0, volanim);
			volanim += Time.deltaTime * 2;
			yield return null;
		}
		
		Sound.MusicSource.volume = 0;
	}
	
	/// <summary>
	/// Plays the outro, waits 1.2 s, then starts the menu music. The fade-in resets its volume to 0
	/// and raises it to 0.2.
	/// </summary>
	public virtual System.Collections.IEnumerator AnimteMenuTransition()
	{
		Sound.MenuTransition();
		yield return new WaitForSeconds(1.2f);
		Sound.PlayMenuMusic();
		StartCoroutine_Auto(AnimateMusicVolume());
	}
	
	/// <summary>
	/// Fades music down over 0.5 s, stops it, plays the run intro, and starts run music 1.4 s
	/// later.
	/// </summary>
	public virtual System.Collections.IEnumerator AnimateRunStart()
	{
		StartCoroutine_Auto(AnimateMusicVolumeDown ());
		yield return new WaitForSeconds(0.5f);
		Sound.StopMusic();
		Sound.PlayRunStart();
		yield return new WaitForSeconds(1.4f);
		Sound.PlayMusic();
	}
	
	public new virtual void Start()
	{
		Sound.IniSound();
		// On the first launch, sound and music both default to on. After that the saved values
		// apply, and any value other than 1 counts as off.
		if (!(PlayerPrefs.GetInt("FirstStart") == 1))
		{
			PlayerPrefs.SetInt("FirstStart", 1);
			PlayerPrefs.SetInt("SounActive", 1);
			PlayerPrefs.SetInt("MusicActive", 1);
		}
		Sound.SounActive = (PlayerPrefs.GetInt("SounActive") == 1 ? true : false);
		Sound.MusicActive = (PlayerPrefs.GetInt("MusicActive") == 1 ? true : false);
	}
	
	public new virtual void Update()
	{
		Sound.Update();
	}
	
	public new virtual void Main()
	{
	}
}
