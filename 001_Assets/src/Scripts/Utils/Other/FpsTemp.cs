/*
 * Shows the average frame rate on the attached GUIText, refreshed every updateInterval seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class FpsTemp : MonoBehaviour
{

	public float updateInterval;

	private float accum;

	private int frames;

	private float timeleft;

	public FpsTemp()
	{
		this.updateInterval = 0.5f;
	}

	public virtual void Start()
	{
		// Without a GUIText the component disables itself.
		if (!this.guiText)
		{
			print("FramesPerSecond needs a GUIText component!");
			this.enabled = false;
		}
		else
		{
			this.timeleft = this.updateInterval;
		}
	}

	public virtual void Update()
	{
		this.timeleft -= Time.deltaTime;
		// Sums instant rates: 30 frames of 1/60 s at time scale 1 give 1800 / 30, shown as
		// "60.00".
		this.accum += Time.timeScale / Time.deltaTime;
		this.frames++;
		if (!(this.timeleft > 0))
		{
			this.guiText.text = string.Empty + (this.accum / (float)this.frames).ToString("f2");
			this.timeleft = this.updateInterval;
			this.accum = 0;
			this.frames = 0;
		}
	}

	public virtual void Main()
	{
	}
}
