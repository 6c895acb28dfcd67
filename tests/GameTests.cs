/*
 * Each test starts from a freshly loaded title level, plays typed lines through Program.Play and
 * checks the engine's static state: the loaded level, cursor flags, positions, rotations, the
 * playing clip and the subtitle text. Timing rests on the 1/64 s step, so wait N runs N × 64
 * frames.
 */
using UnityEngine;
using Xunit;

// One class, so that the tests of the stand-in engine's static state run one at a time.
public class GameTests
{
	/// <summary>
	/// The engine never clears hasQuit itself, so it is reset here. Begin then loads the title
	/// level again, which empties GameObject.all and the coroutines left by the previous test.
	/// </summary>
	public GameTests()
	{
		gameLogic.gameFinished = false;
		Application.hasQuit = false;
		Program.Begin();
	}

	private static void Play(params string[] lines)
	{
		foreach (var line in lines)
		{
			Program.Play(line);
		}
	}

	/// <summary>
	/// The narration plays on the player's AudioSource.
	/// </summary>
	private static AudioSource Voice => GameObject.Find("player").audio;

	/// <summary>
	/// components[0] works because the subtitles object carries only its GUIText.
	/// </summary>
	private static string Subtitle => ((GUIText)GameObject.Find("subtitles").components[0]).text;

	[Fact]
	public void TitleTurnsOnZOnceEveryTwentySeconds()
	{
		// Five seconds is 320 frames. After 25 s, the looping rotation has wrapped once (25 − 20 =
		// 5), so Z is back at 90.
		Play("wait 5");
		Assert.Equal(90, GameObject.Find("title").transform.eulerAngles.Z);
		Play("wait 20");
		Assert.Equal(90, GameObject.Find("title").transform.eulerAngles.Z);
	}

	[Theory]
	[InlineData("click", "emptyinside", false)]
	[InlineData("fire", "emptyinside", false)]
	[InlineData("esc", "title", true)]
	public void TitleStartsTheGameOnClickOrFireAndQuitsOnEscape(string line, string level, bool quits)
	{
		// The title script reads the input in this one frame, and a requested level loads at the
		// end of that same frame.
		Play(line);
		Assert.Equal(level, Application.loadedLevelName);
		Assert.Equal(quits, Application.hasQuit);
	}

	[Fact]
	public void GameStartsLockedWithTheFirstNarrationAndClearsItsSubtitleAfterTenSeconds()
	{
		Play("click");
		Assert.True(Screen.lockCursor);
		Assert.False(Screen.showCursor);
		Assert.Equal("voice1", Voice.clip.name);
		Assert.True(Voice.isPlaying);
		// 634 frames plus round(6.4) = 6 frames adds up to exactly 640 frames, which is 10 s, so
		// the subtitle is present just before 10 s and cleared exactly at 10 s.
		Play("wait 9.9");
		Assert.StartsWith("This house seems so empty", Subtitle);
		Play("wait 0.1");
		Assert.Equal("", Subtitle);
	}

	[Fact]
	public void GameEscapeFreesTheCursorAndQuitsAndAClickLocksItAgain()
	{
		Play("click", "esc");
		Assert.False(Screen.lockCursor);
		Assert.True(Screen.showCursor);
		Assert.True(Application.hasQuit);
		Play("click");
		Assert.True(Screen.lockCursor);
		Assert.False(Screen.showCursor);
	}

	[Theory]
	[InlineData("Raspberry")]
	[InlineData("Teal")]
	[InlineData("Purple")]
	[InlineData("Grey")]
	public void WalkingIntoAKeyPicksItUp(string colour)
	{
		// The key is removed from GameObject.all, so Find returns null.
		Play("click", "enter cube" + colour + "Key");
		Assert.Null(GameObject.Find("cube" + colour + "Key"));
		Assert.True(GameObject.Find("sndPickup").audio.isPlaying);
	}

	[Theory]
	[InlineData("Raspberry")]
	[InlineData("Teal")]
	[InlineData("Purple")]
	[InlineData("Grey")]
	public void ADoorSlidesDownOnceWithItsKeyFoundAndStaysWithout(string colour)
	{
		Play("click", "enter cube" + colour + "Door", "wait 2");
		var door = GameObject.Find("cube" + colour + "Door").transform;
		var drag = GameObject.Find("sndRockDrag").audio;
		Assert.Equal(0, door.position.Y);
		Assert.False(drag.isPlaying);
		Play("enter cube" + colour + "Key", "enter cube" + colour + "Door", "wait 1");
		// After 64 of the 128 frames, the door is near halfway to −2.5, about −1.25. The range
		// allows for float error.
		Assert.InRange(door.position.Y, -1.3f, -1.2f);
		Assert.True(drag.isPlaying);
		Play("wait 1");
		Assert.Equal(-2.5f, door.position.Y);
		Assert.False(drag.isPlaying);
		Play("enter cube" + colour + "Door", "wait 2");
		Assert.Equal(-2.5f, door.position.Y);
		Assert.False(drag.isPlaying);
	}

	[Theory]
	[InlineData(2, "That party was so fun.")]
	[InlineData(3, "One day it was all fine")]
	[InlineData(4, "'You make me moist'")]
	[InlineData(5, "Sometimes I don't want the party to stop.")]
	public void ANarrationTriggerPlaysItsClipAndSubtitleOnce(int number, string subtitle)
	{
		Play("click", "enter triggerAudio" + number);
		Assert.Equal("voice" + number, Voice.clip.name);
		Assert.StartsWith(subtitle, Subtitle);
		// Stopping the voice first means a replayed clip would show up as isPlaying.
		Voice.Stop();
		Play("enter triggerAudio" + number);
		Assert.False(Voice.isPlaying);
	}

	[Fact]
	public void TheEndDoorOpensWithoutAKeyAndPlaysTheSixthNarrationOnce()
	{
		Play("click", "enter cubeEndDoor", "wait 2");
		Assert.Equal(-3, GameObject.Find("cubeEndDoor").transform.position.Y);
		Assert.Equal("voice6", Voice.clip.name);
		Assert.Equal("They'll come back. It's not up to me to change.", Subtitle);
		Voice.Stop();
		Play("enter cubeEndDoor", "wait 2");
		Assert.Equal(-3, GameObject.Find("cubeEndDoor").transform.position.Y);
		Assert.False(Voice.isPlaying);
	}

	[Fact]
	public void FinishingAfterTheEndDoorReturnsToTheTitleAndSwitchesTheNextRunsNarration()
	{
		Play("click", "enter triggerFinished");
		Assert.Equal("emptyinside", Application.loadedLevelName);
		Play("enter cubeEndDoor", "enter triggerFinished");
		Assert.Equal("title", Application.loadedLevelName);
		Play("click");
		// The second run starts at voice7, and triggerAudio2 then gives voice8, six clips after
		// the first run's voice1 and voice2. After another finish, the third run is back at
		// voice1.
		Assert.Equal("voice7", Voice.clip.name);
		Play("enter triggerAudio2");
		Assert.Equal("voice8", Voice.clip.name);
		Play("enter cubeEndDoor", "enter triggerFinished", "click");
		Assert.Equal("voice1", Voice.clip.name);
	}
}
