// A small replacement for the iTween tween plug-in: only MoveBy and RotateBy with linear easing
// and looping, run as a script on the target object's frames.
using System;
using System.Collections;
using System.Numerics;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear
	}

	public enum LoopType
	{
		loop
	}

	private Vector3 start;

	private Vector3 amount;

	private float time;

	private float elapsed;

	private bool rotate;

	private bool loop;

	public static void MoveBy(GameObject target, Hashtable args) => Add(target, args, false);

	// Rotation amounts count in full turns.
	public static void RotateBy(GameObject target, Hashtable args) => Add(target, args, true);

	private static void Add(GameObject target, Hashtable args, bool rotate)
	{
		var tween = target.AddComponent<iTween>();
		tween.rotate = rotate;
		tween.start = rotate ? target.transform.eulerAngles : target.transform.position;
		tween.amount = new Vector3(Convert.ToSingle(args["x"]), Convert.ToSingle(args["y"]), Convert.ToSingle(args["z"])) * (rotate ? 360 : 1);
		tween.time = Convert.ToSingle(args["time"]);
		tween.loop = Equals(args["looptype"], LoopType.loop);
	}

	public void Update()
	{
		elapsed += Time.deltaTime;
		if (loop && elapsed >= time)
		{
			elapsed -= time;
		}
		var now = start + amount * Math.Min(elapsed / time, 1);
		if (rotate)
		{
			gameObject.transform.eulerAngles = now;
		}
		else
		{
			gameObject.transform.position = now;
		}
		if (elapsed >= time)
		{
			Destroy(this);
		}
	}
}
