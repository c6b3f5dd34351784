/*
 * Calls the game's rule methods directly, without playing a scene: the stage target, combo
 * detection, the time allowed per stage, the bounds of the throw limit and the ranking of the
 * score table.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Game
{
	[Fact]
	public void TargetIsThirtyAStageAndNothingBeforeTheFirst() {
		// The target is 30 for each stage: stage 3 gives 90, and stage 0 gives 0.
		Assert.Equal(0, TimeController.targetScore(0));
		Assert.Equal(90, TimeController.targetScore(3));
	}

	/// <summary>
	/// Sets the shared static score and clock before calling isCombo, so each call is judged
	/// against the state left by the calls before it, and the order of calls matters.
	/// </summary>
	static bool ComboAt(int score, float time) {
		TimeController.curScore = score;
		TimeController.gameTime = time;
		return TimeController.isCombo();
	}

	[Fact]
	public void ComboIsSixPointsInsideTheSixSecondWindowAndOutsideItStartsANewWindow() {
		// From 0 points at time 1000, 3 points at 998 is not yet a combo. 6 points at 997 is, six
		// points inside the window. 12 points at 990 falls outside the window and starts a new
		// one.
		Assert.Equal(new[] { false, false, true, false }, new[] { ComboAt(0, 1000), ComboAt(3, 998), ComboAt(6, 997), ComboAt(12, 990) });
	}

	[Fact]
	public void AllowedTimeShrinksByStageToTwentyAndIsZeroBeforeTheFirst() {
		var menu = new GameObject("menu").AddComponent<GUI_GamePlay>();
		// 60 seconds at stage 1, minus 10 for each later stage, with a floor of 20 from stage 5
		// on. Stage 0 gives 0.
		Assert.Equal(new[] { 0, 60, 50, 40, 30, 20, 20 }, new[] { 0, 1, 2, 3, 4, 5, 9 }.Select(menu.AllowedTime));
	}

	[Fact]
	public void LimitHoldsOnlyStrictlyInsideItsBounds() {
		var thrower = new GameObject("thrower").AddComponent<throwAllBall>();
		// x must lie strictly between -13 and 13, and y strictly between 6 and 80. A z of 50 and a
		// z of 0 both pass.
		Assert.True(thrower.checkLimit(new Vector3(12.9f, 79.9f, 50)));
		Assert.True(thrower.checkLimit(new Vector3(-12.9f, 6.1f, 0)));
		Assert.False(thrower.checkLimit(new Vector3(13, 10, 0)));
		Assert.False(thrower.checkLimit(new Vector3(-13, 10, 0)));
		Assert.False(thrower.checkLimit(new Vector3(0, 6, 0)));
		Assert.False(thrower.checkLimit(new Vector3(0, 80, 0)));
	}

	[Fact]
	public void ScoreGoesInItsRankAndTheLowestFallsOffUnlessItIsBelowEveryRow() {
		var menu = new GameObject("menu").AddComponent<GUI_GamePlay>();
		PlayerPrefs.SetString("score", "a|50\nb|40\nc|30\n");
		// 35 takes third place in a three-row table and pushes out 30. A score of 10, below every
		// row, leaves the table unchanged. An empty table is filled to five rows with -|0
		// placeholders.
		menu.submitScore("me", 35);
		Assert.Equal("a|50\nb|40\nme|35\n", PlayerPrefs.GetString("score"));
		menu.submitScore("you", 10);
		Assert.Equal("a|50\nb|40\nme|35\n", PlayerPrefs.GetString("score"));
		PlayerPrefs.SetString("score", "");
		menu.submitScore("me", 35);
		Assert.Equal("me|35\n-|0\n-|0\n-|0\n-|0\n", PlayerPrefs.GetString("score"));
	}
}
