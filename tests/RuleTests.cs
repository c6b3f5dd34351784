using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Game
{
	[Fact]
	public void TargetIsThirtyAStageAndNothingBeforeTheFirst() {
		Assert.Equal(0, TimeController.targetScore(0));
		Assert.Equal(90, TimeController.targetScore(3));
	}

	[Fact]
	public void ComboIsSixPointsInsideTheSixSecondWindowAndOutsideItStartsANewWindow() {
		TimeController.curScore = 0;
		TimeController.gameTime = 1000;
		Assert.False(TimeController.isCombo());
		TimeController.curScore = 3;
		TimeController.gameTime = 998;
		Assert.False(TimeController.isCombo());
		TimeController.curScore = 6;
		TimeController.gameTime = 997;
		Assert.True(TimeController.isCombo());
		TimeController.curScore = 12;
		TimeController.gameTime = 990;
		Assert.False(TimeController.isCombo());
	}

	[Fact]
	public void AllowedTimeShrinksByStageToTwentyAndIsZeroBeforeTheFirst() {
		var menu = new GameObject("menu").AddComponent<GUI_GamePlay>();
		Assert.Equal(new[] { 0, 60, 50, 40, 30, 20, 20 }, new[] { 0, 1, 2, 3, 4, 5, 9 }.Select(menu.AllowedTime));
	}

	[Fact]
	public void LimitHoldsOnlyStrictlyInsideItsBounds() {
		var thrower = new GameObject("thrower").AddComponent<throwAllBall>();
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
		menu.submitScore("me", 35);
		Assert.Equal("a|50\nb|40\nme|35\n", PlayerPrefs.GetString("score"));
		menu.submitScore("you", 10);
		Assert.Equal("a|50\nb|40\nme|35\n", PlayerPrefs.GetString("score"));
	}
}
