/*
 * Drives the in-game dialogs through Facade notifications and simulated button clicks, and
 * advances time with Host.Run so their slides can finish. The tests then check the pause,
 * game-over, option and rank behaviour against the values a round left. SceneTest clears prefs and
 * builds a new scene for each test, so scores added with LocalDB.addScore belong to that test
 * only. Output captures console text, which is how notifications and SDK calls that change nothing
 * visible are checked.
 */
using System.Linq;
using IceEngine.Patterns;
using UnityEngine;
using static Scene;
using Xunit;

public class GameDlgTests : SceneTest
{
	[Fact]
	public void PauseSlidesTheButtonsInAndResumeSlidesThemOut()
	{
		// The resting positions are taken before pausing, because pausing moves the buttons away
		// from them.
		var places = s.pause.btns.Select(b => b.position).ToList();
		Facade.Instance.SendNotification("pauseGame");
		Assert.True(Global.m_gamePause);
		Assert.True(s.gameDlg.active);
		Assert.True(Shown(s.gameDlg.transform, "Background"));
		// The second button starts 1500 to the left of its rest position and is back on it after
		// 0.7 seconds of frames.
		Assert.Equal(places[1].x - 1500, s.pause.btns[1].position.x);
		Host.Run(0.7f);
		Assert.Equal(places, s.pause.btns.Select(b => b.position));
		Scene.Click(s.pause, "Resume");
		Assert.False(Global.m_gamePause);
		// After Resume the dialog is still active at 0.3 s and gone by 0.6 s, so hiding waits for
		// its slide out.
		Host.Run(0.3f);
		Assert.True(s.pause.gameObject.active);
		Host.Run(0.3f);
		Assert.False(s.pause.gameObject.active);
		Assert.False(s.gameDlg.active);
		Assert.False(Shown(s.gameDlg.transform, "Background"));
	}

	[Fact]
	public void PauseRestartStartsANewRoundAndOptionAndMenuLeave()
	{
		Facade.Instance.SendNotification("pauseGame");
		// Score 1200, gold 30 and 83456 ms; with two digits the time reads 01:23.45 (83 s is 1 min
		// 23 s, and 456 ms gives 45).
		s.Round(1200, 30, 83456);
		// State is set to 1 so that the restart can be seen putting it back to 0.
		s.game.state = 1;
		Scene.Click(s.pause, "Restart");
		Assert.Equal(new long[] { 0, 0, 0, 0 }, new long[] { s.game.state, s.gameUI.score, s.gameUI.time, s.game.goldThisTime });
		Assert.False(Global.m_gamePause);
		Host.Run(0.6f);
		Facade.Instance.SendNotification("pauseGame");
		Scene.Click(s.pause, "Option");
		Assert.True(s.gameOption.gameObject.active);
		Host.Run(0.6f);
		Facade.Instance.SendNotification("pauseGame");
		Assert.Contains("notification showMain", Output(() => Scene.Click(s.pause, "Menu")));
		Assert.False(s.gameDlg.active);
	}

	[Fact]
	public void GameOverShowsTheRoundAndSubmitSavesIt()
	{
		LocalDB.addScore("Bob", 500, "00:10.00");
		s.Round(1200, 30, 83456);
		Assert.Contains("MixFacade.showInterstitial()", Output(() => Facade.Instance.SendNotification("gameOver")));
		Assert.Equal(2, s.game.state);
		// The panel starts at y 1400 and slides in over the next 0.6 s.
		Assert.Equal(1400, s.over.transform.Find("Panel").position.y);
		Host.Run(0.6f);
		// HighScore shows the earlier best of 500, not this round's 1200, and Record shows because
		// 1200 beats it.
		Assert.Equal(new[] { "1200", "500", "30" }, new[] { "Score", "HighScore", "Gold" }.Select(l => Label(s.over, "Panel/HighScore/" + l)));
		Assert.True(Shown(s.over, "Panel/HighScore/Record"));
		s.over.transform.Find("SubmitText").GetComponent<UIInput>().text = "Ann";
		Scene.Click(s.over, "Submit");
		Assert.Equal("Ann 1200 01:23.45", Best());
		// SubmitScore reaches x 0 after 0.32 s, then is back at 1400 after a further 1.4 s.
		Host.Run(0.32f);
		Assert.Equal(0, s.over.transform.Find("SubmitScore").position.x);
		Host.Run(1.4f);
		Assert.Equal(1400, s.over.transform.Find("SubmitScore").position.x);
	}

	[Fact]
	public void AScoreEqualToTheBestIsNoRecordAndAnEmptyNameIsSavedAsPlayer1()
	{
		LocalDB.addScore("Bob", 1200, "00:10.00");
		s.Round(1500, 0, 1000);
		Facade.Instance.SendNotification("gameOver");
		Host.Run(0.6f);
		// The 1500 round is never submitted, so the best stays at 1200 and the next round of 1200
		// only equals it.
		Assert.True(Shown(s.over, "Panel/HighScore/Record"));
		s.Round(1200, 0, 1000);
		Facade.Instance.SendNotification("gameOver");
		Host.Run(0.6f);
		Assert.False(Shown(s.over, "Panel/HighScore/Record"));
		s.over.transform.Find("SubmitText").GetComponent<UIInput>().text = "";
		Scene.Click(s.over, "Submit");
		// Index 1 shows that an entry tying the best goes after the one already saved.
		Assert.Equal("Player1", LocalDB.rankList[1].name);
	}

	[Fact]
	public void RankListKeepsTheTenBestScoresBestFirst()
	{
		// Twelve scores in mixed order, so the two lowest, 10 and 20, fall off the list.
		foreach (var score in new[] { 50, 900, 10, 300, 700, 20, 800, 400, 600, 100, 500, 200 }) {
			LocalDB.addScore("P" + score, score, "00:01.00");
		}
		Assert.Equal(new[] { 900, 800, 700, 600, 500, 400, 300, 200, 100, 50 }, LocalDB.rankList.Select(r => r.score));
		Assert.Equal(900, s.gameUI.highScore);
	}

	[Fact]
	public void OptionBackGoesToTheMenuTheOverOrThePauseDialog()
	{
		s.option.Show();
		Assert.Contains("notification showMain", Output(() => Scene.Click(s.option, "backBtn")));
		Assert.False(s.option.gameObject.active);
		// State 2 is what the gameOver handler sets, so back from the in-game option returns to
		// the over dialog.
		s.game.state = 2;
		Facade.Instance.SendNotification("showOption");
		Scene.Click(s.gameOption, "backBtn");
		Host.Run(0.6f);
		Assert.True(s.over.isShow());
		Assert.False(s.gameOption.gameObject.active);

		// A second scene with state 1 shows that a round still running goes back to the pause
		// dialog.
		var other = Scene.Build();
		other.game.state = 1;
		other.gameOption.Show();
		Scene.Click(other.gameOption, "backBtn");
		Assert.True(other.pause.gameObject.active);
		Assert.False(other.over.gameObject.active);
	}

	/// <summary>
	/// The top rank entry as "name score time".
	/// </summary>
	static string Best()
	{
		var best = LocalDB.rankList[0];
		return $"{best.name} {best.score} {best.time}";
	}
}
