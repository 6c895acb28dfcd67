// The start: does the engine's part in place of Unity. It builds the levels "title" and
// "emptyinside" in code, with blank placeholder clips and no art, and plays them from typed lines.
using System;
using System.Linq;
using UnityEngine;

public class Program
{
	/// <summary>
	/// Begin loads the title first. After that, each typed line runs its frames, and then the state
	/// is printed.
	/// </summary>
	public static void Main()
	{
		Begin();
		string line;
		// The && order means no further line is read once a quit has been requested. A null from
		// ReadLine at end of input also ends the loop.
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
		{
			Play(line);
			Show();
		}
	}

	public static void Begin()
	{
		Application.levels["title"] = () => new GameObject("title").AddComponent<titleLogic>();
		Application.levels["emptyinside"] = BuildHouse;
		// LoadLevel only records the name. The Frame call that follows clears all objects, builds
		// the level and starts its scripts, so the title exists before the first line is read.
		Application.LoadLevel("title");
		Engine.Frame();
	}

	private static void BuildHouse()
	{
		var player = new GameObject("player");
		player.AddComponent<AudioSource>();
		var logic = player.AddComponent<gameLogic>();
		// Range(1, 12) names the clips voice1 through voice12, so index 0 holds voice1.
		logic.voiceOver = Enumerable.Range(1, 12).Select(i => new AudioClip { name = "voice" + i }).ToArray();
		logic.guiSubs = new GameObject("subtitles").AddComponent<GUIText>();
		logic.keyObject = Build("cubeRaspberryKey", "cubeTealKey", "cubePurpleKey", "cubeGreyKey");
		// There are four keys and five doors, and the last door is cubeEndDoor.
		logic.doorObject = Build("cubeRaspberryDoor", "cubeTealDoor", "cubePurpleDoor", "cubeGreyDoor", "cubeEndDoor");
		// The triggers are not stored anywhere. Engine.Enter finds them by name.
		Build("triggerAudio2", "triggerAudio3", "triggerAudio4", "triggerAudio5", "triggerFinished");
		foreach (var sound in Build("sndPickup", "sndRockDrag"))
		{
			// Substring(3) drops the first three letters of the name, so sndPickup gets a clip
			// named Pickup. Each sound object gets its own AudioSource.
			sound.AddComponent<AudioSource>().clip = new AudioClip { name = sound.name.Substring(3) };
		}
	}

	/// <summary>
	/// Each GameObject constructor adds the new object to GameObject.all, the list that Find
	/// searches.
	/// </summary>
	private static GameObject[] Build(params string[] names) => names.Select(name => new GameObject(name)).ToArray();

	// One typed line: click, fire, esc or enter NAME for one frame, or wait SECONDS of frames.
	public static void Play(string line)
	{
		var words = line.Split(' ');
		// Any command other than wait runs exactly one frame, including an unknown word.
		var frames = 1;
		switch (words[0])
		{
		case "click":
			// Input is cleared at the end of each frame, so a click counts for that one frame
			// only.
			Input.down.Add(0);
			break;
		case "fire":
			Input.down.Add("Fire1");
			break;
		case "esc":
			Input.down.Add(KeyCode.Escape);
			break;
		case "enter":
			// OnTriggerEnter is sent before the frame runs, so the scripts react in the same
			// frame.
			Engine.Enter(words[1]);
			break;
		case "wait":
			// This gives whole frames at 1/64 s each. For example, wait 2 gives 128 frames and
			// wait 9.9 gives 633.6, which rounds to 634.
			frames = (int)Math.Round(float.Parse(words[1]) / Time.deltaTime);
			break;
		}
		for (var i = 0; i < frames; i++)
		{
			Engine.Frame();
		}
	}

	private static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevelName + (Screen.lockCursor ? ", cursor locked" : ", cursor free") + (Application.hasQuit ? ", quits" : ""));
		foreach (var o in GameObject.all)
		{
			// This is null when the object has no GUIText, and such objects print without text.
			var text = o.components.OfType<GUIText>().FirstOrDefault()?.text;
			// Only a nonzero position, a nonzero rotation, a playing clip and non-empty text are
			// printed. Newlines show as " / ".
			Console.WriteLine("  " + o.name
				+ (o.transform.position != default ? " at " + o.transform.position : "")
				+ (o.transform.eulerAngles != default ? " turned " + o.transform.eulerAngles : "")
				+ (o.audio?.isPlaying == true ? " playing " + o.audio.clip.name : "")
				+ (string.IsNullOrEmpty(text) ? "" : ": " + text.Replace("\n", " / ")));
		}
	}
}
