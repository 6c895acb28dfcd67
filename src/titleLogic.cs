/*
 * Runs the title screen: the object spins about z in an endless linear loop taking 20 seconds, a
 * click or Fire1 loads the emptyinside level, and Escape quits.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class titleLogic : MonoBehaviour
{
	public virtual void Start()
	{
		Hash rotateArgs = new Hash();
		rotateArgs.Add("z", 1);
		rotateArgs.Add("time", 20);
		rotateArgs.Add("looptype", iTween.LoopType.loop);
		rotateArgs.Add("easetype", iTween.EaseType.linear);
		iTween.RotateBy(this.gameObject, rotateArgs);
	}
	
	public virtual void Update()
	{
		if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("Fire1"))
		{
			Application.LoadLevel("emptyinside");
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
