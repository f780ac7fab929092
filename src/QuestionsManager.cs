/*
 * Runs a dialogue: an intro sequence shown once, then yes/no questions whose correct answer
 * depends on the current identity, ending when enough right answers are given. Static fields hold
 * progress (intro step, category and score), so it persists across scene loads. The
 * InteractiveAnswer objects only raise their used flags. Update consumes those flags and starts
 * NewQuestion or WrongAnswer, and reaching requiredAnswersToWin calls Ending, which writes the
 * PlayerPrefs keys that SceneManager reads.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class questionStrings
{
	public string[] questionsPerCategory;
	
	public questionStrings() {}
}

/// <summary>
/// Five flags per question, one per identity index; true means 'yes' is the right answer for that
/// identity.
/// </summary>
[System.Serializable]
public class answerBools
{
	public bool[] answers;

	public answerBools()
	{
		answers = new bool[5];
	}
}

/// <summary>
/// One answerBools per question of a category, parallel to that category's questionsPerCategory.
/// </summary>
[System.Serializable]
public class answersPerCategory
{
	public answerBools[] answersCategory;
	
	public answersPerCategory() {}
}

[System.Serializable]
public class QuestionsManager : MonoBehaviour
{
	public questionStrings[] questions;
	
	public answersPerCategory[] identityAnswers;
	
	public InteractiveAnswer answerYes;
	public InteractiveAnswer answerNo;
	public InteractiveAnswer IntroTextObject;
	/// <summary>
	/// True while the intro still has to be shown. Start clears it once introIndex passes 3, and
	/// Ending sets it again.
	/// </summary>
	[System.NonSerialized]
	public static bool firstTime = true;
	
	[System.NonSerialized]
	public static int currentCategory;
	public int currentQuestion;

	public TextMesh questionText;
	public TextMesh questionTextSelection;
	
	[System.NonSerialized]
	public static int introIndex;
	public string[] introText;
	public string[] outroText;
	
	[System.NonSerialized]
	public static int totalRightAnswers;
	public int requiredAnswersToWin;
	public string[] identityName;

	public FadeInOut fade;
	public ParticleSystem Particles1;
	public ParticleSystem Particles2;
	public AudioSource audio1;
	
	public Collider collider1;
	
	
	public QuestionsManager()
	{
		questions = new questionStrings[10];
		identityAnswers = new answersPerCategory[10];
		introText = new string[] {"Are you lost? ", "I could help you", "But me, I am blind", "Who are you?"};
		outroText = new string[] {"You have found yourself", "And understood your nature", "Now I see you are a ", "And you are free"};
		requiredAnswersToWin = 10;
		identityName = new string[] {"ghost", "Nymphe", "Soldier", "Wolf", "child"};
	}
	
	public virtual void Start()
	{
		// introIndex reaches 4 once the four intro lines have each been clicked through.
		if(introIndex > 3)
			firstTime=false;
		fade=((FadeInOut)(UnityEngine.Object.FindObjectOfType(typeof(FadeInOut))));
		
		// totalRightAnswers is static, so once it reaches the target, any later Start disables the
		// entity's parent object.
		if(totalRightAnswers<requiredAnswersToWin)
		{
			if(firstTime)
			{
				answerYes.gameObject.SetActive(false);
				answerNo.gameObject.SetActive(false);
				currentCategory= UnityEngine.Random.Range(0,questions.Length);
			}
			else
			{
				questionTextSelection.gameObject.SetActive(false);
				// Picks a random question from the category that the last answer advanced to.
				currentQuestion=UnityEngine.Random.Range(0,questions[currentCategory].questionsPerCategory.Length);
				questionText.text=questions[currentCategory].questionsPerCategory[currentQuestion];
				questionTextSelection.gameObject.SetActive(false);
				questionText.gameObject.collider.enabled = false;
			}
		}
		else
		{
			transform.parent.gameObject.SetActive(false);
		}
	}
	
	public virtual void Update()
	{
		if(firstTime && introIndex<4)
		{
			questionText.text=introText[introIndex];
			questionTextSelection.text=questionText.text;
		}
		
		// Clicking the intro text acts as a wrong answer: the same shutdown runs, and introIndex
		// advances by one line per click.
		if(IntroTextObject.used) 
		{
			IntroTextObject.used=false;
			StartCoroutine(WrongAnswer());
			introIndex++;
			IntroTextObject.gameObject.renderer.enabled = false;
			IntroTextObject.gameObject.collider.enabled = false;
			questionTextSelection.gameObject.SetActive(false);
			Particles1.emissionRate = 0;
			Particles2.emissionRate = 0;
			audio1.volume = 0;
			collider1.enabled=false;
		}
		
		if(answerYes.used) 
		{
			answerYes.used=false;
			// The index is the identity; if 'yes' is flagged true for it, the answer counts as
			// right.
			if(identityAnswers[currentCategory].answersCategory[currentQuestion].answers[(int)SceneManager.identity]==true) 
				StartCoroutine(NewQuestion()); 
			else
				StartCoroutine(WrongAnswer());
		}
			
		if(answerNo.used) 
		{
			answerNo.used=false;
			if(identityAnswers[currentCategory].answersCategory[currentQuestion].answers[(int)SceneManager.identity] == false) 
				StartCoroutine(NewQuestion()); 
			else
				StartCoroutine(WrongAnswer()); 
		}
	}
	
	public virtual IEnumerator NewQuestion()
	{
		yield return new WaitForSeconds(0.5F);
		// Categories are visited in order with wrap-around: with 10 categories, index 9 goes back
		// to 0.
		currentCategory++;
		if(currentCategory>questions.Length-1)
			currentCategory=0;
		totalRightAnswers++;
		if(totalRightAnswers<requiredAnswersToWin)
		{
			currentQuestion=UnityEngine.Random.Range(0,questions[currentCategory].questionsPerCategory.Length);
			questionText.text=questions[currentCategory].questionsPerCategory[currentQuestion];
		}
		else
		{
			Ending();
		}
	}
	
	public virtual IEnumerator WrongAnswer()
	{
		yield return new WaitForSeconds(0.4F);
		// During the intro, the category stays as Start picked it.
		if(!firstTime)
		{
			currentCategory++;
			if(currentCategory>questions.Length-1)
				currentCategory=0;
		}
		// Hides every renderer under this object, inactive ones included, and silences the entity.
		// The answer renderers and highlights are turned off too.
		var renderers = GetComponentsInChildren(typeof(Renderer), true);
        foreach (Renderer rend in renderers)
        {
            rend.enabled = false;
        }
		Particles1.emissionRate = 0;
		Particles2.emissionRate = 0;
		audio1.volume = 0;
		collider1.enabled=false;
		answerYes.gameObject.renderer.enabled=false;
		answerNo.gameObject.renderer.enabled=false;
		
		answerYes.objectRenderer.gameObject.SetActive(false);
		answerNo.objectRenderer.gameObject.SetActive(false);
	}

	public virtual void Ending()
	{
		collider1.enabled=false;
		Particles1.emissionRate = 0;
		Particles2.emissionRate = 0;
		questionText.text="You have discovered your true self.\nYou are right, you are a "+identityName[(int)SceneManager.identity]+"\n and you are now free";
		answerYes.gameObject.SetActive(false);
		answerNo.gameObject.SetActive(false);
		firstTime=true;
		// These keys persist between runs. SceneManager skips identities whose key is 1, and
		// starter resets 'ending'.
		PlayerPrefs.SetInt("ending",1);
		PlayerPrefs.SetInt(SceneManager.identity.ToString(),1);
	}
	
	public virtual void Main()
	{
	}
}
