/*
 * Drives the GamePlay scene through scripted input and checks the countdown, ball throwing,
 * scoring and combos, the pause menu, game over and moving on to the next stage. Each test builds
 * a local iterator of step strings and passes it to Play. Because the iterator is lazy, an assert
 * placed after a yield runs only once Play asks for the next step, after the previous step has
 * been played. The text that Play returns is then searched for sound, gui, animation and ad lines.
 * Some tests set the sound preference before Play so that sound lines appear in that text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests : Game
{
	/// <summary>
	/// Screen points for the stage's start button and its pause button. The same point as Start is
	/// also tapped on the pause and game-over screens below.
	/// </summary>
	static readonly string Start = Tap(229, 390), Pause = Tap(432, 752);
	static GameObject Find(string name) => GameObject.Find(name);
	/// <summary>
	/// Reads the GUIText of a named object, and throws if no object of that name exists.
	/// </summary>
	static string Text(string name) => Find(name).GetComponent<GUIText>().text;

	[Fact]
	public void StageOpensFrozenOnItsTargetUntilItsButtonIsPressed() {
		IEnumerable<string> Steps() {
			// Before Start the clock holds at 59 through two seconds, and it has dropped by
			// exactly two, to 57, two seconds after the tap.
			yield return "show\nwait 2";
			Assert.Equal("59", Text("Time"));
			yield return Start + "\nwait 2";
			Assert.Equal("57", Text("Time"));
		}
		var output = Play("GamePlay", Steps());
		Assert.Contains("gui label \"Stage : 1\"", output);
		Assert.Contains("gui label \"Target           30\"", output);
	}

	[Fact]
	public void PickedBallFollowsThePointerAndIsThrownAboveTheLimitOrOnAHighRelease() {
		IEnumerable<string> Steps() {
			yield return Start;
			// Ball1 is thrown in full. Ball2 takes only the first three lines of its throw, so it
			// is still held and its state can be checked in mid-drag.
			foreach (var line in Throw("Ball1", 240, 780)) yield return line;
			foreach (var line in Throw("Ball2", 240, 450).Take(3)) yield return line;
			var ball = Find("Ball2");
			Assert.True(ball.rigidbody.isKinematic);
			Assert.Equal(0, ball.transform.position.x, 2);
			// While the pointer is at 240,450, the held ball sits at x 0 and height 13.75.
			Assert.Equal(13.75f, ball.transform.position.y, 2);
			// A move alone, with no release, already sets the ball moving upward.
			yield return "move 240 600";
			Assert.True(ball.rigidbody.velocity.y > 0);
			yield return "release";
			foreach (var line in Throw("Ball3", 240, 450).Take(3)) yield return line;
			// Ball3 is released after only a short upward move, to 500, and still goes up.
			yield return "move 240 500\nrelease";
			Assert.True(Find("Ball3").rigidbody.velocity.y > 0);
			foreach (var line in Throw("Ball4", 240, 450).Take(3)) yield return line;
			// Ball4 is dragged down to 100 before release and falls. The 0.2 s wait lets its
			// velocity show before the check.
			yield return "move 240 100\nrelease\nwait 0.2";
			Assert.True(Find("Ball4").rigidbody.velocity.y < 0);
		}
		Play("GamePlay", Steps());
	}

	[Fact]
	public void BallLeavingTheNetScoresAndASecondOneSoonAfterIsACombo() {
		// Sound is switched on so that the score and combo sounds reach the output.
		PlayerPrefs.SetInt("sound", 1);
		IEnumerable<string> Steps() {
			yield return Start;
			foreach (var line in Throw("Ball1")) yield return line;
			// About 2.2 s after the throw the net has swapped to its expanded form. A second later
			// it is back to the simple form and the score is 3.
			yield return "wait 2.2";
			Assert.NotNull(Find("ExpandedNet"));
			Assert.Null(Find("SimpleNet"));
			yield return "wait 1";
			Assert.Equal(3, TimeController.curScore);
			Assert.NotNull(Find("SimpleNet"));
			foreach (var line in Throw("Ball2")) yield return line;
			yield return "wait 3";
			// The second ball soon after raises the score from 3 to 8, five points more, and
			// brings the combo sound and animation.
			Assert.Equal(8, TimeController.curScore);
		}
		var output = Play("GamePlay", Steps());
		Assert.Contains("sound: score", output);
		Assert.Contains("sound: combo", output);
		Assert.Contains("animation: combo on comboText", output);
	}

	[Fact]
	public void ClockCountsDownTicksAtTheEndAndALowScoreLoses() {
		PlayerPrefs.SetInt("sound", 1);
		IEnumerable<string> Steps() {
			yield return Start + "\nwait 5";
			// Five seconds after Start the clock reads 54, and the stage and score are padded with
			// zeros to two and three digits.
			Assert.Equal(new[] { "54", "01", "000" }, new[] { Text("Time"), Text("Stage"), Text("Score") });
			// The remaining 56 seconds run the clock out. The clock sound plays exactly ten times,
			// and a score of 0 against the target of 30 loses.
			yield return "wait 56\nshow";
		}
		var output = Play("GamePlay", Steps());
		Assert.Equal(10, output.Split('\n').Count(l => l == "sound: clock"));
		Assert.Contains("sound: loose", output);
		Assert.Contains("gui label \"Game Over\"", output);
	}

	[Fact]
	public void PauseMenuResumesRetriesTogglesSoundAndGoesToTheMainMenu() {
		// Counts the ad clones. Each opening of the pause screen adds one.
		int Ads() => Engine.Objects.Count(o => o.name == "unity(Clone)");
		IEnumerable<string> Steps() {
			yield return Start + "\n" + Pause + "\nshow";
			Assert.Equal(1, Ads());
			Assert.False(TimeController.gameRunning);
			// Resume sets the game running again.
			yield return Tap(229, 486);
			Assert.True(TimeController.gameRunning);
			// Escape reopens the pause screen and adds a second ad clone.
			yield return "key Escape";
			Assert.Equal(2, Ads());
			// This tap sets the sound preference to 1.
			yield return Tap(99, 212);
			Assert.Equal(1, PlayerPrefs.GetInt("sound"));
			// Retry reloads the stage and clears the ad clones.
			yield return Tap(229, 390);
			Assert.Equal(0, Ads());
			// A fresh game is paused again, and this tap leaves for the main menu, which is
			// checked after Play through Engine.scene.
			yield return Start + "\n" + Pause + "\n" + Tap(229, 294);
		}
		var output = Play("GamePlay", Steps());
		Assert.Contains("gui label \"Pause\"", output);
		Assert.Contains("audio: game music plays", output);
		Assert.Equal("mainmenu", Engine.scene);
	}

	[Fact]
	public void GameOverTakesANameOfTenAndKeepsTheScoreOnRetry() {
		IEnumerable<string> Steps() {
			// The stage runs out with no score. The typed name is cut to its first ten characters,
			// trailing space included.
			yield return Start + "\nwait 61\ntype Alexander the Great\nshow";
			Assert.NotNull(Find("heyzap(Clone)"));
			// Tapping here retries, so the scene stays GamePlay.
			yield return Tap(229, 390);
		}
		var output = Play("GamePlay", Steps());
		Assert.Contains("ad: Heyzap interstitial shown", output);
		Assert.Contains("gui textfield \"Alexander \"", output);
		Assert.Contains("gui label \"Score      0\"", output);
		// The table is five rows of name|score. Empty slots are written as -|0, and the saved name
		// keeps its trailing space.
		Assert.Equal("Alexander |0\n-|0\n-|0\n-|0\n-|0\n", PlayerPrefs.GetString("score"));
		Assert.Equal("GamePlay", Engine.scene);
	}

	[Fact]
	public void WonStageOpensTheNextWithLessTimeAndAMovingBasket() {
		PlayerPrefs.SetInt("sound", 1);
		IEnumerable<string> Steps() {
			yield return Start;
			// Two rounds of four throws, with three seconds each for the balls to land, bring the
			// score to the stage target of 30 or more.
			for (int round = 0; round < 2; round++) {
				foreach (var ball in new[] { "Ball1", "Ball2", "Ball3", "Ball4" })
					foreach (var line in Throw(ball)) yield return line;
				yield return "wait 3";
			}
			Assert.True(TimeController.curScore >= 30);
			// Waiting out the rest of the clock ends stage 1 as passed.
			yield return "wait 55\nshow";
			// Stage 2 runs on less time: nine seconds after its Start the clock reads 40, and the
			// basket is away from x 0.
			yield return Start + "\nwait 9";
			Assert.Equal(2, TimeController.curStage);
			Assert.Equal("40", Text("Time"));
			Assert.NotEqual(0, Find("Basket").transform.position.x);
			// Once stage 2 runs out, the basket is back at x 0.
			yield return "wait 41";
			Assert.Equal(0, Find("Basket").transform.position.x);
		}
		var output = Play("GamePlay", Steps());
		Assert.Contains("sound: pass", output);
		Assert.Contains("gui label \"Stage : 1\nComplete \"", output);
		// The next target is 60, which is 30 for each stage.
		Assert.Contains("gui label \"Next Target     60\"", output);
	}

	[Fact]
	public void BallHittingTheBackWallHardPlaysTheClip() {
		IEnumerable<string> Steps() {
			yield return Start;
			// The thrown ball reaches the back wall within 1.5 s, hard enough to play the wall-hit
			// clip.
			foreach (var line in Throw("Ball1")) yield return line;
			yield return "wait 1.5";
		}
		Assert.Contains("sound: wall hit", Play("GamePlay", Steps()));
	}
}
