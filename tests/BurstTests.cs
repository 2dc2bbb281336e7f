/*
 * Drives the Burst scene through the Play helpers and checks what the player sees: screen
 * switches, label texts, material colours, the click log and saved PlayerPrefs. Start seeds
 * LastPlayed before loading, and Round walks the main screen, a level button and the stage screen
 * to reach a round. TapAt turns world points into the pixel taps that Host.Tap takes. Tests that
 * need fixed positions set ballsSpeed to 0 and place the balls by hand before tapping.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BurstTests : Play
{
	/// <summary>The main screen, as the round starts it, with the level screen hidden behind it.</summary>
	static void Start(int lastPlayed = 0)
	{
		// The level screen is expected to open levels up to LastPlayed + 1 (47 gives 48 in the
		// paging test), so Round passes level - 1 to make the asked level the newest open one.
		PlayerPrefs.SetInt("LastPlayed", lastPlayed);
		Load("Burst");
		Host.Run(0.2f);
	}

	/// <summary>A round of a level on the first page, started from the stage screen.</summary>
	static GameLogic Round(int level)
	{
		Start(level - 1);
		Click("BtnPlay");
		Click("LevelBtn_" + level);
		Click("Proceed_txt");
		return Get<GameLogic>("GamePlay");
	}

	static GameObject[] Balls()
	{
		// Spawned balls are Instantiate copies, so they carry the (Clone) suffix, and the original
		// Sphere object is left out.
		return Host.objects.Where(g => g.name == "Sphere(Clone)").ToArray();
	}

	/// <summary>A tap at a world point: 72 pixels a unit, the camera at (0, 1).</summary>
	static void TapAt(float x, float y)
	{
		// 640 and 360 are the pixels of world x 0 and y 1; for example TapAt(3, 2) taps (856,
		// 432).
		Host.Tap(640 + x * 72, 360 + (y - 1) * 72);
	}

	[Fact]
	public void MainScreen_PlayShowsLevelScreen_TitleColoursEverySecond()
	{
		Start();
		Assert.True(Get("MainScreen").activeSelf);
		Assert.False(Get("LevelScreen").activeSelf);
		Assert.Equal(new Color(0.1f, 0.1f, 0.3f, 1), Get<Renderer>("Background").sharedMaterial.color);
		string title = Text("Title");
		Host.Run(1);
		Assert.NotEqual(title, Text("Title"));
		// With the colour tags stripped the plain word remains, and five tags means one per letter
		// of BURST.
		Assert.Equal("BURST", Regex.Replace(Text("Title"), "<[^>]*>", ""));
		Assert.Equal(5, Regex.Matches(Text("Title"), "<color=#[0-9A-F]{8}>").Count);

		Assert.True(Click("BtnPlay"));
		Assert.True(Get("LevelScreen").activeSelf);
		Assert.False(Get("MainScreen").activeSelf);
	}

	[Fact]
	public void LevelScreen_ShowsOpenLevels_PagesWithin0To45_GoesHome()
	{
		Start(47);
		Click("BtnPlay");
		Assert.Equal("1", Text("LevelBtn_1"));
		for (int i = 0; i < 4; i++)
			Click("Next");
		Assert.Equal("46", Text("LevelBtn_1"));
		Assert.Equal("48", Text("LevelBtn_3"));
		// With LastPlayed 47 this page shows 46 to 48, so the fourth button is blank and must not
		// react.
		Assert.Equal("", Text("LevelBtn_4"));
		Assert.False(Click("LevelBtn_4"));
		Assert.True(Get("LevelBtn_5").renderer.enabled);
		Assert.False(Get("LevelBtn_1", 2).renderer.enabled);
		Assert.False(Click("LevelBtn_1", 2));

		Click("Prev");
		Assert.Equal("31", Text("LevelBtn_1"));
		Click("Home");
		Assert.True(Get("MainScreen").activeSelf);
		Assert.False(Get("LevelScreen").activeSelf);
	}

	[Fact]
	public void Button_TintsWhilePressed_ClicksWithSound_LongPressDoesNothing()
	{
		Start();
		ButtonEffect play = Get<ButtonEffect>("BtnPlay");
		Material mat = play.renderer.sharedMaterial;
		Assert.NotSame(mat, Get<Renderer>("Home").sharedMaterial);
		Host.log.Clear();
		play.SendMessage("OnMouseDown");
		Assert.Equal(play.ClickedColor, mat.color);
		Host.Run(0.5f);
		play.SendMessage("OnMouseUp");
		Host.Frame();
		Assert.Equal(play.NormalColor, mat.color);
		// One press held for half a second is expected to log the click sound exactly twice and
		// still leave the main screen up, so a long press does not count as Play.
		Assert.Equal(new[] { "play click", "play click" }, Host.log);
		Assert.True(Get("MainScreen").activeSelf);
	}

	[Fact]
	public void Round_SpawnsDriftingBalls_TapInflatesChain_WinSavesAndMovesOn()
	{
		GameLogic game = Round(1);
		// 640 / 72 = 8.889, half the screen width in world units, is expected as the right edge of
		// the balls' range.
		Assert.Equal(8.889f, game.minMaxHorizontal.y, 3);
		TapAt(3, 2);
		Assert.NotEqual(new Vector3(3, 2, 0), Get("Sphere").transform.position);
		Host.Run(0.2f);
		GameObject[] balls = Balls();
		Assert.Equal(5, balls.Length);
		Assert.Equal(5, balls.Select(b => b.renderer.sharedMaterial).Distinct().Count());
		Assert.All(balls, b => Assert.InRange(b.renderer.sharedMaterial.color.g, 0.4f, 0.8f));
		Vector3 start = balls[0].transform.position;
		Host.Frame();
		Assert.NotEqual(start, balls[0].transform.position);

		// Ball 1 is out of the tapped ball's reach but within ball 0's.
		game.ballsSpeed = 0;
		foreach (GameObject b in balls)
			b.transform.position = new Vector3(-7, -3, 0);
		// The tap at (3, 2) is 1 unit from ball 0 and 2.5 from ball 1, which is 1.5 from ball 0;
		// the other three sit far off at (-7, -3).
		balls[0].transform.position = new Vector3(4, 2, 0);
		balls[1].transform.position = new Vector3(5.5f, 2, 0);
		TapAt(3, 2);
		Host.Run(1.5f);
		// Two balls burst against a level 1 target of 1 out of 5, the values the level data test
		// reads for level 1.
		Assert.Equal("Points    :  2 /1 out of 5", Text("ScoreText"));
		Assert.True(game.fadingScreenMat.color.a >= 0.5f);

		// Six more seconds end the round, and the win is expected to raise LastPlayed from 0 to 1
		// and store 2 as level 1's best.
		Host.Run(6);
		Assert.False(Get("GamePlay").activeSelf);
		Assert.Equal("You succeeded!\nNice Work", Text("GameState"));
		Assert.Equal("2", Text("LevelNo"));
		Assert.Equal(1, PlayerPrefs.GetInt("LastPlayed"));
		Assert.Equal(2, PlayerPrefs.GetInt("HS_1"));
	}

	[Fact]
	public void Round_MissedTargetLosesAndKeepsBestScore_ReplayReplacesBalls()
	{
		// A best of 7 saved beforehand must survive a losing round with a lower score.
		PlayerPrefs.SetInt("HS_2", 7);
		GameLogic game = Round(2);
		Host.Run(0.2f);
		game.ballsSpeed = 0;
		foreach (GameObject b in Balls())
			b.transform.position = new Vector3(-7, -3, 0);
		// All balls stand still at (-7, -3), so the tap at (6, 4) reaches none of them and the
		// round is lost.
		TapAt(6, 4);
		Host.Run(7);
		Assert.True(Get("StageScreen").activeSelf);
		Assert.Equal("You Lose!\nTry Again", Text("GameState"));
		Assert.Equal("2", Text("LevelNo"));
		Assert.Equal("7", Text("Score"));
		Assert.Equal(1, PlayerPrefs.GetInt("LastPlayed"));

		Click("Proceed_txt");
		Host.Run(0.2f);
		// Proceed replays level 2, which is expected to hold six balls in all.
		Assert.Equal(6, Balls().Length);
	}

	[Fact]
	public void Round_BallsBounceOffTheScreenEdges()
	{
		Round(5);
		Host.Run(20);
		// With 72 pixels a unit and the camera at y 1, the view spans x from -8.89 to 8.89 and y
		// from -4 to 6; the bounds add a tenth of slack.
		Assert.All(Balls(), b => Assert.InRange(b.transform.position.x, -8.9f, 8.9f));
		Assert.All(Balls(), b => Assert.InRange(b.transform.position.y, -4.1f, 6.1f));
	}

	[Fact]
	public void StageScreen_ShowsLevelObjectiveBest_ButtonsLeadOn()
	{
		PlayerPrefs.SetInt("HS_3", 4);
		Start(2);
		Click("BtnPlay");
		Click("LevelBtn_3");
		Assert.False(Get("LevelScreen").activeSelf);
		Assert.Equal("3", Text("LevelNo"));
		Assert.Equal("Burst 2 balls out of 7", Text("Objective"));
		Assert.Equal("4", Text("Score"));
		Assert.Equal("", Text("GameState"));

		Click("Level");
		Assert.True(Get("LevelScreen").activeSelf);
		Click("LevelBtn_1");
		Click("MainMenu_txt");
		Assert.True(Get("MainScreen").activeSelf);
		Assert.False(Get("StageScreen").activeSelf);
		Click("BtnPlay");
		Click("LevelBtn_1");
		Click("Proceed_txt");
		Assert.True(Get("GamePlay").activeSelf);
	}

	[Fact]
	public void SoundToggle_SetsVolume_MovesMarker_SilencesClicks()
	{
		Start();
		Click("BtnPlay");
		Click("LevelBtn_1");
		StageGameOverScreen stage = Get<StageGameOverScreen>("StageScreen");
		Assert.True(Click("SoundOff"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(stage.OffLocalPos, stage.On.localPosition);
		// A second press on the toggle that is already selected is expected to report false.
		Assert.False(Click("SoundOff"));
		Host.log.Clear();
		Click("Level");
		Assert.DoesNotContain("play click", Host.log);

		Click("LevelBtn_1");
		Assert.True(Click("SoundOn"));
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(stage.OnLocalPos, stage.On.localPosition);
		Assert.False(Click("SoundOn"));
		Click("Level");
		Assert.Contains("play click", Host.log);
	}

	[Fact]
	public void LevelData_ImportsOnGizmoPassOnlyWhenTicked()
	{
		Load("Burst");
		StageGameOverScreen stage = Get<StageGameOverScreen>("StageScreen");
		// The built-in data gives level 1 a target of 1 out of 5 and level 50 a target of 30 out
		// of 54.
		Assert.Equal(new[] { 1, 5, 30, 54 }, new[] { stage.lvlScrData[0].target, stage.lvlScrData[0].outOff, stage.lvlScrData[49].target, stage.lvlScrData[49].outOff });
		stage.levelData = new TextAsset(string.Join("\n", Enumerable.Repeat("Level 9/12", 50)));
		// The new text is expected to be imported only while execute is ticked, and the tick is
		// cleared after importing.
		stage.SendMessage("OnDrawGizmos");
		Assert.Equal(1, stage.lvlScrData[0].target);
		stage.execute = true;
		stage.SendMessage("OnDrawGizmos");
		Assert.Equal(9, stage.lvlScrData[0].target);
		Assert.Equal(12, stage.lvlScrData[49].outOff);
		Assert.False(stage.execute);
	}
}
