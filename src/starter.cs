/*
 * Drives the title screen: startSequence 0 shows the logo, 1 and 2 show the two tutorial texts,
 * and -1 shows the credits. Clicks advance the step through a fade-out/fade-in Flash, and a click
 * on the last tutorial fades out and loads scene 1. Escape shows the credits, or quits if they are
 * already shown. Start clears the static progress and the 'ending' key so that a new run starts
 * fresh.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class starter : MonoBehaviour
{
	public FadeInOut fade;
	public bool loading;
	private string[] tutorial;
	private string credits;
	public GUIText tutorialText;
	public GameObject logo;
	public int startSequence;

	public starter()
	{
		tutorial = new string[] {"In an enchanted winter forest, you can’t recall who you are."+"\nWandering in the fog, you'll meet a blind entity." ,"She will help you out of the forest only when you will reveal yourself."+"\nAnd every time, you'll be a different creature."};
		credits = "Global Game Jam 2014 - Rome"+"\nWe don't see things as they are, we see them as we are"+"\n\nMarta Bellweather"+"\nOwen Calder"+"\nTessa Quinlan"+"\nJonas Hartley"+"\nNadia Ferrow"+"\nIvo Lindqvist"+"\nGreta Moravec"+"\n\nSounds by: frostpine, lowmeadow, echovale, quietbrook, on freesound.org"+"\nPress ESC to quit";
	}

	public virtual void Start()
	{
		fade.fadeIn();
		QuestionsManager.totalRightAnswers = 0;
		PlayerPrefs.SetInt("ending",0);
		QuestionsManager.introIndex=0;
	}
	
	public virtual void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(startSequence==2&&!loading)
			{
				StartCoroutine(LoadLevel());
				loading=true;
				fade.fadeOut();
			}
			// From the credits (-1), a click also goes through Flash, which raises the step to 0
			// and returns to the logo.
			if(startSequence<2)
				StartCoroutine(Flash(false));
		}
		
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			StartCoroutine(Credits());
		}
		
		// Hidden every frame and shown again only by case 0.
		logo.SetActive(false);

		switch(startSequence)
		{
			case -1:
				 tutorialText.text=credits;
				break;
			
			case 0:
				tutorialText.text=string.Empty;
				logo.SetActive(true);
				break;

			case 1:
				 tutorialText.text=tutorial[0];
				break;
			
			case 2:
				 tutorialText.text=tutorial[1];
				break;
		}
	}
	
	public virtual IEnumerator Flash(bool credits)
	{
		fade.fadeOut();
		yield return new WaitForSeconds(1);
		if(!credits&&startSequence<2)
			startSequence++;
		fade.fadeIn();
	}
	
	public virtual IEnumerator Credits()
	{
		StartCoroutine(Flash(true));
		// Waits one second, the same delay Flash uses, before switching to the credits or
		// quitting.
		yield return new WaitForSeconds(1);
		if(startSequence==-1)
		{
			Application.Quit();
			Debug.Log("quit");
		}	
		else
			startSequence=-1;
		
	}
	
	public virtual IEnumerator LoadLevel()
	{
		yield return new WaitForSeconds(1);
		Application.LoadLevelAsync(1);
	}
	
	public virtual void Main()
	{
	}
}
