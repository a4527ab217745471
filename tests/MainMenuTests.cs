/*
 * Exercises the main-menu dialogs (achievements, the hint hand, options, the rank list, and the
 * confirm and quit dialogs) through clicks and notifications. It checks what each dialog shows and
 * what it saves. SceneTest clears prefs only in its constructor, so a second Scene.Build inside a
 * test stands for a new run that reads the same saved prefs.
 */
using System.Linq;
using UnityEngine;
using static Scene;
using Xunit;

public class MainMenuTests : SceneTest
{
	/// <summary>
	/// Receive button of the second achievement row.
	/// </summary>
	const string ITEM1 = "DragPanel/ItemLayer/item1/receiveBtn";

	[Fact]
	public void ReceivingARewardPaysOnceAndStaysReceivedInANewRun()
	{
		// Marks the second achievement as finished but not yet received.
		LocalDB.saveAchievement(LocalDB.achievementsStatusList[1].name, AchievementDlg.STATUS_NO_RECEIVED);
		s.achievement.Show();
		// One finished out of four, and the button shows its 200 reward.
		Assert.Equal("1", Label(s.achievement, "Num/FinishedNum"));
		Assert.Equal("4", Label(s.achievement, "Num/TotalityNum"));
		Assert.Equal("200", Label(s.achievement, "DragPanel/ItemLayer/item1/receiveBtn/Label"));
		Assert.True(Shown(s.achievement, "DragPanel/ItemLayer/item1/new"));
		Assert.False(Shown(s.achievement, "DragPanel/ItemLayer/item0/receiveBtn"));
		// Two clicks in a row must pay only once, leaving gold at 200.
		Scene.Click(s.achievement, ITEM1);
		Scene.Click(s.achievement, ITEM1);
		Assert.Equal(200, LocalDB.gold);

		// A new run with the same prefs: a third click pays nothing, the status stays 2, and the
		// button stays shown without its Coin or new mark.
		var again = Scene.Build();
		again.achievement.Show();
		Scene.Click(again.achievement, ITEM1);
		Assert.Equal(200, LocalDB.gold);
		Assert.Equal(2, LocalDB.achievementsStatusList[1].status);
		Assert.True(Shown(again.achievement, ITEM1));
		Assert.False(Shown(again.achievement, ITEM1 + "/Coin"));
		Assert.False(Shown(again.achievement, "DragPanel/ItemLayer/item1/new"));
	}

	[Fact]
	public void HandShowsOnlyWhileARewardWaitsAndNoneWasEverReceived()
	{
		s.achievement.Show();
		// With no reward waiting, the hand stays hidden.
		Assert.False(s.hand.gameObject.active);
		LocalDB.saveAchievement(LocalDB.achievementsStatusList[0].name, AchievementDlg.STATUS_NO_RECEIVED);
		s.achievement.Show();
		Assert.True(s.hand.gameObject.active);
		// The hand is placed at the HandDlg table entry for GET_ACHIEVEMENT.
		Assert.Equal(HandDlg.Positions[HandDlg.GET_ACHIEVEMENT], s.hand.transform.localPosition);
		Scene.Click(s.achievement, "backBtn");
		Assert.False(s.hand.gameObject.active);
		Assert.False(s.achievement.gameObject.active);
		// Once a reward has been received, a waiting reward no longer brings the hand back.
		LocalDB.hasGotAchievement = true;
		s.achievement.Show();
		Assert.False(s.hand.gameObject.active);
	}

	[Fact]
	public void MovedOptionsAreSavedAppliedAndShownAgain()
	{
		s.option.Show();
		Move(s.option, "GravitySensor", 0.8f, "OnSliderChangeGravitySensor");
		Move(s.option, "MusicVolume", 0.3f, "OnSliderChangeMusicVolume");
		Move(s.option, "SoundVolume", 0.6f, "OnSliderChangeSoundVolume");
		Box(s.option, "DragPanel/Button").isChecked = true;
		// Checking DragPanel/Button and then sending OnActivateButton leaves the gravity checkbox
		// unchecked.
		s.option.gameObject.SendMessage("OnActivateButton");
		Assert.False(Box(s.option, "DragPanel/ItemLayer/GravitySensor/Checkbox").isChecked);
		Assert.Equal(0.6f, s.sound.GetChannelVolume("Sound"));
		// The click sound plays at the sound volume just set, 0.6.
		Assert.Contains("sound click at volume 0.6", Output(() => Scene.Click(s.option, "backBtn")));

		// A new run restores the three slider values, the music volume of 0.3 and both checkbox
		// states.
		var again = Scene.Build();
		again.option.Show();
		Assert.Equal(new[] { 0.8f, 0.3f, 0.6f }, new[] { "GravitySensor", "MusicVolume", "SoundVolume" }
			.Select(n => again.option.transform.Find("DragPanel/ItemLayer/" + n).GetComponent<UISlider>().sliderValue));
		Assert.Equal(0.3f, again.sound.GetChannelVolume("Music"));
		Assert.True(Box(again.option, "DragPanel/Button").isChecked);
		Assert.False(Box(again.option, "DragPanel/ItemLayer/GravitySensor/Checkbox").isChecked);
	}

	[Fact]
	public void RankShowsSavedScoresBestFirstAndHidesUnusedRows()
	{
		LocalDB.addScore("Ann", 300, "00:30.00");
		LocalDB.addScore("Bob", 900, "00:50.00");
		s.rank.Show();
		// Each row reads "idx name score active"; a row with no entry is hidden and has three
		// empty labels.
		Assert.Equal(new[] { "1 Bob 900 True", "2 Ann 300 True", "   False" }, Rows(3));
		LocalDB.addScore("Cid", 500, "00:40.00");
		s.rank.Show();
		// Cid's 500 goes between Bob and Ann, and every row below it moves down one place.
		Assert.Equal(new[] { "1 Bob 900 True", "2 Cid 500 True", "3 Ann 300 True", "   False" }, Rows(4));
		Scene.Click(s.rank, "backBtn");
		Assert.False(s.rank.gameObject.active);
	}

	[Fact]
	public void ConfirmLocksTheParentButtonsUntilClosed()
	{
		s.reinforced.Show(s.gameDlg);
		Host.Run(0.4f);
		// After 0.4 s the confirm dialog sits at local (0, 0, -1), and every collider under
		// gameDlg is disabled.
		Assert.Equal(new Vector3(0, 0, -1), s.reinforced.transform.localPosition);
		Assert.All(s.gameDlg.GetComponentsInChildren<Collider>(), c => Assert.False(c.enabled));
		var output = Output(() => Scene.Click(s.reinforced, "confirmBtn", "OnBtnClick"));
		// The logged notification carries a body whose text names ReinforcedConfirmedDlg.
		Assert.Contains("notification reinforcedCar ReinforcedConfirmedDlg", output);
		Host.Run(0.3f);
		Assert.False(s.reinforced.gameObject.active);
		// Closing the dialog enables the parent's colliders again.
		Assert.All(s.gameDlg.GetComponentsInChildren<Collider>(), c => Assert.True(c.enabled));
	}

	[Fact]
	public void QuitNoClosesAndYesDestroysAdsAndQuits()
	{
		s.quit.Show(s.mainUI);
		Scene.Click(s.quit, "noBtn", "OnBtnClick");
		Host.Run(0.3f);
		Assert.False(s.quit.gameObject.active);
		s.quit.Show(s.mainUI);
		var output = Output(() => Scene.Click(s.quit, "yesBtn", "OnBtnClick"));
		// Yes must log destroyAds exactly twice before Application.Quit.
		Assert.Equal(2, output.Split("MixFacade.destroyAds()").Length - 1);
		Assert.Contains("Application.Quit", output);
	}

	static UICheckbox Box(Component dlg, string path) { return dlg.transform.Find(path).GetComponent<UICheckbox>(); }

	/// <summary>
	/// Reads the first count rows of the rank list as "idx name score active".
	/// </summary>
	string[] Rows(int count)
	{
		return Enumerable.Range(0, count).Select(i => s.rank.transform.Find("DragPanel/ItemLayer/row" + i)).Select(row =>
			$"{Label(row, "idx")} {Label(row, "namefield")} {Label(row, "score")} {row.gameObject.active}").ToArray();
	}
}
