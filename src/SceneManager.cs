/*
 * Picks the player's identity when the scene wakes, then applies it. Per-identity arrays give the
 * camera height, walk speed, head animation and footstep clip, all indexed by the identity's enum
 * value. The static identity is also read by the question and spawn scripts. Each frame, the head
 * animation speed and the footstep volume follow the character's speed.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SceneManager : MonoBehaviour
{
	public bool debugIdentity;
	public identityTypes debugIdentityType;
	public UnityEngine.Animation headAnimation;
	public Transform heightObject;
	public CharacterController characterObject;
	public float[] heights;
	public string[] animationName;
	public float[] animationSpeeds;
	public float speedFactor;
	public CharacterMotor characterMotor;
	public float[] walkSpeeds;
	public FadeInOut fade;
	public Color selectionColorEditor;
	public Color deSelectionColorEditor;
	[System.NonSerialized]
	public static Color selectionColor;
	[System.NonSerialized]
	public static Color deSelectionColor;

	[System.NonSerialized]
	public static identityTypes identity;
	public AudioSource walkSound;
	public AudioClip[] walkClips;
	public bool debugStart;

	public SceneManager()
	{
		heights = new float[]{0.1F, 0.5F, 1F, 1.5F};
		animationName = new string[]{"walk1", "walk2", "walk1", "walk1"};
		animationSpeeds = new float[]{0.1F, 0.5F, 1F, 1.5F};
	}

	public virtual void Awake()
	{
        if(debugStart && Application.isEditor)
        {
            PlayerPrefs.SetInt("ending", 0);
        }

		selectionColor=selectionColorEditor;
		deSelectionColor=deSelectionColorEditor;
		Screen.lockCursor=true;

		if(debugIdentity)
			identity =   debugIdentityType; 
		else
		{
			// Starts from a random identity, then steps forward past any identity whose
			// PlayerPrefs key was set to 1 by a finished ending, wrapping to ghost. Starting at 1
			// with 1 and 2 done, it stops at 3 if 3 is not done.
			identity=(identityTypes)UnityEngine.Random.Range(0, Enum.GetNames(typeof(identityTypes)).Length);

			for(int i=0;i<Enum.GetNames(typeof(identityTypes)).Length;i++)
			{
				if(PlayerPrefs.GetInt(identity.ToString())==1)
				{
					identity++;
					if((int)identity>Enum.GetNames(typeof(identityTypes)).Length-1)
						identity=identityTypes.ghost;
				}
			}
		}
		if(Application.isEditor)
			Debug.Log(Enum.GetNames(typeof(identityTypes))[(int)identity]);

		Vector3 heightPosition = heightObject.localPosition;
		// heights, walkSpeeds, animationName and walkClips each need an entry at every identity
		// index.
		heightPosition.y = heights[(int)identity];
		heightObject.localPosition = heightPosition;
		characterMotor.movement.maxForwardSpeed = walkSpeeds[(int)identity];
		headAnimation.Play(animationName[(int)identity]);
		fade.fadeIn();
		walkSound.clip=walkClips[(int)identity];
		walkSound.Play();
	}
	
	public virtual void Update()
	{
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(0);
        }

		// Animation speed scales with movement: an animation speed of 0.5, a velocity magnitude of
		// 2 and a speedFactor of 1 give 1.0. Standing still sets it to 0.
		headAnimation [animationName[(int)identity]].speed = animationSpeeds[(int)identity]*Vector3.Magnitude(characterObject.velocity)*speedFactor;
		walkSound.volume =  Vector3.Magnitude(characterObject.velocity);
	}
	
	public virtual void Main()
	{
	}
}
