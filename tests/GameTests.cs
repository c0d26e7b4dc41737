/*
 * Drives Program through typed commands and checks the name=value fields of its last answer. xUnit
 * builds a new GameTests for each test, so the constructor gives each one a fresh scene at frame
 * zero. Times in the tests are whole frames at 60 per second, so "wait 1.6" plays 96 frames. The
 * helpers turn the printed line into a dictionary, parse numbers with the invariant culture, and
 * catch flies one hit per frame.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Plays the player's own scene by typed commands, a fresh scene for each test.</summary>
public class GameTests {
	public GameTests() {
		Program.Build();
	}

	static Dictionary<string, string> Play(params string[] commands) {
		string shown = null;
		foreach (string command in commands)
			shown = Program.Play(command);
		// Only the answer to the last command is parsed. It is split on spaces, then each field on
		// '=' into a name and a value.
		return shown.Split(' ').Select(field => field.Split('=')).ToDictionary(pair => pair[0], pair => pair[1]);
	}

	static float Number(Dictionary<string, string> shown, string field) {
		return float.Parse(shown[field], CultureInfo.InvariantCulture);
	}

	/// <summary>Catches every fly on screen, one hit a frame.</summary>
	static Dictionary<string, string> CatchFlies(Dictionary<string, string> shown) {
		// Sends one "hit fly" per fly counted in the given answer, each in its own frame. Flies
		// that appear during these frames are not counted.
		return Play(Enumerable.Repeat("hit fly", int.Parse(shown["flies"])).ToArray());
	}

	[Fact]
	public void ClickFadesTitleOutThenChameleonInAndStartsFirstLevel() {
		var shown = Play("wait 0.1");
		Assert.Equal("1.00", shown["title"]);
		Assert.Equal("0.00", shown["chameleon"]);
		Assert.Equal("0", shown["flies"]);
		Assert.True(Number(Play("click", "wait 1.5"), "title") < 0.1f, "easeOutQuint fades fast first");
		shown = Play("wait 1.6");
		Assert.Equal("0.00", shown["title"]);
		Assert.InRange(int.Parse(shown["flies"]), 1, 2);
		Assert.Equal("1", shown["mushrooms"]);
		Assert.Equal("0", shown["fireflies"]);
		Assert.Equal("1.00", Play("wait 3.1")["chameleon"]);
	}

	[Fact]
	public void AimSwingsBetweenMinusAndPlusSixteenDegrees() {
		Assert.InRange(Number(Play("wait 1.6"), "aim"), -16, -15.5f);
		Assert.InRange(Number(Play("wait 1.5"), "aim"), 15.5f, 16);
		Assert.InRange(Number(Play("wait 1.5"), "aim"), -16, -15.5f);
	}

	[Fact]
	public void SpaceLaunchesThenRetractsTheTongueOnlyInPlayAndAtRest() {
		var shown = Play("space", "wait 0.3");
		Assert.Equal("0.10", shown["tongue"]);
		Assert.Equal("cam2", shown["sprite"]);
		shown = Play("click", "space");
		Assert.Equal("cam1", shown["sprite"]);
		Assert.Equal("hidden", shown["slider"]);
		Assert.Equal("0.92", Play("space", "wait 0.3")["tongue"]);
		shown = Play("space", "wait 0.3");
		Assert.Equal("0.10", shown["tongue"]);
		Assert.Equal("cam2", shown["sprite"]);
		Assert.Equal("shown", shown["slider"]);
	}

	[Fact]
	public void EachFlyInOneShotScoresOneMoreThanTheLast() {
		var shown = Play("click", "hit fly");
		// A fly hit before Space launches the tongue leaves the score at 0.
		Assert.Equal("0", shown["score"]);
		int flies = int.Parse(shown["flies"]);
		Assert.InRange(flies, 1, 2);
		shown = CatchFlies(Play("space", "wait 0.3"));
		// Each fly in one shot scores one more than the one before, so two flies give 1 + 2 = 3.
		int firstShot = flies * (flies + 1) / 2;
		Assert.Equal(firstShot.ToString(), shown["score"]);
		shown = Play("wait 0.3", "space", "wait 0.3", "hit fly", "hit fly", "hit fly");
		// The count restarts with the second shot: three flies add 1 + 2 + 3.
		Assert.Equal((firstShot + 1 + 2 + 3).ToString(), shown["score"]);
	}

	[Fact]
	public void MushroomSlowsTimeUntilTheTongueIsBack() {
		var shown = Play("click", "space", "wait 0.3", "hit MushSlo");
		Assert.Equal("0", shown["mushrooms"]);
		Assert.Equal("0.5", shown["timescale"]);
		Assert.Equal("0.92", shown["blur"]);
		// Time stays slowed while the tongue goes back. The next 0.2 seconds (12 frames) bring the
		// time scale back to 1 and the blur back to 0.2.
		Assert.Equal("0.5", Play("space", "wait 0.3")["timescale"]);
		shown = Play("wait 0.2");
		Assert.Equal("1", shown["timescale"]);
		Assert.Equal("0.2", shown["blur"]);
	}

	[Fact]
	public void NoFlyLeftBringsAWaveAndPullsTheTongueBack() {
		var shown = CatchFlies(Play("click", "space", "wait 0.3"));
		Assert.InRange(int.Parse(shown["flies"]), 3, 5);
		Assert.Equal("2", shown["mushrooms"]);
		Assert.Equal("1", shown["fireflies"]);
		Assert.Equal("0.10", Play("wait 0.3")["tongue"]);
	}

	[Fact]
	public void FirstFireflyFadesToGameOverAndAClickThenQuits() {
		CatchFlies(Play("click", "wait 6.2", "space", "wait 0.3"));
		var shown = Play("wait 0.3", "space", "wait 0.3", "hit luciole");
		Assert.Equal("0", shown["fireflies"]);
		Assert.Equal("1", CatchFlies(shown)["fireflies"]);
		Assert.Equal("1", Play("hit luciole")["fireflies"]);
		shown = Play("wait 3.1");
		Assert.Equal("0.00", shown["chameleon"]);
		Assert.True(Number(shown, "gameover") < 1);
		// A click during the fade to game over leaves the fly count unchanged.
		Assert.Equal(shown["flies"], Play("click")["flies"]);
		Assert.Equal("1.00", Play("wait 3.1")["gameover"]);
		Assert.Equal("quit", Program.Play("click"));
		// Application.quitting stays set until Engine.Reset, so a second round needs a new Build.
		Program.Build();
		CatchFlies(Play("click", "space", "wait 0.3"));
		shown = Play("wait 0.3", "space", "wait 0.3", "hit luciole", "wait 6.2");
		Assert.Equal("1.00", shown["gameover"]);
		Assert.Equal("quit", Program.Play("click"));
	}

	[Fact]
	public void LightSlidesTenUnitsAndBack() {
		// 15.1 seconds is 906 frames, which brings the light to within 0.1 of x = 10.
		Assert.InRange(Number(Play("wait 15.1"), "light"), 9.9f, 10);
		Assert.InRange(Number(Play("wait 15"), "light"), 0, 0.1f);
	}
}
