/*
 * Empty component whose Start and Main methods do nothing.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AnimationSpeed : MonoBehaviour
{

	public AnimationSpeed() {}
	public virtual void Start()
	{
	}
	
	public virtual void Main()
	{
	}
}
