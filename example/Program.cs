// The start: plays Unity's part for the scene that Scene.cs builds. It runs frames and feeds the
// touches, slider moves and typed text a player would give through each job, and prints what
// the screens show. Saved data (PlayerPrefs.txt) carries over to the next run.
using System;
using System.Linq;
using IceEngine.Patterns;
using IceEngine.Utils;
using UnityEngine;
using static Scene;

static class Program
{
	/// <summary>
	/// Order matters: Build clears the host and creates every component, and each Awake runs inside
	/// AddComponent, so notification handlers exist before any message below is sent.
	/// Host.Run(0.1f) gives ceil(5 - 0.001) = 5 frames of 20 ms.
	/// </summary>
	static void Main()
	{
		Say("the scene loads; UnityListener wakes and starts the SDK");
		var s = Scene.Build();
		var facade = Facade.Instance;
		Host.Run(0.1f);

		Say("ads and billing");
		// SendMessage calls the listener's OnApplicationPause, then its OnApplicationFocus, on
		// every component of that object that defines them, passing true.
		s.listener.SendMessage("OnApplicationPause", true);
		s.listener.SendMessage("OnApplicationFocus", true);
		UnityFacade.instance().showBanner(UnityFacade.BannerPos.Middle_Bottom);
		UnityFacade.instance().showInterstitial(0.5f);
		UnityFacade.instance().doBilling(3);

		Say("achievements: two are earned, the first reward is received");
		// The list is rebuilt from PlayerPrefs on each read, so only those of the first two
		// achievements still at STATUS_NO_FINISHED move to STATUS_NO_RECEIVED. On a later run,
		// with the saved file kept, they may already have moved and nothing changes.
		foreach (var a in LocalDB.achievementsStatusList.Take(2).Where(a => a.status == AchievementDlg.STATUS_NO_FINISHED)) {
			LocalDB.saveAchievement(a.name, AchievementDlg.STATUS_NO_RECEIVED);
		}
		s.achievement.Show();
		PrintAchievements(s);
		// Clicks the receive button of item0, the first achievement's row, then prints again so
		// gold and button states can be compared.
		Scene.Click(s.achievement, "DragPanel/ItemLayer/item0/receiveBtn");
		PrintAchievements(s);
		Scene.Click(s.achievement, "backBtn");

		Say("options from the main menu: music 0.3, sound 0.6, button control");
		s.option.Show();
		Move(s.option, "MusicVolume", 0.3f, "OnSliderChangeMusicVolume");
		Move(s.option, "SoundVolume", 0.6f, "OnSliderChangeSoundVolume");
		// The checkbox value is set first and the dialog is then told by message, the same pattern
		// Move uses for sliders.
		s.option.transform.Find("DragPanel/Button").GetComponent<UICheckbox>().isChecked = true;
		s.option.gameObject.SendMessage("OnActivateButton");
		Scene.Click(s.option, "backBtn");
		// These values are read back from PlayerPrefs through LocalDB, so they show what the
		// option dialog saved, next to the live sound channel volumes.
		Console.WriteLine($"LocalDB: gravity sensor {LocalDB.isGravitySensor} ({LocalDB.gravitySensor}), music {LocalDB.musicVolume}, "
			+ $"sound {LocalDB.soundVolume}; channels: Music {s.sound.GetChannelVolume("Music")}, Sound {s.sound.GetChannelVolume("Sound")}");

		Say("a round with score 1200, gold 30, 83456 ms: pause, resume, pause, restart");
		// Round only writes the fields; no notification is sent for it.
		s.Round(1200, 30, 83456);
		// Game's handler for pauseGame calls pauseDlg.Show(). Buttons are printed before and after
		// 0.7 s (35 frames) to show where they move.
		facade.SendNotification("pauseGame");
		PrintButtons(s.pause);
		Host.Run(0.7f);
		PrintButtons(s.pause);
		Scene.Click(s.pause, "Resume");
		Host.Run(0.6f);
		Console.WriteLine($"pause shown {s.pause.gameObject.active}, game paused {Global.m_gamePause}");
		facade.SendNotification("pauseGame");
		Host.Run(0.5f);
		Scene.Click(s.pause, "Restart");
		Host.Run(0.6f);
		// Game's restartGame handler, if reached, sets state, score, time and gold to 0 and clears
		// the pause flag, so this line shows whether the click got there.
		Console.WriteLine($"new round: state {s.game.state}, score {s.gameUI.score}, time {s.gameUI.time}, "
			+ $"gold {s.game.goldThisTime}, paused {Global.m_gamePause}");

		Say("a round that beats the best: game over, Ann submits");
		// highScore is the first rank entry's score, or 0 with no ranks, so adding 300 always
		// beats it.
		s.Round(s.gameUI.highScore + 300, 45, 95120);
		GameOver(s, "Ann");
		Scene.Click(s.over, "Restart");
		Say("a lower round: game over, an empty name is submitted");
		s.Round(100, 5, 20000);
		GameOver(s, "");

		Say("rank dialog, then a new score");
		s.rank.Show();
		PrintRank(s);
		// Writes straight to PlayerPrefs, bypassing the dialog; the second Show and print show
		// whether the dialog picks it up.
		LocalDB.addScore("Bob", 700, "00:40.00");
		s.rank.Show();
		PrintRank(s);
		Scene.Click(s.rank, "backBtn");

		Say("options in the game after game over; back shows the over dialog");
		Scene.Click(s.over, "Option");
		Host.Run(0.6f);
		Scene.Click(s.gameOption, "backBtn");
		Host.Run(0.5f);
		Console.WriteLine($"option shown {s.gameOption.gameObject.active}, over shown {s.over.isShow()}");

		Say("rate dialog over the main menu, then cancel");
		Open(s.rate, s.mainUI);
		PrintColliders(s);
		Answer(s.rate, "cancelBtn");
		PrintColliders(s);
		Say("reinforce dialog, confirmed");
		Open(s.reinforced, s.gameDlg);
		Answer(s.reinforced, "confirmBtn");
		Console.WriteLine($"reinforce shown {s.reinforced.gameObject.active}");

		Say("sight on the car 100 ahead");
		var green = s.sight.transform.Find("SightGreen");
		var red = s.sight.transform.Find("SightRed");
		// The start is at the origin and the near car is at z 100. The position is printed after
		// 0.2 s and 1 s to show the sight moving toward it and locking on.
		s.sight.Show(s.start.transform, s.nearCar);
		Host.Run(0.2f);
		Console.WriteLine($"sight at {green.position}, locked {green.parent == s.nearCar.transform}");
		Host.Run(0.8f);
		Console.WriteLine($"sight at {green.position}, locked {green.parent == s.nearCar.transform}, red line {red.gameObject.active} at {red.position}, "
			+ $"pulse scale {green.localScale}, attack {s.sight.isShouldAttacking()}, change target {s.sight.isShouldChangeTarget()}");
		// Puts the car at z -5, behind the start at 0.
		s.nearCar.transform.position = new Vector3(0, 0, -5);
		Host.Run(0.1f);
		Console.WriteLine($"car behind: sight at {green.position}, red line {red.gameObject.active}, change target {s.sight.isShouldChangeTarget()}");
		s.sight.Reset();
		s.sight.Show(s.start.transform, s.farCar);
		Host.Run(1.5f);
		Console.WriteLine($"far car: previous target {s.sight.MoveTargetCarPrevious.name}, sight at {green.position}, "
			+ $"red line {red.gameObject.active}, attack {s.sight.isShouldAttacking()}");

		Say("scene segments");
		// meshSegment carries its MeshRenderer itself, while roadSegment's is on the child
		// Road/Object, so Width is found in both layouts.
		foreach (var segment in new[] { s.meshSegment, s.roadSegment }) {
			segment.Init();
			segment.transform.position = segment.transform.position + new Vector3(0, 0, -120);
			Console.Write($"{segment.name}: width {segment.Width}, moved to {segment.transform.position}");
			segment.Reset();
			segment.Dispose();
			Console.WriteLine($", reset to {segment.transform.position}, shown {segment.gameObject.active}, pooled "
				+ (SafeObjPool<SceneObject>.Get((int)ObjType.SCENE_OBJ + segment.idx) == segment));
		}

		Say("quit dialog: no, then yes");
		Open(s.quit, s.mainUI);
		Answer(s.quit, "noBtn");
		Console.WriteLine($"quit shown {s.quit.gameObject.active}");
		Open(s.quit, s.mainUI);
		Answer(s.quit, "yesBtn");
	}

	// A confirm dialog slides in over parent, or is answered and slides out.
	static void Open(ConfirmDlg dlg, GameObject parent)
	{
		dlg.Show(parent);
		// 0.4 s is 20 frames of 20 ms.
		Host.Run(0.4f);
	}

	static void Answer(ConfirmDlg dlg, string button)
	{
		// Confirm dialogs are told through OnBtnClick rather than Click's default OnClick.
		Scene.Click(dlg, button, "OnBtnClick");
		// 0.3 s is 15 frames.
		Host.Run(0.3f);
	}

	static void Say(string text) { Console.WriteLine("== " + text); }

	static void PrintAchievements(Scene s)
	{
		var t = s.achievement.transform;
		Console.WriteLine($"finished {Label(t, "Num/FinishedNum")} of {Label(t, "Num/TotalityNum")}, gold {LocalDB.gold}, hand shown {s.hand.gameObject.active}");
		foreach (var item in s.achievement.items.Select(i => i.transform)) {
			var button = item.Find("receiveBtn");
			var ani = button.Find("Background").GetComponent<UISpriteAnimation>();
			Console.WriteLine($"  {Label(item, "index")}. {Label(item, "name")}: {Label(item, "introduction")}, reward {Label(item, "receiveBtn/Label")}, "
				+ $"new {item.Find("new").gameObject.active}, button " + (button.gameObject.active
					? $"{ani.frames[ani.frameIndex]}, coin {button.Find("Coin").gameObject.active}" : "hidden"));
		}
	}

	static void PrintButtons(PauseDlg dlg)
	{
		Console.WriteLine(string.Join(", ", dlg.btns.Select(b => b.name + " " + b.position)) + $"; paused {Global.m_gamePause}");
	}

	static void GameOver(Scene s, string name)
	{
		// Game's gameOver handler sets state to 2 and shows the over dialog, which is given 0.6 s
		// (30 frames) to appear.
		Facade.Instance.SendNotification("gameOver");
		Host.Run(0.6f);
		var t = s.over.transform;
		Console.WriteLine($"over: score {Label(t, "Panel/HighScore/Score")}, high score {Label(t, "Panel/HighScore/HighScore")}, "
			+ $"gold {Label(t, "Panel/HighScore/Gold")}, record {t.Find("Panel/HighScore/Record").gameObject.active}");
		// The name is typed into the input before Submit is clicked. The confirmation panel starts
		// at local x -1400, so its position after 0.32 s shows its slide.
		t.Find("SubmitText").GetComponent<UIInput>().text = name;
		Scene.Click(s.over, "Submit");
		Host.Run(0.32f);
		Console.WriteLine($"submit confirmation at {t.Find("SubmitScore").position}");
		Host.Run(1.4f);
	}

	static void PrintRank(Scene s)
	{
		Console.WriteLine("saved: " + string.Join(", ", LocalDB.rankList.Select(r => $"{r.name} {r.score} {r.time}")));
		var rows = s.rank.transform.Find("DragPanel/ItemLayer");
		// Only the first 4 of the MAX_RANK rows Scene builds are printed.
		for (int i = 0; i < 4; i++) {
			var row = rows.Find("row" + i);
			Console.WriteLine($"  row {i}: {Label(row, "idx")} {Label(row, "namefield")} {Label(row, "score")} shown {row.gameObject.active}");
		}
	}

	static void PrintColliders(Scene s)
	{
		// Colliders on hidden objects are counted too, since GetComponentsInChildren here does not
		// skip inactive ones.
		var colliders = s.mainUI.GetComponentsInChildren<Collider>();
		Console.WriteLine($"main menu: {colliders.Count(c => c.enabled)} of {colliders.Length} buttons enabled, rate shown {s.rate.gameObject.active}");
	}
}
