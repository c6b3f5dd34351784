/*
 * Tests the start, main menu, level gallery, quit and single-ball scenes by playing input scripts,
 * then checks PlayerPrefs, found objects, Engine.scene and Engine.quit. Play takes either a single
 * step string or a lazy iterator of steps, which lets asserts run between steps. The static
 * main.isQuit carries over between runs, so it is reset by hand before each run of the start
 * scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	static Vector3 At(string name) => GameObject.Find(name).transform.position;

	[Fact]
	public void StartMenuSavesTheFlagsFlipsTheMusicOpensThePageAndQuits() {
		main.isQuit = false;
		IEnumerable<string> Steps() {
			// On load the start scene has SoundOn saved as the string True, and menu music is
			// playing.
			Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
			Assert.NotNull(GameObject.Find("MenuAudio"));
			// This tap turns the music off, saves MusicOn as False and removes the music object.
			yield return Tap(422, 232);
			Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
			Assert.Null(GameObject.Find("MenuAudio"));
			// This tap produces the store page line checked in the output.
			yield return Tap(384, 360);
			// Escape raises the quit prompt. The tap at 386,284 cancels it, and the final Escape
			// followed by 225,284 quits.
			yield return "key Escape";
			Assert.True(main.isQuit);
			yield return Tap(386, 284);
			Assert.False(main.isQuit);
			yield return "key Escape\n" + Tap(225, 284);
		}
		var output = Play("start", Steps());
		Assert.Contains("sound: click", output);
		Assert.Contains("open page: https://play.google.com/store/apps/developer?id=Example+Developer", output);
		Assert.True(Engine.quit);

		main.isQuit = false;
		// With the flag reset, the top button plays a click and loads Terrain1.
		Assert.Contains("sound: click", Play("start", Tap(228, 20)));
		Assert.Equal("Terrain1", Engine.scene);
	}

	[Fact]
	public void MainMenuButtonsActOnReleaseAndTheOpenWindowAnswersOnlyToPlay() {
		PlayerPrefs.SetInt("sound", 1);
		IEnumerable<string> Steps() {
			// A touch that only begins swaps Score to its pressed texture without acting. The
			// window opens only when the touch ends.
			yield return "touch began 240 620";
			Assert.Equal("Score pressed", GameObject.Find("Score").GetComponent<GUITexture>().texture.name);
			yield return "touch ended 240 620";
			Assert.NotNull(GameObject.Find("ScoreWindow"));
			// While the window is open, this tap on the level-select spot is ignored and the scene
			// stays mainmenu.
			yield return Tap(240, 710);
			Assert.Equal("mainmenu", Engine.scene);
			yield return "key Escape";
			Assert.Null(GameObject.Find("ScoreWindow"));
			// The tap at 240,80 comes before the page line appears. Score is then reopened so that
			// the play tap at 240,180 shows it still answers with a window open, and the level
			// stays 1.
			yield return Tap(240, 80);
			yield return Tap(240, 620);
			yield return Tap(240, 180);
		}
		var output = Play("mainmenu", Steps());
		Assert.Contains("sound: click", output);
		Assert.Contains("open page: https://play.google.com/store/apps/developer?id=Sample+Publisher", output);
		Assert.Equal("GamePlay", Engine.scene);
		Assert.Equal(1, PlayerPrefs.GetInt("level"));

		IEnumerable<string> Mouse() {
			// A hover alone already shows the pressed texture. Press and release then start
			// GamePlay.
			yield return "move 240 710";
			Assert.Equal("SelectLevel pressed", GameObject.Find("SelectLevel").GetComponent<GUITexture>().texture.name);
			yield return "press\nrelease";
		}
		Play("mainmenu", Mouse());
		Assert.Equal("GamePlay", Engine.scene);
		// Escape on the main menu goes to the quit scene.
		Play("mainmenu", "key Escape");
		Assert.Equal("quit", Engine.scene);
	}

	[Fact]
	public void LevelChoiceStepsWithinOneToThreeAndGamePlayWearsTheLevel() {
		// A leftward drag moves forward one level, and each level shifts the gallery by 1 unit in
		// x.
		const string swipe = "touch began 240 430\ntouch moved 100 430\ntouch ended 100 430";
		IEnumerable<string> Steps() {
			yield return swipe;
			Assert.Equal(2, Gallery.currentLevel);
			Assert.InRange(At("Gallery").x, -1.02f, -0.98f);
			// A drag of only 40 px to the left still moves forward, from 2 to 3.
			yield return "touch began 240 430\ntouch moved 200 430\ntouch ended 200 430";
			Assert.Equal(3, Gallery.currentLevel);
			Assert.InRange(At("Gallery").x, -2.02f, -1.98f);
			// At level 3 the swipe is clamped, so neither the level nor the position changes.
			yield return swipe;
			Assert.Equal(3, Gallery.currentLevel);
			Assert.InRange(At("Gallery").x, -2.02f, -1.98f);
			// Two taps on the left arrow go from 3 to 2 to 1. One tap on the right arrow goes back
			// to 2, and the centre tap starts play.
			yield return Tap(70, 270) + "\n" + Tap(70, 270);
			Assert.Equal(1, Gallery.currentLevel);
			yield return Tap(410, 270);
			Assert.Equal(2, Gallery.currentLevel);
			yield return Tap(240, 270);
		}
		Play("mainmenu", Steps());
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
		Assert.Equal("GamePlay", Engine.scene);
		// The room's texture in GamePlay matches the chosen level.
		Assert.Equal("room level 2", GameObject.Find("Room").renderer.material.mainTexture.name);
	}

	[Fact]
	public void QuitScreenQuitsOnYesAndGoesBackOnNoOrEscape() {
		// 96,360 answers yes and quits. 384,360 or Escape goes back to the main menu.
		Play("quit", Tap(96, 360));
		Assert.True(Engine.quit);
		Play("quit", Tap(384, 360));
		Assert.Equal("mainmenu", Engine.scene);
		Play("quit", "key Escape");
		Assert.Equal("mainmenu", Engine.scene);
	}

	[Fact]
	public void SingleBallIsThrownTowardThePointerOnlyWhenReleasedOffIt() {
		// Pressing and releasing at the same point gives no upward velocity. Moving to 300,400
		// before release throws the ball with positive x, y and z.
		Play("Terrain1", "move 240 192\npress\nrelease");
		Assert.True(GameObject.Find("Basketball_2").rigidbody.velocity.y <= 0);
		Play("Terrain1", "move 240 192\npress\nmove 300 400\nrelease");
		var v = GameObject.Find("Basketball_2").rigidbody.velocity;
		Assert.True(v.x > 0 && v.y > 0 && v.z > 0);
	}

	[Fact]
	public void MenuMusicPlaysOnlyWhenSoundIsOne() {
		// Without the sound preference set there is no music. Once it is 1, the menu music plays.
		Assert.DoesNotContain("menu music plays", Play("mainmenu"));
		PlayerPrefs.SetInt("sound", 1);
		Assert.Contains("audio: menu music plays", Play("mainmenu"));
	}
}
