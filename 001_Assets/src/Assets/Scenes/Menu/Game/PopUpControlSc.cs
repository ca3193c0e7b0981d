/*
 * Queues popup prefab indices and shows them one at a time in front of the menu camera, fading
 * each in and out through a _Blend value on its materials and the alpha of its texts. Update
 * starts the next queued popup only while none is active. SetPopUp sets GameInfo.BtnBlock, and
 * ClosePopUp fades out, destroys the instance and releases it. A dark backplate fades in behind
 * any active popup, and DelayCallPopUp lets a popup be shown later with one child text mesh
 * overwritten.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using UnityScript;
using UnityScript.Lang;
using Boo;
using Boo.Lang;

[System.Serializable]
public class PopUpControlSc : MonoBehaviour
{
	public Transform[] PopUpArray;

	public bool PopUpActive;

	private Transform BlackPlate;

	private Material BlackPlateMat;

	private Renderer BlackPlateRen;

	private Camera menuCamera;

	private Transform menuCameraTr;

	/// <summary>
	/// Indices waiting to be shown, in call order; Update removes the first one as it starts it.
	/// </summary>
	private List<int> PopList;

	private Transform pop_activeTr;

	private Menu_BtnPopSc pop_btn;

	private List<Material> pop_Materials = new List<Material>();

	private TextMesh pop_Text;

	private TextMesh pop_Text2;

	private float pop_amin;

	public Menu_MainSc MMSc;

	public int d_i;

	public string d_textMesh;

	public string d_text;

	/// <summary>
	/// Pending delayed calls stored as index, child name and text, consumed oldest first.
	/// </summary>
	private List<string[]> d_calls = new List<string[]>();

	/// <summary>
	/// Set for the length of a fade-out so a second ClosePopUp call returns at once.
	/// </summary>
	private bool ClosePopUpLock;

	private float pop_amin2 = 1;

	private float blackplateAnim;

	private float backplateMaxDark = 0.5f;

	public virtual void Start (  )
	{
		BlackPlate = transform.FindChild("BlackPlate");
		BlackPlateRen = BlackPlate.renderer;
		BlackPlateMat = BlackPlateRen.material;
		menuCamera = GameObject.Find("Menu Camera").camera;
		menuCameraTr = menuCamera.transform;
		PopList = new List<int>();
	}

	public virtual void CallPopUp ( int index )
	{
		PopList.Add(index);
	}

	public virtual void DelayCallPopUp ( int index, float delay, string textMesh, string text )
	{
		d_i = index;
		d_textMesh = textMesh;
		d_text = text;
		d_calls.Add(new string[] { index.ToString(), textMesh, text });
		Invoke("_delayCallEnd", delay);
	}

	private void _delayCallEnd (  )
	{
		// Retries every 0.1 seconds until no popup is shown, closing or queued, so the delayed
		// popup never interrupts another.
		if ( PopUpActive || ClosePopUpLock || 0 < PopList.Count )
		{
			Invoke("_delayCallEnd", 0.1f);
			return;
		}
		d_i = int.Parse(d_calls[0][0]);
		d_textMesh = d_calls[0][1];
		d_text = d_calls[0][2];
		d_calls.RemoveAt(0);
		// The second Update is the one that starts SetPopUp; a coroutine runs synchronously up to
		// its first yield, so pop_activeTr already holds the new instance when the text is set
		// below.
		Update();
		CallPopUp(d_i);
		Update();
		((TextMesh)pop_activeTr.FindChild(d_textMesh).GetComponent(typeof(TextMesh))).text = d_text;
	}

	public virtual IEnumerator SetPopUp ( int index )
	{
		GameInfo.BtnBlock = true;
		if ( PopUpArray.Length-1 < index ) Debug.LogError("PopUp: Nonexistent index call!");
		pop_activeTr = (Transform)UnityEngine.Object.Instantiate(PopUpArray[index]);
		pop_activeTr.parent = transform;
		// Placed 0.05 past the near clip plane, in front of the backplate at 0.1.
		pop_activeTr.position = menuCameraTr.TransformPoint(0f, 0f, menuCamera.nearClipPlane+0.05f);
		pop_Materials = new List<Material>();
		if ( pop_activeTr.FindChild("Pop_Btn") ) pop_btn = (Menu_BtnPopSc)pop_activeTr.FindChild("Pop_Btn").GetComponent(typeof(Menu_BtnPopSc));
		pop_Materials.Clear();
		pop_Materials.Add(pop_activeTr.renderer.material);
		if ( pop_activeTr.FindChild("Pop_Btn") ) pop_Materials.Add(pop_activeTr.FindChild("Pop_Btn").renderer.material);
		if ( pop_activeTr.FindChild("Pop_Image") ) pop_Materials.Add(pop_activeTr.FindChild("Pop_Image").renderer.material);
		pop_Text = (TextMesh)pop_activeTr.FindChild("Pop_Text").GetComponent(typeof(TextMesh));
		if ( pop_activeTr.FindChild("Pop_Text2") ) pop_Text2 = (TextMesh)pop_activeTr.FindChild("Pop_Text2").GetComponent(typeof(TextMesh));
		Sound.PlayPopUp();
		PopUpActive = true;
		pop_amin = 0f;
		int Counter = 0;
		foreach ( Material matforanim in pop_Materials )
		{
			pop_Materials[Counter].SetFloat("_Blend", pop_amin);
			Counter++;
		}
		if ( pop_Text != null )
		{
			Color textColor = pop_Text.color;
			textColor.a = pop_amin;
			pop_Text.color = textColor;
		}
		// Adding deltaTime*3 each frame takes about a third of a second; at 60 frames per second
		// each frame adds 0.05, so the fade takes 20 frames.
		while ( pop_amin < 1f )
		{
			pop_amin+=Time.deltaTime*3;
			Counter = 0;
			foreach ( Material matforanim in pop_Materials )
			{
				pop_Materials[Counter].SetFloat("_Blend", pop_amin);
				Counter++;
			}
			if ( pop_Text != null )
			{
				Color textColor = pop_Text.color;
				textColor.a = pop_amin;
				pop_Text.color = textColor;
			}
			if ( pop_Text2 != null )
			{
				Color text2Color = pop_Text2.color;
				text2Color.a = pop_amin;
				pop_Text2.color = text2Color;
			}
			yield return null;
		}
	}

	public virtual IEnumerator ClosePopUp (  )
	{
		if ( ClosePopUpLock == false )
		{
			ClosePopUpLock = true;
			// With more popups queued, PopUpActive stays true during the fade so Update cannot
			// start the next one until this instance is destroyed; with none queued, the backplate
			// starts fading at once.
			if ( PopList.Count == 0 ) PopUpActive = false;
			while ( 0 < pop_amin2 )
			{
				pop_amin2-=Time.deltaTime*3;
				int Counter = 0;
				foreach ( Material matforanim in pop_Materials )
				{
					pop_Materials[Counter].SetFloat("_Blend", pop_amin2);
					Counter++;
				}
				if ( pop_Text != null )
				{
					Color textColor = pop_Text.color;
					textColor.a = pop_amin2;
					pop_Text.color = textColor;
				}
				if ( pop_Text2 != null )
				{
					Color text2Color = pop_Text2.color;
					text2Color.a = pop_amin2;
					pop_Text2.color = text2Color;
				}
				yield return null;
			}
			PopUpActive = false;
			pop_amin = 0f;
			pop_amin2 = 1f;
			GameInfo.BtnBlock = false;
			if ( pop_activeTr ) UnityEngine.Object.Destroy(pop_activeTr.gameObject);
			pop_activeTr = null;
			pop_btn = null;
			pop_Materials = null;
			pop_Text = null;
			pop_Text2 = null;
			ClosePopUpLock = false;
		}
	}

	public virtual void UpdatePopBtn (  )
	{
		if ( PopUpActive && pop_btn && pop_btn.Active )
		{
			pop_btn.Active = false;
			StartCoroutine_Auto(ClosePopUp());
		}
	}

	public virtual void Update (  )
	{
		if ( PopUpActive == false && 0 < PopList.Count )
		{
			StartCoroutine_Auto(SetPopUp(PopList[0]));
			PopList.RemoveAt(0);
		}
		UpdateBackplate();
		UpdatePopBtn();
	}

	public virtual void UpdateBackplate (  )
	{
		// Lerp only approaches backplateMaxDark, so while a popup is active the value stays below
		// 0.5 and the plate keeps being repositioned every frame.
		if ( PopUpActive ) blackplateAnim = Mathf.Lerp(blackplateAnim, backplateMaxDark, Time.deltaTime*2.5f);
		else blackplateAnim = Mathf.Lerp(blackplateAnim, 0f, Time.deltaTime*4);
		if ( 0.01f < blackplateAnim && !BlackPlateRen.enabled ) BlackPlateRen.enabled = true;
		if ( blackplateAnim < 0.01f && BlackPlateRen.enabled ) BlackPlateRen.enabled = false;
		if ( 0.01f < blackplateAnim && blackplateAnim < backplateMaxDark )
		{
			BlackPlate.rotation = menuCameraTr.rotation;
			// Copies the camera rotation and turns it 180 degrees in pitch so the plate faces the
			// camera.
			float pitch = BlackPlate.eulerAngles.x-180;
			Vector3 plateAngles = BlackPlate.eulerAngles;
			plateAngles.x = pitch;
			BlackPlate.eulerAngles = plateAngles;
			BlackPlate.position = menuCameraTr.TransformPoint(0f, 0f, menuCamera.nearClipPlane+0.1f);
			BlackPlateMat.SetFloat("_Blend", blackplateAnim);
		}
	}

	public virtual void Main (  )
	{
	}

}
