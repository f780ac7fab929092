/*
 * Each frame this casts a ray from the main camera along its forward axis, up to maxDistance. The
 * first tagged object it hits is published through the static selection field, which the
 * interactive scripts compare against their own object. The cursor texture shows whether anything
 * is selected.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CurrentSelection : MonoBehaviour
{
	public float maxDistance;

	[System.NonSerialized]
	public static GameObject selection;
	public GUITexture cursor1;
	public Texture2D cursorSelected;
	public Texture2D cursorUnselected;
	
	public CurrentSelection()
	{
		maxDistance = 5F;
	}

	public virtual void Update()
	{	
		var hit = default(RaycastHit);
		Debug.DrawRay(Camera.main.transform.position , Camera.main.transform.forward*maxDistance,	Color.green);
		if(Physics.Raycast(Camera.main.transform.position,Camera.main.transform.forward ,out hit, maxDistance))
		{	
			// Objects left with the default tag never count as selectable, so hitting one clears
			// the selection just as a miss does.
			if(hit.collider.gameObject.tag!="Untagged")
			{
				selection=hit.collider.gameObject;
				cursor1.texture=cursorSelected;
			}
			else
			{
				selection=null;
				cursor1.texture=cursorUnselected;
			}
		}
		else
		{
			selection=null;
			cursor1.texture=cursorUnselected;
		}
		

	}
	
	public virtual void Main()
	{
	}
}
