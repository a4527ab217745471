using UnityEngine;
using IceEngine.Patterns;

/// <summary>
/// Game keeps the round's state and joins the game's notifications to its dialogs.
/// </summary>
public class Game : MonoBehaviour {
	public static Game Instance;
	//2:游戏结束
	public int state;
	public int goldThisTime;
	public PauseDlg pauseDlg;
	public OverDlg overDlg;
	public OptionDlg optionDlg;

	void Awake () {
		Instance = this;
		Facade f = Facade.Instance;
		f.RegisterHandler("pauseGame", body => pauseDlg.Show());
		f.RegisterHandler("gameOver", body => {
			state = 2;
			overDlg.Show();
		});
		f.RegisterHandler("showOption", body => optionDlg.Show());
		f.RegisterHandler("resumeGame", body => Global.m_gamePause = false);
		f.RegisterHandler("restartGame", body => {
			state = 0;
			GameUI.instance.score = 0;
			GameUI.instance.time = 0;
			goldThisTime = 0;
			Global.m_gamePause = false;
		});
	}
}
