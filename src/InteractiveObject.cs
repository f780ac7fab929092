/*
 * A clickable object that, once clicked while selected, flashes the screen white. At the peak of
 * the flash it hides itself and spawns in its place the prefab picked by the current identity.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class InteractiveObject : MonoBehaviour
{
	public FadeInOut fade;
	public float flashDuration;
	public bool used;
	public Renderer objectRenderer;
	public GameObject[] spawnOpjects;
	public int materialindex;

	public InteractiveObject()
	{
		materialindex = 1;
	}

	public virtual void Start()
	{
		fade=((FadeInOut)(UnityEngine.Object.FindObjectOfType(typeof(FadeInOut))));
	}
	
	public virtual IEnumerator WhiteFlash()
	{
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
			used=true;
			StartCoroutine(InstantiateNewObject());
		}
		
	}

	/// <summary>
	/// Disabling the collider first stops the selection ray from hitting the object again. Waiting
	/// half the flash makes the swap happen while the screen is fully white.
	/// </summary>
	public virtual IEnumerator InstantiateNewObject()
	{
		if(gameObject.collider) gameObject.collider.enabled = false;
        yield return new WaitForSeconds(flashDuration /2);


        // The true argument also collects renderers on inactive children.
        var renderers = GetComponentsInChildren(typeof(Renderer), true);
        foreach (Renderer rend in renderers)
        {
            rend.enabled = false;
        }

		// spawnOpjects needs an entry at every identity index. The copy takes this object's
		// position, rotation and parent.
		GameObject newObj=(GameObject)UnityEngine.Object.Instantiate(spawnOpjects[(int)SceneManager.identity], transform.position, transform.rotation);
        newObj.transform.parent = this.transform.parent;
	}
	
	public virtual void Main()
	{
	}
}
