/*
 * Runs one pass through the level. Start locks the cursor and plays the opening voice line with
 * its subtitle. Update counts the subtitle timer down and clears the text. OnTriggerEnter reacts
 * to whichever named collider the player enters: each of four coloured keys sets a flag that its
 * matching door checks before sliding down, each narration trigger plays once, and the end door
 * opens without a key. Entering the finish trigger after the end door is open flips the static
 * gameFinished flag and loads the title scene, so the next pass uses voiceOffset 6 and the second
 * set of six clips.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class gameLogic : MonoBehaviour
{
	/// <summary>
	/// Slots 0 to 3 pair with the raspberry, teal, purple and grey keys in keyObject; slot 4 is the
	/// end door, which needs no key.
	/// </summary>
	public GameObject[] doorObject;
	
	public GameObject[] keyObject;
	
	/// <summary>
	/// Narration clips are read at index 0 to 5 plus voiceOffset, so once gameFinished has been set
	/// this array needs at least twelve entries.
	/// </summary>
	public AudioClip[] voiceOver;
	
	public GUIText guiSubs;
	
	/// <summary>
	/// Seconds left before the subtitle text is cleared; zero or below means no countdown is
	/// running.
	/// </summary>
	public float subCounter;
	
	private bool keyRaspberryFound;
	
	private bool keyTealFound;
	
	private bool keyPurpleFound;
	
	private bool keyGreyFound;
	
	private bool doorRaspberryOpen;
	
	private bool doorTealOpen;
	
	private bool doorPurpleOpen;
	
	private bool doorGreyOpen;
	
	private bool doorEndOpen;
	
	private bool audioTwoPlayed;
	
	private bool audioThreePlayed;
	
	private bool audioFourPlayed;
	
	private bool audioFivePlayed;
	
	private bool audioSixPlayed;
	
	/// <summary>
	/// Being static, the flag outlives the scene load at the finish trigger and is read again by
	/// Start when this level is loaded next.
	/// </summary>
	[NonSerialized()]
	public static bool gameFinished;
	
	private int voiceOffset;
	
	public virtual void Start()
	{
		Screen.lockCursor = true;
		Screen.showCursor = false;
		if (gameFinished)
		{
			this.voiceOffset = 6;
		}
		this.audio.clip = this.voiceOver[0 + this.voiceOffset];
		this.audio.Play();
		this.guiSubs.text = "This house seems so empty sometimes.\nIt never used to be like this.\nWhen did it all change?";
		this.subCounter = 10;
	}
	
	public virtual void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Screen.lockCursor = true;
			Screen.showCursor = false;
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Screen.lockCursor = false;
			Screen.showCursor = true;
			Application.Quit();
		}
		// The outer check makes the clear run once. For example, Start sets 10, and after about
		// ten seconds of frame deltas the counter drops to or below zero, the text is cleared, and
		// the branch is skipped from then on.
		if (this.subCounter > 0)
		{
			this.subCounter -= Time.deltaTime;
			if (this.subCounter <= 0)
			{
				this.guiSubs.text = string.Empty;
			}
		}
	}
	
	/// <summary>
	/// Unity runs this as a coroutine because it returns IEnumerator, which lets the door cases
	/// wait out the slide. Each switch has a single case, so only the block matching the entered
	/// collider's name does anything.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter(Collider other)
	{
		string otherName = other.name;
		switch (otherName)
		{
		case "cubeRaspberryKey":
			if (!keyRaspberryFound)
			{
				// Once this flag is set, the raspberry door case below opens on any later entry.
				keyRaspberryFound = true;
				UnityEngine.Object.Destroy(this.keyObject[0]);
				GameObject.Find("sndPickup").audio.Play();
			}
			break;
		}
		switch (otherName)
		{
		case "cubeRaspberryDoor":
			// The door flag is set before the yield, so re-entering the trigger during the
			// two-second slide starts no second tween.
			if (keyRaspberryFound && !doorRaspberryOpen)
			{
				doorRaspberryOpen = true;
				Hash moveArgs = new Hash();
				moveArgs.Add("y", -2.5f);
				moveArgs.Add("time", 2);
				moveArgs.Add("easetype", iTween.EaseType.linear);
				iTween.MoveBy(this.doorObject[0], moveArgs);
				GameObject.Find("sndRockDrag").audio.Play();
				// Waits the same two seconds as the tween's time, so the drag sound stops as the
				// door finishes moving.
				yield return new WaitForSeconds(2);
				GameObject.Find("sndRockDrag").audio.Stop();
			}
			break;
		}
		switch (otherName)
		{
		case "cubeTealKey":
			if (!keyTealFound)
			{
				keyTealFound = true;
				UnityEngine.Object.Destroy(this.keyObject[1]);
				GameObject.Find("sndPickup").audio.Play();
			}
			break;
		}
		switch (otherName)
		{
		case "cubeTealDoor":
			if (keyTealFound && !doorTealOpen)
			{
				doorTealOpen = true;
				Hash moveArgs = new Hash();
				moveArgs.Add("y", -2.5f);
				moveArgs.Add("time", 2);
				moveArgs.Add("easetype", iTween.EaseType.linear);
				iTween.MoveBy(this.doorObject[1], moveArgs);
				GameObject.Find("sndRockDrag").audio.Play();
				yield return new WaitForSeconds(2);
				GameObject.Find("sndRockDrag").audio.Stop();
			}
			break;
		}
		switch (otherName)
		{
		case "cubePurpleKey":
			if (!keyPurpleFound)
			{
				keyPurpleFound = true;
				UnityEngine.Object.Destroy(this.keyObject[2]);
				GameObject.Find("sndPickup").audio.Play();
			}
			break;
		}
		switch (otherName)
		{
		case "cubePurpleDoor":
			if (keyPurpleFound && !doorPurpleOpen)
			{
				doorPurpleOpen = true;
				Hash moveArgs = new Hash();
				moveArgs.Add("y", -2.5f);
				moveArgs.Add("time", 2);
				moveArgs.Add("easetype", iTween.EaseType.linear);
				iTween.MoveBy(this.doorObject[2], moveArgs);
				GameObject.Find("sndRockDrag").audio.Play();
				yield return new WaitForSeconds(2);
				GameObject.Find("sndRockDrag").audio.Stop();
			}
			break;
		}
		switch (otherName)
		{
		case "cubeGreyKey":
			if (!keyGreyFound)
			{
				keyGreyFound = true;
				UnityEngine.Object.Destroy(this.keyObject[3]);
				GameObject.Find("sndPickup").audio.Play();
			}
			break;
		}
		switch (otherName)
		{
		case "cubeGreyDoor":
			if (keyGreyFound && !doorGreyOpen)
			{
				doorGreyOpen = true;
				Hash moveArgs = new Hash();
				moveArgs.Add("y", -2.5f);
				moveArgs.Add("time", 2);
				moveArgs.Add("easetype", iTween.EaseType.linear);
				iTween.MoveBy(this.doorObject[3], moveArgs);
				GameObject.Find("sndRockDrag").audio.Play();
				yield return new WaitForSeconds(2);
				GameObject.Find("sndRockDrag").audio.Stop();
			}
			break;
		}
		switch (otherName)
		{
		case "triggerAudio2":
			if (!audioTwoPlayed)
			{
				audioTwoPlayed = true;
				// Adding voiceOffset picks clip 1 on the first pass and clip 7 after gameFinished
				// is set. subCounter keeps this subtitle up for 15 seconds.
				this.audio.clip = this.voiceOver[1 + this.voiceOffset];
				this.audio.Play();
				this.guiSubs.text = "That party was so fun. I had such a good time that night.\nAlways the centre of attention, sometimes I can't help myself.\nThey all loved it though.";
				this.subCounter = 15;
			}
			break;
		}
		switch (otherName)
		{
		case "triggerAudio3":
			if (!audioThreePlayed)
			{
				audioThreePlayed = true;
				this.audio.clip = this.voiceOver[2 + this.voiceOffset];
				this.audio.Play();
				this.guiSubs.text = "One day it was all fine, the next day it was... different.\nThey stopped understanding.\nMaybe they just stopped knowing how to have a good time.";
				this.subCounter = 15;
			}
			break;
		}
		switch (otherName)
		{
		case "triggerAudio4":
			if (!audioFourPlayed)
			{
				audioFourPlayed = true;
				this.audio.clip = this.voiceOver[3 + this.voiceOffset];
				this.audio.Play();
				this.guiSubs.text = "'You make me moist' One of my best lines. Always gets a reaction.\nPeople love my off-the-wall sense of humour.";
				this.subCounter = 10;
			}
			break;
		}
		switch (otherName)
		{
		case "triggerAudio5":
			if (!audioFivePlayed)
			{
				audioFivePlayed = true;
				this.audio.clip = this.voiceOver[4 + this.voiceOffset];
				this.audio.Play();
				this.guiSubs.text = "Sometimes I don't want the party to stop.\nLet the good times roll I say.\nDoesn't matter if no one else is with me";
				this.subCounter = 12;
			}
			break;
		}
		switch (otherName)
		{
		case "cubeEndDoor":
			// The end door and its narration each have their own guard, so both run on the first
			// entry and neither runs on later ones.
			if (!doorEndOpen)
			{
				doorEndOpen = true;
				Hash moveArgs = new Hash();
				moveArgs.Add("y", -3);
				moveArgs.Add("time", 2);
				moveArgs.Add("easetype", iTween.EaseType.linear);
				iTween.MoveBy(this.doorObject[4], moveArgs);
			}
			if (!audioSixPlayed)
			{
				audioSixPlayed = true;
				this.audio.clip = this.voiceOver[5 + this.voiceOffset];
				this.audio.Play();
				this.guiSubs.text = "They'll come back. It's not up to me to change.";
				this.subCounter = 7;
			}
			break;
		}
		switch (otherName)
		{
		case "triggerFinished":
			// Finishing requires the end door to be open on this pass. Toggling rather than
			// setting true means a third pass goes back to offset 0.
			if (doorEndOpen)
			{
				gameFinished = !gameFinished;
				Application.LoadLevel("title");
			}
			break;
		}
	}
}
