/*
 * Checks the HUD and game rules of the Demo scene, whose timer counts down, and the Survival
 * scene, whose timer counts up, through the dortatecUIHolder on the object named God. Kills come
 * from spawning Ragdoll or HeadlessRagdoll prefabs, hits from Scenes.Hit and key presses from
 * Host.Key. Results are read from the holder's fields, label texts and saved PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShooterTests : Play
{
	static dortatecUIHolder God()
	{
		return Get<dortatecUIHolder>("God");
	}

	[Fact]
	public void TimedHud_CountsDown_WinSavesBest_EndKeepsControlsOff()
	{
		Load("Demo");
		float timer = God().timer;
		Host.Run(60.5f);
		// After 60.5 seconds the timer is expected to have dropped by that much, to one decimal.
		Assert.Equal(timer - 60.5f, God().timer, 1);
		Assert.Equal("3:59", Text("Timer"));
		Assert.Equal("100", Text("Health"));
		Assert.Equal("10/10", Text("Enemies"));
		Assert.False(Get("WinPanel").activeSelf);
		Assert.False(Screen.showCursor);

		Spawn("HeadlessRagdoll");
		Host.Key(KeyCode.T);
		Assert.True(Get("WinLabel").activeSelf);
		Assert.False(Get("LoseLabel").activeSelf);
		Assert.False(Get("pause button").activeSelf);
		Assert.Equal(10150, PlayerPrefs.GetInt("Demo_HS"));
		Assert.Equal(1, PlayerPrefs.GetInt("Demo_HH"));
		// Turning the controls back on after the round has ended is expected to be undone by the
		// next frame.
		Get<FPSInputController>("Player").EnableControls(true);
		Host.Frame();
		Assert.False(Get<FPSInputController>("Player").enabled);
		Assert.True(Screen.showCursor);
	}

	[Fact]
	public void TimedHud_LosesWhenTimeOrHealthRunsOut()
	{
		Load("Demo");
		Host.Run(301);
		Assert.True(Get("LoseLabel").activeSelf);
		Assert.False(Get("WinLabel").activeSelf);
		Assert.Equal("0:00", Text("Timer"));

		Load("Demo");
		// One enemy bullet takes 2 health, as the bullet test shows, so at health 2 the next hit
		// is the last.
		God().health = 2;
		Scenes.Hit(Get("Player"));
		Host.Frame();
		Assert.True(Get("LoseLabel").activeSelf);
	}

	[Fact]
	public void SurvivalHud_CountsUp_LoseSavesBestTimeAndKills()
	{
		Load("Survival");
		Host.Run(2.5f);
		Assert.Equal(2.5f, God().timer, 1);
		Assert.Equal("0:02", Text("Timer"));
		Spawn("Ragdoll");
		Spawn("HeadlessRagdoll");
		Assert.Equal("kills: 2 / heads: 1", Text("Enemies"));
		God().health = 0;
		Host.Frame();
		Assert.True(Get("LoseLabel").activeSelf);
		Assert.Equal(450, PlayerPrefs.GetInt("Survival_HS"));
		Assert.Equal(1, PlayerPrefs.GetInt("Survival_HH"));
		Assert.Equal(2, PlayerPrefs.GetInt("Survival_HK"));
		Assert.Equal(God().timer, PlayerPrefs.GetFloat("Survival_HT"));
	}

	[Fact]
	public void Kills_CountAndScore_HeadlessDropsBothItemsOrNone()
	{
		Load("Demo");
		Spawn("Ragdoll");
		Assert.Equal(100, God().score);
		Assert.Equal("9/10", Text("Enemies"));
		Spawn("HeadlessRagdoll");
		// A headless kill adds 150 to the 100 of a plain kill and counts as a headshot.
		Assert.Equal("250", Text("Score"));
		Assert.Equal("1", Text("Headshots"));
		Assert.Equal("8/10", Text("Enemies"));

		// Removes the pickups dropped so far, so the counts below cover only the drops from the 40
		// new spawns.
		foreach (GameObject g in Host.objects.Where(g => g.name.Contains("Pickup")).ToArray())
			Object.Destroy(g);
		for (int i = 0; i < 40; i++)
			Spawn("HeadlessRagdoll");
		int life = Host.objects.Count(g => g.name == "LifePickup(Clone)");
		Assert.Equal(life, Host.objects.Count(g => g.name == "TimePickup(Clone)"));
		// Equal counts mean each headless kill drops both pickups or neither, and more than one
		// means drops did happen.
		Assert.True(life > 1);
	}

	[Fact]
	public void EnemyBullet_ExplodesAlongNormal_HurtsOnlyThePlayer()
	{
		Load("Demo");
		Scenes.Hit(Get("Player"));
		Assert.Equal(98, God().health);
		Vector3 up = Get("Explosion(Clone)").transform.rotation * Vector3.up;
		Assert.Equal(-1, up.z, 4);
		Assert.DoesNotContain(Host.objects, g => g.name == "Bullet(Clone)");
		Scenes.Hit(Get("Gun"));
		Assert.Equal(98, God().health);
	}

	[Fact]
	public void PauseKey_StopsTimerAndControls_ButtonsToo()
	{
		Load("Demo");
		FPSInputController controls = Get<FPSInputController>("Player");
		Host.Key(KeyCode.P);
		float timer = God().timer;
		Host.Run(1);
		// A paused timer stands still for a whole second.
		Assert.Equal(timer, God().timer);
		Assert.False(controls.enabled);
		Host.Key(KeyCode.P);
		Assert.True(controls.enabled);
		Host.Frame();
		Assert.True(God().timer < timer);
		// Six presses on six frames in a row, one of them a frame with no fixed step: each one toggles.
		for (int i = 0; i < 6; i++)
		{
			Host.Key(KeyCode.P);
			// The game is unpaused here, so even presses pause it and odd presses resume it.
			Assert.Equal(i % 2 == 0, God().paused);
		}

		Get("God").SendMessage("PauseGame");
		Assert.True(God().paused);
		Get("God").SendMessage("ResumeGame");
		Assert.False(God().paused);
	}

	[Fact]
	public void Keys_MLoadsMenu_OQuits_ButtonsRestartLoadMenuQuit()
	{
		Load("Demo");
		Get("God").SendMessage("RestartGame");
		Host.Frame();
		// The log holds one entry for the Load above and one for the restart.
		Assert.Equal(2, Host.log.Count(l => l == "loaded Demo"));
		Host.Key(KeyCode.M);
		Assert.Equal("menu", Host.scene);
		Load("Demo");
		Get("God").SendMessage("LoadMenu");
		Host.Frame();
		Assert.Equal("menu", Host.scene);

		Load("Demo");
		Host.Key(KeyCode.O);
		Assert.True(Host.quit);
		Host.quit = false;
		Get("God").SendMessage("QuitGame");
		Assert.True(Host.quit);
	}

	[Fact]
	public void MuteAndUnmute_SetVolume_SwapAudioButtons()
	{
		Load("Demo");
		Get("God").SendMessage("mute");
		Host.Frame();
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Get("AudioPlay").activeSelf);
		Assert.False(Get("AudioOff").activeSelf);
		Get("God").SendMessage("unmute");
		Host.Frame();
		Assert.Equal(1, AudioListener.volume);
		Assert.False(Get("AudioPlay").activeSelf);
		Assert.True(Get("AudioOff").activeSelf);
	}

	[Fact]
	public void Pickups_AddHealthAndTime_NoTimeInSurvival()
	{
		Load("Demo");
		float timer = God().timer;
		Get("God").SendMessage("pickUpLife");
		Get("God").SendMessage("addTime");
		// From 100, a life pickup is expected to give 110 health and a time pickup 10 more
		// seconds.
		Assert.Equal(110, God().health);
		Assert.Equal(timer + 10, God().timer);

		Load("Survival");
		timer = God().timer;
		Get("God").SendMessage("addTime");
		Assert.Equal(timer, God().timer);
	}

	[Fact]
	public void SpinningItem_TurnsAboutYAtItsSpeed()
	{
		Load("Demo");
		var item = (GameObject)Object.Instantiate(Scenes.prefabs["LifePickup"]);
		Host.Run(1);
		Vector3 forward = item.transform.rotation * new Vector3(0, 0, 1);
		// After one second the forward axis is expected to point along +x, a quarter-turn about Y.
		Assert.Equal(1, forward.x, 2);
		Assert.Equal(0, forward.z, 2);
	}
}
