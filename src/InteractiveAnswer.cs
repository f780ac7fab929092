/*
 * A clickable answer that is clicked while it is the current selection flashes the screen white
 * through the scene's FadeInOut and sets used. QuestionsManager reads and clears that flag. Its
 * highlight renderer shows only while the answer is selected and unused.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class InteractiveAnswer : MonoBehaviour
{
	public FadeInOut fade;
	public float flashDuration;
	public bool used;
	public Renderer objectRenderer;

	public InteractiveAnswer() {}
	public virtual void Start()
	{
		fade=((FadeInOut)(UnityEngine.Object.FindObjectOfType(typeof(FadeInOut))));
	}
	
	public virtual IEnumerator WhiteFlash()
	{
		// Splits flashDuration across both halves: 1 second gives a 0.5 second fade out, then a
		// 0.5 second fade in.
		fade.duration = flashDuration /2;
		fade.fadeOut();
		yield return new WaitForSeconds(flashDuration /2);
		fade.fadeIn();
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		if(Input.GetMouseButtonDown(0) && !used && CurrentSelection.selection==this.gameObject)
		{
			StartCoroutine(WhiteFlash());
			Debug.Log("Interactive obj clicked!"+gameObject.name);
			used=true;
		}
		
		if (CurrentSelection.selection==this.gameObject && !used) { objectRenderer.enabled=true; }
		else { objectRenderer.enabled=false; }
	}
	
	public virtual void Main()
	{
	}
}
