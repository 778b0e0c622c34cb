/*
 * Plays the game through Game.Start and scripts of Game.Command commands, then checks what the
 * level holds: the loaded level, HUD texts, face textures, hair and face alphas, the last force on
 * each body, and the lines printed for sounds and quitting. Each scenario opens with Start, which
 * gives Console a fresh writer; Do returns only what later commands print.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Each job of the game, played through example/'s levels, frames and commands.</summary>
public class GameTests
{
	/// <summary>
	/// Menu clicks for a timed game with Derpina, the same points the menu scenario checks for
	/// timed mode and visible hair.
	/// </summary>
	const string TimedDerp = "press 400 300; release; press 250 200; release";
	const string Throw = "press 300 200; wait 0.1; release";
	/// <summary>
	/// Both triggers are needed: after Goal alone the score still reads 00.
	/// </summary>
	const string Goal = "trigger Goal Ball; trigger GoalDown Ball";
	/// <summary>
	/// A full scoring turn that ends on the floor; Streak repeats it for every goal but the last.
	/// </summary>
	const string Score = Throw + "; " + Goal + "; hit Ball Floor; wait 0.1";

	/// <summary>
	/// AudioSource.Play and Application.Quit write to Console, so sounds and quitting show up in
	/// this text.
	/// </summary>
	StringWriter screen;

	/// <summary>Starts the game anew in the main menu and plays the script; returns what it wrote.</summary>
	string Start(string script, bool android = false)
	{
		screen = new StringWriter();
		Console.SetOut(screen);
		Game.Start(android);
		return Do(script);
	}

	/// <summary>Plays the commands, separated by ';'; returns what they wrote.</summary>
	string Do(string script)
	{
		// Length taken before the commands, so that several Do calls after one Start each return
		// only their own output.
		int from = screen.GetStringBuilder().Length;
		foreach (string command in script.Split(';'))
			Game.Command(command);
		return screen.ToString().Substring(from);
	}

	/// <summary>In a timed game with Derp, scores goals in a row; the last ball is still in the air.</summary>
	void Streak(int goals)
	{
		Start(TimedDerp);
		// Starts at 1: goals − 1 full turns, then the last goal without a floor hit.
		for (int i = 1; i < goals; i++)
			Do(Score);
		Do(Throw + "; " + Goal);
	}

	static GameObject Find(string tag) => GameObject.FindGameObjectWithTag(tag);
	static string Text(string tag) => Find(tag).GetComponent<TextMesh>().text;
	static Material Look(string tag) => Find(tag).renderer.material;
	/// <summary>
	/// Rigidbody only records its last force and kinematic flag, which is what these checks read.
	/// </summary>
	static Rigidbody Body(string tag) => Find(tag).transform.rigidbody;
	static mainmenu Menu => Find("MainMenu").GetComponent<mainmenu>();

	[Fact]
	public void MenuModesAndCharactersLeadToTheGame()
	{
		// The left box gives free style: Derpina's hair stays at alpha 0 and there is no second
		// player.
		Start("press 150 300; release");
		Assert.Equal("character_selection", Application.loadedLevelName);
		Assert.Equal(mainmenu.game_mode.free_style, Menu.gameMode);
		Do("press 250 200; release");
		Assert.Equal("maingame", Application.loadedLevelName);
		Assert.Equal(0, Look("PeloDerpina").color.a);
		Assert.Null(Find("Player2"));

		Start("press 400 300; release; press 550 200; release");
		Assert.Equal(mainmenu.game_mode.timed, Menu.gameMode);
		Assert.Equal(1, Look("PeloDerpina").color.a);

		// The right box goes straight to the game with two players, skipping character selection.
		Start("press 650 300; release");
		Assert.Equal("maingame", Application.loadedLevelName);
		Assert.Equal(0, Look("PeloDerpina").color.a);
		Assert.Equal(1, Look("PeloDerpina2").color.a);
	}

	[Fact]
	public void ExitBoxAndTheAndroidBackKeyQuit()
	{
		// A press in the exit box quits without a release; Escape quits only on Android, both in
		// the menu and in the game.
		Assert.Contains("the game quit", Start("press 400 100"));
		Assert.DoesNotContain("the game quit", Start("key Escape"));
		Assert.Contains("the game quit", Start("key Escape", android: true));
		Assert.DoesNotContain("the game quit", Start(TimedDerp, android: true));
		Assert.Contains("the game quit", Do("key Escape"));
	}

	[Fact]
	public void PressHoldReleaseThrowsTheBall()
	{
		// The press makes the player non-kinematic and records an upward force of 1190 on it.
		Start(TimedDerp + "; press 300 200");
		Assert.False(Body("Player").isKinematic);
		Assert.Equal(new Vector3(0, 1190, 0), Body("Player").lastForce);
		Do("wait 0.5");
		Vector3 hand = Find("Player").transform.position;
		// While held, the ball is kinematic, 0.7 right of and 0.8 above the player, at z 8.
		Assert.Equal(new Vector3(hand.x + 0.7f, hand.y + 0.8f, 8), Find("Ball").transform.position);
		Assert.True(Body("Ball").isKinematic);
		Do("release");
		Assert.False(Body("Ball").isKinematic);
		Assert.Equal(new Vector3(670, 1010, 0), Body("Ball").lastForce);
	}

	[Fact]
	public void FingerDownAndLiftThrowOnAndroid()
	{
		// On Android the same script gives the same throw force as with the mouse.
		Start(TimedDerp + "; " + Throw, android: true);
		Assert.Equal(new Vector3(670, 1010, 0), Body("Ball").lastForce);
	}

	[Fact]
	public void BothGoalTriggersThenTheFloorScoreAndAMissBreaksTheCombo()
	{
		// Goal alone leaves 00; GoalDown completes the goal, plays its sound and raises all three
		// counters.
		Start(TimedDerp + "; " + Throw + "; trigger Goal Ball");
		Assert.Equal("00", Text("HudScore"));
		Assert.Contains("Goal sound played", Do("trigger GoalDown Ball"));
		Assert.Equal(("01", "01", "01"), (Text("HudScore"), Text("HudCombo"), Text("HudMaxCombo")));
		// Each counter swells to scale 1.2 and is back between 0.9 and 1 after 0.2 seconds.
		Assert.Equal(1.2f, Find("HudScore").transform.localScale.x);
		Assert.Equal(1.2f, Find("HudCombo").transform.localScale.x);
		Assert.Equal(1.2f, Find("HudMaxCombo").transform.localScale.x);
		Do("hit Ball Floor; wait 0.2");
		Assert.InRange(Find("HudScore").transform.localScale.x, 0.9f, 1);
		Assert.InRange(Find("HudCombo").transform.localScale.x, 0.9f, 1);
		Assert.InRange(Find("HudMaxCombo").transform.localScale.x, 0.9f, 1);
		// A throw that lands on the floor without a goal resets the combo to 00 but keeps the
		// score and the best combo.
		Do(Throw + "; hit Ball Floor; wait 0.1");
		Assert.Equal(("01", "00", "01"), (Text("HudScore"), Text("HudCombo"), Text("HudMaxCombo")));
	}

	[Fact]
	public void TenGoalsReadTwoDigitsAndTheHigherTierFace()
	{
		// Ten goals give two-digit counters and happy_big_smile; five give happy_smile.
		Streak(10);
		Assert.Equal(("10", "10", "10"), (Text("HudScore"), Text("HudCombo"), Text("HudMaxCombo")));
		Assert.Equal("happy_big_smile", Look("Player").mainTexture.name);
	}

	[Fact]
	public void FacesFollowTheStreakAndTheBallGoingAway()
	{
		Streak(5);
		Assert.Equal("happy_smile", Look("Player").mainTexture.name);
		// After the streak breaks, three player hits leave okayFace hidden, and the fourth shows
		// surprised_rage_clean.
		Do("hit Ball Floor; wait 0.1; " + Throw + "; hit Ball Player; hit Ball Player; hit Ball Player");
		Assert.Equal(0, Look("okayFace").color.a);
		Do("hit Ball Player");
		Assert.Equal("surprised_rage_clean", Look("Player").mainTexture.name);
		// ballWentAway shows okayFace and neutral_wait; the next floor hit hides the face and
		// shows neutral_suspicious.
		Do("trigger ballWentAway Ball");
		Assert.Equal(1, Look("okayFace").color.a);
		Assert.Equal("neutral_wait", Look("Player").mainTexture.name);
		Do("hit Ball Floor; wait 0.1");
		Assert.Equal(0, Look("okayFace").color.a);
		Assert.Equal("neutral_suspicious", Look("Player").mainTexture.name);
	}

	[Fact]
	public void TimedRoundCountsDownFromTheFirstPressThenReturnsToTheMenuForFreeStyle()
	{
		// The clock waits for the first press, so it still reads 3:00 after two seconds in the
		// level; the throw and 55 more seconds bring it to 2:04.
		Start("press 400 300; release; press 550 200; release; wait 2");
		Assert.Equal("3:00", Text("CountDown"));
		Do(Throw + "; hit Ball Floor; wait 55");
		Assert.Equal("2:04", Text("CountDown"));
		Assert.Equal(0, Look("RestartInstructions").color.a);
		// Once time has run out, a press throws nothing: the restart text shows and the player
		// stays kinematic.
		Do("wait 123.9; press 300 200; release");
		Assert.Equal("0:00", Text("CountDown"));
		Assert.Equal(1, Look("RestartInstructions").color.a);
		Assert.True(Body("Player").isKinematic);
		// A later press returns to a menu with Derpina cleared and a single menu script; free
		// style then has no countdown.
		Do("wait 1.5; press 300 200");
		Assert.Equal("mainmenu", Application.loadedLevelName);
		Assert.False(Menu.player1Derpina);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(mainmenu)));
		Do("release; press 150 300; release; press 250 200; release");
		Assert.Null(Find("CountDown"));
	}

	[Fact]
	public void TwoPlayersThrowFromTheirHalfOnceTheInstructionsFade()
	{
		// A single-player game has no multiplayer instructions and no second ball.
		Start(TimedDerp);
		Assert.Null(Find("MultiInstructions"));
		Assert.Null(Find("Ball2"));

		// In two-player mode a press before the instructions fade leaves the ball held.
		Start("press 650 300; release; " + "press 100 200; release");
		Assert.True(Body("Ball").isKinematic);
		Do("wait 4.5; press 100 200; release");
		Assert.Equal(new Vector3(670, 1010, 0), Body("Ball").lastForce);
		Assert.True(Body("Ball2").isKinematic);
		// The right half throws Ball2 with the mirrored force.
		Do("press 700 200; release");
		Assert.Equal(new Vector3(-670, 1010, 0), Body("Ball2").lastForce);
	}

	[Fact]
	public void SpeakerMutesAndRestoresTheBallsSound()
	{
		// The speaker at 700,440 mutes ball and goal sounds while goals still score; pressing it
		// again restores the sounds.
		Assert.Contains("Ball sound played", Start(TimedDerp + "; hit Ball Floor"));
		Do("press 700 440; release");
		Assert.Equal("speaker_off", Look("Speaker").mainTexture.name);
		Assert.DoesNotContain("Ball sound played", Do("hit Ball Goal"));
		Assert.DoesNotContain("Goal sound played", Do("wait 0.1; " + Throw + "; " + Goal));
		Assert.Equal("01", Text("HudScore"));
		Do("press 700 440; release");
		Assert.Equal("speaker_on", Look("Speaker").mainTexture.name);
		Assert.Contains("Ball sound played", Do("hit Ball Goal"));
	}

	[Fact]
	public void ResetWhenTouchSkipsBoxColliders()
	{
		Start(TimedDerp);
		// A hit from Floor leaves collided false, and a hit from Ball sets it.
		ResetWhenTouch wall = new GameObject("wall") { tag = "Wall" }.AddComponent<ResetWhenTouch>();
		Do("hit Wall Floor");
		Assert.False(wall.collided);
		Do("hit Wall Ball");
		Assert.True(wall.collided);
	}

	[Fact]
	public void CoolFaceFollowsTheBallAndTheHairThePlayersHeight()
	{
		Start("press 400 300; release; press 550 200; release; press 300 200; wait 0.1");
		Vector3 ball = Find("Ball").transform.position;
		// okayFace follows the ball 2 units lower in z; the hair keeps its x but takes the
		// player's y.
		Assert.Equal(new Vector3(ball.x, ball.y, ball.z - 2), Find("okayFace").transform.position);
		float hairX = Find("PeloDerpina").transform.position.x;
		Find("Player").transform.position = new Vector3(250, 160, 0);
		Do("wait 0.1");
		Assert.Equal(new Vector3(hairX, 160, -2), Find("PeloDerpina").transform.position);
	}
}
