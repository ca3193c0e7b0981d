/*
 * Runs a scripted tutorial as a queue of level tiles and timed on-screen hints. LoadScenario
 * appends the current scenario's tiles to TutGenArr, and GetTile hands them out front-first to the
 * level generator, recording where the start tile and the last tile were placed. Each LateUpdate,
 * TutLogic measures the player against those two positions. Passing the start position starts the
 * scenario clock that releases messages. Passing the end position runs ScenarioSuccess, which
 * saves progress flags and advances through NextScenario. UpdateMsg animates the text and hint
 * images from the last message given to PlayTextMsd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Core_TutorialControlSc : MonoBehaviour
{
	/// <summary>
	/// Gates all per-frame work in LateUpdate; IniTutorial sets it and DeactivateTutorial or the
	/// EndTutorial scenario clears it.
	/// </summary>
	public bool TutorialActive;
	/// <summary>
	/// Index into Tutorial for the running scenario; NextScenario resets it to 0 after the last
	/// one.
	/// </summary>
	public int ActieScenario;
	private Core_CoinControlSc CC;
	/// <summary>
	/// FIFO queue of tiles still to be generated; GetTile consumes index 0, and LoadScenario
	/// appends without clearing.
	/// </summary>
	private List<TutTile> TutGenArr;
	private Core_SesStatControlSc SSC;
	/// <summary>
	/// Tile values GetTile may return as filler once the queue is empty.
	/// </summary>
	public int[] ApprovedEmptyTiles;
	public Transform TutAnimP;
	/// <summary>
	/// Slots as used below: 0 is the TextMesh message, 1 the arrow, 2 the finger tap, 3 the tilted
	/// device.
	/// </summary>
	public Transform[] TutAnimStuff;
	public AnimationCurve TextAanim;
	public AnimationCurve TextPosAnim_1;
	public AnimationCurve TextPosAnim_2;
	private bool StartSpwned;
	private Vector3 StartPos;
	private bool EndSpwned;
	private Vector3 EndPos;
	/// <summary>
	/// Seconds since the player passed the start tile; it only grows after that point, so message
	/// StartTimes count from it.
	/// </summary>
	private float ScenarioTime;
	public TutScenario[] Tutorial;
	/// <summary>
	/// Smallest player distance seen so far to EndPos; the next one is the same for StartPos. Both
	/// reset to large values, 10000 and 1000, so the first frame always records a real distance.
	/// </summary>
	private float _lastEndDistance;
	private float _lastStartDistance;
	public Core_PickUpMasterSc PickUpRef;
	/// <summary>
	/// Previous GetApprovedEmptyTile pick, kept so the same filler tile is not chosen twice in a
	/// row.
	/// </summary>
	private int lastreturn;
	private float TextAlpha;
	private float TextTrgAlphaAnimT;
	private Vector2 TextTrgPosition;
	private float TextAnimLength;
	private int TextAnimType;
	/// <summary>
	/// Image hint chosen by the last PlayTextMsd call; UpdateMsg shows or hides slots 1 to 3 from
	/// it.
	/// </summary>
	private TutAnim IAnim;

    /// <summary>
    /// The list is built here rather than in Start, so GetTile and LoadScenario can run before
    /// Start.
    /// </summary>
    public Core_TutorialControlSc()
    {
        TutGenArr = new List<TutTile>();
    }

    public virtual void Start()
	{
		// Both lookups are by scene object name and cast the component, so these objects must
		// exist when Start runs.
		SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
		CC = (Core_CoinControlSc)GameObject.Find("CoinControl").GetComponent(typeof(Core_CoinControlSc));
	}

	public virtual void IniTutorial()
	{
		TutAnimP.gameObject.SetActive(true);
		TutorialActive = true;
		// Scenario 0 is loaded by index, but ActieScenario is left unchanged, so it should already
		// be 0 (NextScenario resets it at the end).
		LoadScenario(0);
	}

	public virtual void DeactivateTutorial()
	{
		TutAnimP.gameObject.SetActive(false);
		TutorialActive = false;
	}

	public virtual void LateUpdate()
	{
		if (TutorialActive)
		{
			// Session distance is forced to zero every frame while the tutorial runs.
			SSC.Distance = (FloatEnc)0;
			TutorialOverride();
			TutLogic();
			UpdateMsg();
		}
	}

	/// <summary>
	/// Detects when the player has passed a point: the distance shrinks while the player approaches
	/// it and stops shrinking once the player is past it. For example, distances of 5, 3 and 1 keep
	/// updating the minimum, and a following 2 takes the else branch.
	/// </summary>
	public virtual void TutLogic()
	{
		if (StartSpwned && !GameInfo.PlayerSc.Dead)
		{
			if ((GameInfo.PlayerT.position - StartPos).magnitude < _lastStartDistance)
			{
				_lastStartDistance = (GameInfo.PlayerT.position - StartPos).magnitude;
			}
			else
			{
				ScenarioTime += Time.deltaTime;
				UpdateMsgStart();
			}
		}
		// The end check is skipped while time is almost stopped (timeScale at or below 0.05), so a
		// pause cannot trigger success.
		if (EndSpwned && !GameInfo.PlayerSc.Dead && !(Time.timeScale <= 0.05f))
		{
			if ((GameInfo.PlayerT.position - EndPos).magnitude < _lastEndDistance)
			{
				_lastEndDistance = (GameInfo.PlayerT.position - EndPos).magnitude;
			}
			else
			{
				// ScenarioSuccess clears EndSpwned on its first step, so the coroutine is started
				// only once per scenario.
				StartCoroutine(ScenarioSuccess());
			}
		}
	}

	public virtual void NextScenario()
	{
		ActieScenario++;
		// Past the last scenario, the tutorial is switched off and the index returns to 0 for a
		// later run.
		if (ActieScenario < Tutorial.Length)
		{
			LoadScenario(ActieScenario);
		}
		else
		{
			DeactivateTutorial();
			ActieScenario = 0;
			Debug.Log("Tutorial Ended.");
		}
	}

	/// <summary>
	/// Coroutine: most scripts finish in the same frame, but EndTutorial waits for the resurrection
	/// animation to release anim_ressLock before it ends the session. NextScenario runs on every
	/// path.
	/// </summary>
	public virtual IEnumerator ScenarioSuccess()
	{
        EndSpwned = false;
		Debug.Log("ScenarioSuccess");
		if (Tutorial[ActieScenario].TutScript == TutScript.CompleteTut1)
		{
			PlayerPrefs.SetInt("Tut_1", 1);
		}
		if (Tutorial[ActieScenario].TutScript == TutScript.CompleteTut2)
		{
			PlayerPrefs.SetInt("Tut_2", 1);
		}
		if (Tutorial[ActieScenario].TutScript == TutScript.CompleteTut3)
		{
			PlayerPrefs.SetInt("Tut_3", 1);
		}
		if (Tutorial[ActieScenario].TutScript == TutScript.EndTutorial)
        {
            var CS = (Core_CharacterSubSc)GameObject.Find("CharacterSubController").GetComponent(typeof(Core_CharacterSubSc));
            StartCoroutine(CS.Anim_RessurectionIn());
            while (CS.anim_ressLock)
                yield return null;

            TutorialActive = false;

            if (GameInfo.SessionInProgress)
                GameInfo.MainMenu.CleanMenu();

            ((Core_SceneControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SceneControlSc))).DeactivateSession();
		}
		NextScenario();
	}

	/// <summary>
	/// Restarts the current scenario: the queue is replaced by one lead tile, the scenario's tiles
	/// are appended after it, and its messages are marked unplayed so they show again.
	/// </summary>
	public virtual void ScenarioFail()
	{
		StartSpwned = false;
		EndSpwned = false;
		_lastEndDistance = 10000;
		_lastStartDistance = 1000;
		Debug.Log("ScenarioFail");
		TutGenArr.Clear();
		var tile = new TutTile();
		tile.TileIndex = new Vector3(1, 1, 2);
		TutGenArr.Add(tile);
		LoadScenario(ActieScenario);
		ResetMsg();
	}

	/// <summary>
	/// Resets the start and end tracking, appends the scenario's tiles to the queue, and applies
	/// the script's side effects: the Morph script sets full boost and shows a splash, and the
	/// Pickup script prepares a pickup spawn.
	/// </summary>
	public virtual void LoadScenario(int ScenarioNo)
	{
		StartSpwned = false;
		EndSpwned = false;
		_lastEndDistance = 10000;
		_lastStartDistance = 1000;
		ScenarioTime = 0;
		for (int i = 0; i < Tutorial[ScenarioNo].TilesArr.Length; i++)
		{
			TutGenArr.Add(Tutorial[ScenarioNo].TilesArr[i]);
		}
		if (Tutorial[ActieScenario].TutScript == TutScript.Morph)
		{
			((Core_CharacterControllerSc)GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc))).Boost = 100;
			((TempPauseBtn)GameObject.Find("GameGui").GetComponent(typeof(TempPauseBtn))).IniTutMorphSplash();
			PlayerPrefs.SetInt("Tut_3", 1);
		}
		if (Tutorial[ActieScenario].TutScript == TutScript.Pickup)
		{
			PickUpRef.PrepereSpawn(4);
			((Core_CoinControlSc)GameObject.Find("CoinControl").GetComponent(typeof(Core_CoinControlSc))).PickUpPending = true;
		}
	}

	/// <summary>
	/// Called by a tile generator with its transform; returns tile index x, y, z and the souls line
	/// in w. A start-flagged tile records StartPos. The tile that empties the queue records EndPos,
	/// so with three queued tiles the third call arms the end check. An empty queue yields filler
	/// (1, 1, approved tile, 4).
	/// </summary>
	public virtual Vector4 GetTile(Transform GenT)
	{
		Vector4 result = default(Vector4);
		if (TutGenArr.Count > 0)
		{
			if (TutGenArr[0].TileStartFlag)
			{
				Debug.DrawLine(GenT.position, GenT.position + new Vector3(0, 0.5f, 0), Color.green, 10f);
				StartSpwned = true;
				StartPos = GenT.position;
			}
			result = new Vector4(TutGenArr[0].TileIndex.x, TutGenArr[0].TileIndex.y, TutGenArr[0].TileIndex.z, TutGenArr[0].TileSoulsLine);
			// Only a positive soul count overrides the coin control's placement count; zero leaves
			// the previous value.
			if (TutGenArr[0].TileSouls > 0)
			{
				CC.CoinsForPlasement = TutGenArr[0].TileSouls;
			}
			TutGenArr.RemoveAt(0);
			if (TutGenArr.Count == 0)
			{
				EndSpwned = true;
				EndPos = GenT.position;
				Debug.DrawLine(GenT.position, GenT.position + new Vector3(0, 3.5f, 0), Color.red, 10f);
			}
		}
		else
		{
			result = new Vector4(1, 1, GetApprovedEmptyTile(), 4);
		}
		return result;
	}

	public virtual void TutorialOverride()
	{
		SSC.Distance = (FloatEnc)0;
	}

	/// <summary>
	/// Random.Range(0, 10) returns 0 to 9, so values 5 to 9 give a 50% chance of an approved tile;
	/// otherwise, or with no approved tiles, 4 is returned.
	/// </summary>
	public virtual int GetApprovedEmptyTile()
	{
		int result = default(int);
		if (UnityEngine.Random.Range(0, 10) > 4)
		{
			if (ApprovedEmptyTiles.Length > 0)
			{
				int emptyTile = ApprovedEmptyTiles[UnityEngine.Random.Range(0, ApprovedEmptyTiles.Length)];
				// With more than one entry, it rerolls until the pick differs from the previous
				// return.
				while (emptyTile == lastreturn && ApprovedEmptyTiles.Length > 1)
				{
					emptyTile = ApprovedEmptyTiles[UnityEngine.Random.Range(0, ApprovedEmptyTiles.Length)];
				}
				lastreturn = emptyTile;
				result = emptyTile;
			}
			else
			{
				result = 4;
			}
		}
		else
		{
			result = 4;
		}
		return result;
	}

	/// <summary>
	/// Called only while the player is past the start tile. Each unplayed message whose StartTime
	/// is below ScenarioTime is played once. If several become due in the same frame, the last in
	/// array order stays on screen, because each PlayTextMsd call overwrites the text.
	/// </summary>
	public virtual void UpdateMsgStart()
	{
		if (!(ScenarioTime <= 0))
		{
			for (int i = 0; i < Tutorial[ActieScenario].MsgArr.Length; i++)
			{
				if (!Tutorial[ActieScenario].MsgArr[i].Played && !(Tutorial[ActieScenario].MsgArr[i].StartTime >= ScenarioTime))
				{
					Tutorial[ActieScenario].MsgArr[i].Played = true;
					object tutMsg = (!Tutorial[ActieScenario].MsgArr[i].Played ? (object)Tutorial[ActieScenario].MsgArr[i].Played : Tutorial[ActieScenario].MsgArr[i]);
					if (!(tutMsg is TutMsg))
					{
						tutMsg = RuntimeServices.Coerce(tutMsg, typeof(TutMsg));
					}
					var tutMsg2 = (TutMsg)tutMsg;
					// The message Text is a localization key, resolved to the displayed string
					// here.
					var str = Singleton<LocalizationController>.Instance.GetStr(tutMsg2.Text);
					PlayTextMsd(str, tutMsg2.Length, tutMsg2.TextAnimation, tutMsg2.ShowAnimation);
					Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Massage ", i.ToString()), " Spwned"));
				}
			}
		}
	}

	public virtual void ResetMsg()
	{
		for (int i = 0; i < Tutorial[ActieScenario].MsgArr.Length; i++)
		{
			Tutorial[ActieScenario].MsgArr[i].Played = false;
		}
	}

	/// <summary>
	/// Every curve is sampled at normalized time (now minus message start) divided by the message
	/// length. For example, a message started at 10 s with length 4, sampled at 12 s, reads the
	/// curves at 0.5. TextAanim drives the fade and shader blend; the position curves drive
	/// movement, mirrored by negation for the opposite directions.
	/// </summary>
	public virtual void UpdateMsg()
	{
		var alpha = TextAanim.Evaluate((Time.time - TextTrgAlphaAnimT) / TextAnimLength);
		var color = ((TextMesh)TutAnimStuff[0].GetComponent(typeof(TextMesh))).color;
		color.a = alpha;
		((TextMesh)TutAnimStuff[0].GetComponent(typeof(TextMesh))).color = color;
		// Position is reset each frame so that only the chosen axis is offset; type 0 stays
		// centred.
		TutAnimStuff[0].localPosition = Vector3.zero;
		if (TextAnimType == 0)
		{
		}
		else if (TextAnimType == 1)
		{
			var posY = TextPosAnim_1.Evaluate((Time.time - TextTrgAlphaAnimT) / TextAnimLength);
			var localPosition = TutAnimStuff[0].localPosition;
			localPosition.y = posY;
			TutAnimStuff[0].localPosition = localPosition;
		}
		else if (TextAnimType == 2)
		{
			var posX = TextPosAnim_2.Evaluate((Time.time - TextTrgAlphaAnimT) / TextAnimLength);
			var localPosition2 = TutAnimStuff[0].localPosition;
			localPosition2.x = posX;
			TutAnimStuff[0].localPosition = localPosition2;
		}
		else if (TextAnimType == 3)
		{
			var posX = 0f - TextPosAnim_2.Evaluate((Time.time - TextTrgAlphaAnimT) / TextAnimLength);
			var localPosition3 = TutAnimStuff[0].localPosition;
			localPosition3.x = posX;
			TutAnimStuff[0].localPosition = localPosition3;
		}
		else if (TextAnimType == 4)
		{
			var posY = 0f - TextPosAnim_1.Evaluate((Time.time - TextTrgAlphaAnimT) / TextAnimLength);
			var localPosition4 = TutAnimStuff[0].localPosition;
			localPosition4.y = posY;
			TutAnimStuff[0].localPosition = localPosition4;
		}
		// Renderers change only when their state differs from the wanted one, so each hint image
		// is visible only for its own TutAnim value.
		if (IAnim == TutAnim.ArrowLtoR || IAnim == TutAnim.ArrowRtoL || IAnim == TutAnim.ArrowBtoU || IAnim == TutAnim.ArrowUtoB)
		{
			if (!TutAnimStuff[1].renderer.enabled)
			{
				TutAnimStuff[1].renderer.enabled = true;
			}
		}
		else if (TutAnimStuff[1].renderer.enabled)
		{
			TutAnimStuff[1].renderer.enabled = false;
		}
		if (IAnim == TutAnim.DeviceTilt)
		{
			if (!TutAnimStuff[3].renderer.enabled)
			{
				TutAnimStuff[3].renderer.enabled = true;
			}
		}
		else if (TutAnimStuff[3].renderer.enabled)
		{
			TutAnimStuff[3].renderer.enabled = false;
		}
		if (IAnim == TutAnim.FingerTap)
		{
			if (!TutAnimStuff[2].renderer.enabled)
			{
				TutAnimStuff[2].renderer.enabled = true;
				// The finger is placed only on the frame its renderer turns on: at the morph
				// button, then shifted +3 x and -11 y in local space.
				var morphBtn = GameObject.Find("MorphBtn").transform;
				TutAnimStuff[2].position = morphBtn.position;
				var posX = TutAnimStuff[2].localPosition.x + 3;
				var localPosition5 = TutAnimStuff[2].localPosition;
				localPosition5.x = posX;
				TutAnimStuff[2].localPosition = localPosition5;
				var posY = TutAnimStuff[2].localPosition.y - 11;
				var localPosition6 = TutAnimStuff[2].localPosition;
				localPosition6.y = posY;
				TutAnimStuff[2].localPosition = localPosition6;
			}
		}
		else if (TutAnimStuff[2].renderer.enabled)
		{
			TutAnimStuff[2].renderer.enabled = false;
		}
		TutAnimStuff[1].localPosition = Vector3.zero;
		if (IAnim == TutAnim.None)
		{
			return;
		}
		if (IAnim == TutAnim.ArrowLtoR)
		{
			var posX = TextPosAnim_1.Evaluate((Time.time - TextTrgAlphaAnimT) / TextAnimLength);
			var localPosition7 = TutAnimStuff[1].localPosition;
			localPosition7.x = posX;
			TutAnimStuff[1].localPosition = localPosition7;
			TutAnimStuff[1].renderer.material.SetFloat("_Blend", TextAanim.Evaluate((Time.time - TextTrgAlphaAnimT) / TextAnimLength));
			TutAnimStuff[1].localEulerAngles = new Vector3(0, 90, 90);
		}
		else if (IAnim == TutAnim.ArrowRtoL)
		{
			var posX = 0f - TextPosAnim_1.Evaluate((Time.time - TextTrgAlphaAnimT) / TextAnimLength);
			var localPosition8 = TutAnimStuff[1].localPosition;
			localPosition8.x = posX;
			TutAnimStuff[1].localPosition = localPosition8;
			TutAnimStuff[1].renderer.material.SetFloat("_Blend", TextAanim.Evaluate((Time.time - TextTrgAlphaAnimT) / TextAnimLength));
			TutAnimStuff[1].localEulerAngles = new Vector3(0, 270, 270);
		}
		else if (IAnim == TutAnim.ArrowBtoU)
		{
			var posY = TextPosAnim_2.Evaluate((Time.time - TextTrgAlphaAnimT) / TextAnimLength);
			var localPosition9 = TutAnimStuff[1].localPosition;
			localPosition9.y = posY;
			TutAnimStuff[1].localPosition = localPosition9;
			TutAnimStuff[1].renderer.material.SetFloat("_Blend", TextAanim.Evaluate((Time.time - TextTrgAlphaAnimT) / TextAnimLength));
			TutAnimStuff[1].localEulerAngles = new Vector3(270, 180, 0);
		}
		else if (IAnim == TutAnim.ArrowUtoB)
		{
			var posY = 0f - TextPosAnim_2.Evaluate((Time.time - TextTrgAlphaAnimT) / TextAnimLength);
			var localPosition10 = TutAnimStuff[1].localPosition;
			localPosition10.y = posY;
			TutAnimStuff[1].localPosition = localPosition10;
			TutAnimStuff[1].renderer.material.SetFloat("_Blend", TextAanim.Evaluate((Time.time - TextTrgAlphaAnimT) / TextAnimLength));
			TutAnimStuff[1].localEulerAngles = new Vector3(90, 0, 0);
		}
		else if (IAnim == TutAnim.DeviceTilt)
		{
			TutAnimStuff[3].renderer.material.SetFloat("_Blend", TextAanim.Evaluate((Time.time - TextTrgAlphaAnimT) / TextAnimLength));
			// PingPong(time*70, 50) - 25 swings between -25 and 25 degrees; LerpAngle at
			// 3*deltaTime smooths the rotation toward it.
			var angleZ = Mathf.LerpAngle(TutAnimStuff[3].localEulerAngles.z, Mathf.PingPong(Time.time * 70, 50f) - 25f, Time.deltaTime * 3);
			var localEulerAngles = TutAnimStuff[3].localEulerAngles;
			localEulerAngles.z = angleZ;
			TutAnimStuff[3].localEulerAngles = localEulerAngles;
		}
		else if (IAnim == TutAnim.FingerTap)
		{
			// PingPong(time*2, 0.6) + 0.4 pulses between 0.4 and 1.0 and is scaled by the fade
			// curve.
			TutAnimStuff[2].renderer.material.SetFloat("_Blend", (Mathf.PingPong(Time.time * 2, 0.6f) + 0.4f) * TextAanim.Evaluate((Time.time - TextTrgAlphaAnimT) / TextAnimLength));
		}
	}

	/// <summary>
	/// Starts a message: UpdateMsg times its curves from this moment. The MsgAnim enum is stored as
	/// an int to select branches 0 to 4.
	/// </summary>
	public virtual void PlayTextMsd(string Text, float Length, TutMsgAnim MsgAnim, TutAnim ImageAnim)
	{
		TextTrgAlphaAnimT = Time.time;
		((TextMesh)TutAnimStuff[0].GetComponent(typeof(TextMesh))).text = Text;
		TextAnimLength = Length;
		TextAnimType = (int)MsgAnim;
		IAnim = ImageAnim;
	}

	public virtual void Main()
	{
	}
}
