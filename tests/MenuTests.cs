/*
 * Plays the menu and Demo scenes and the console example. It checks the level locks and level
 * selection that follow the levelnumber pref, the survival bests shown on the menu, a startup
 * script that equips items, and Program.Main reading play commands from standard input.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void FirstRun_Level1OpenAndSelectable_Level2Locked()
	{
		Load("menu");
		Assert.Equal("1", Text("Label"));
		Assert.False(Get("lock").activeSelf);
		// On a fresh prefs file the second object named lock is expected to stay shown, keeping
		// level 2 locked.
		Assert.True(Get("lock", 2).activeSelf);
		Get("Level2").SendMessage("selectThisLevel");
		Host.Frame();
		Assert.Equal("menu", Host.scene);
		Get("Level1").SendMessage("selectThisLevel");
		Host.Frame();
		Assert.Equal("Demo", Host.scene);
	}

	[Fact]
	public void NextLevelButton_OpensNextLevelOnlyFromTheNewest_SurvivalShowsBest()
	{
		PlayerPrefs.SetInt("levelnumber", 1);
		PlayerPrefs.SetFloat("Survival_HT", 125);
		PlayerPrefs.SetInt("Survival_HK", 3);
		Load("Demo");
		Host.Key(KeyCode.T);
		Host.Frame();
		Get("NextLevel").SendMessage("UpdatePrefs");
		// Sent twice while on level 1, the pref is expected to rise only to 2.
		Get("NextLevel").SendMessage("UpdatePrefs");
		Assert.Equal(2, PlayerPrefs.GetInt("levelnumber"));

		Load("menu");
		Assert.False(Get("lock", 2).activeSelf);
		// 125 saved seconds show as minutes and seconds, 02:05.
		Assert.Equal("02:05", Text("highTime"));
		Assert.Equal("3", Text("highKills"));
	}

	[Fact]
	public void MainMenu_Level1LoadsDemo_QuitQuits()
	{
		Load("menu");
		Get("Menu").SendMessage("Level1");
		Host.Frame();
		Assert.Equal("Demo", Host.scene);
		Load("menu");
		Get("Menu").SendMessage("Quit");
		Assert.True(Host.quit);
	}

	[Fact]
	public void EquipItems_EquipsKnownIds_WarnsOfUnknown_RemovesItself()
	{
		Load("menu");
		GameObject hero = Get("Hero");
		Assert.Null(hero.GetComponent<EquipItems>());
		InvEquipment equipment = hero.GetComponent<InvEquipment>();
		Assert.Equal(new[] { 1, 2 }, equipment.equipped.ConvertAll(i => i.id));
		Assert.InRange(equipment.equipped[1].itemLevel, 3, 8);
		Assert.InRange((int)equipment.equipped[0].quality, 0, 11);
		Assert.Contains("warning: Can't resolve the item ID of 99", Host.log);
	}

	[Fact]
	public void Example_PlaysActsFromStandardInput()
	{
		// Puts this test's prefs file path in the PLAYERPREFS variable before Main runs.
		Environment.SetEnvironmentVariable("PLAYERPREFS", PlayerPrefs.path);
		var output = new StringWriter();
		TextWriter console = Console.Out;
		// Each line is one command: Nowhere names no object and fly is no command, so both error
		// messages are checked.
		Console.SetIn(new StringReader("wait 0.2\nclick BtnPlay\nclick Nowhere\nfly\n"));
		Console.SetOut(output);
		Assert.Equal(0, Program.Main(new[] { "Burst" }));
		Console.SetOut(console);
		Assert.Contains("> click BtnPlay\nplay click\nplay click\nhidden MainScreen\nshown LevelScreen\n", output.ToString());
		Assert.Contains("no active object Nowhere", output.ToString());
		Assert.Contains("unknown command fly", output.ToString());
	}
}
