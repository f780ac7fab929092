/*
 * Draws a full-screen texture on every GUI pass, with an alpha that ramps over duration seconds.
 * After fadeIn the alpha falls from 1 to 0, and after fadeOut it rises from 0 to 1; other scripts
 * call these two methods to start a ramp.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FadeInOut : MonoBehaviour
{
	public Texture2D fadeOutTexture;
	public float duration;
	public int drawDepth;
	private float alpha;
	private int fadeDir;
	public float t;
	
	public FadeInOut()
	{
		duration = 1F;
		drawDepth = -1000;
		alpha = 1F;
		fadeDir = -1;
	}

	/// <summary>
	/// Advances the timer inside OnGUI, once per frame, on the repaint event.
	/// </summary>
	public virtual void OnGUI()
	{
		// Time only advances on Repaint, so the several OnGUI events in one frame count it once.
		// When t reaches duration, alpha keeps its last value and the texture is still drawn with
		// it.
		if(!(t >= duration) && Event.current.type == EventType.Repaint)
        {
			t += Time.deltaTime   ;
		
        if(fadeDir > 0)
        {   
			alpha = t / duration;
        }
        else
        {
			alpha = (duration - t) / duration;
        }
		}
		Color color = GUI.color;
		color.a = alpha;
		GUI.color = color;

		GUI.depth = drawDepth;

		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
	}

	public virtual void fadeIn()
	{
		t = 0;
		fadeDir = -1;
	}

	public virtual void fadeOut()
	{
		t = 0;
		fadeDir = 1;
	}

	public virtual void Start()
	{
		alpha = 1;
		fadeIn();
	}
	
	public virtual void Main()
	{
	}
}
