/*
 * Shows the game-over panel, which drops in from above and, once in place, fills its score, best
 * score and gold labels; it also lets the player save a name with the score and time to the local
 * score list. Show looks up its child objects, builds the HighScore and SubmitScore wrappers only
 * once, then tweens the panel, and OnClick routes each press by the hit collider's name. Saving
 * runs Commit, then a chain of three tweens linked by completion callbacks.
 */
using System;
using UnityEngine;
using IceEngine.Patterns;

/// <summary>
/// Game over Dlg, used to show info about the score and let the player
/// enter his name, submit the name and score to database.
/// </summary>
public class OverDlg : PauseDlg {

	private static Vector3 panelInitialPos; 
	private HighScore high;
	private SubmitScore submit;
	private Transform panel;
	private UIInput input;
	private float panelWidth;
	
	static bool isInitPanelPos = false;

    public override void Show()
    {
		UnityFacade.instance().showInterstitial ();
		
		background.active = true;
			
		panel = transform.Find("Panel");
		
		panel.gameObject.active = true;
			
		// The position is static and taken only once, before the panel is moved to y 1400 below,
		// so every later Show, in any instance, tweens back to the first-seen layout position
		// rather than to the off-screen point.
		if (!isInitPanelPos) {
				isInitPanelPos = true;
				panelInitialPos = panel.position;
		}
			
		input = this.transform.Find("SubmitText").GetComponent<UIInput>();
			
		if (panelWidth <= 0) {
				panelWidth = panel.GetComponent<BoxCollider>().bounds.size.x;
		}
			
		if (high == null) {
				high = new HighScore(panel.Find("HighScore"));
		}
			
		if (submit == null) {
				submit = new SubmitScore(transform.Find("SubmitScore"));
		}
		
		
		panel.position = new Vector3(0, 1400, 0);
		
		// base.Show and the label update wait for the 0.3-second tween to finish, so the scores
		// appear only after the panel has landed.
		Go.to (panel, 0.3f, new GoTweenConfig().position (panelInitialPos).setEaseType (GoEaseType.BackOut).onComplete (c => {
			base.Show();
			high.active = true;
		}));

    }

    public override void Hide()
	{
		Go.to(panel, 0.3f, new GoTweenConfig().position (new Vector3(0, 1400, 0)));
		base.Hide();
	}

    public bool isShow()
    {
        return gameObject && gameObject.active;
    }

    // button click.
    void OnClick()
	{
		var facade = Facade.Instance;
				
		facade.SendNotification("playSound", "click");
				
		var clickObj = UICamera.lastHit.collider.gameObject;
				
		switch(clickObj.name) {
					
		// main button
		case "Menu":
			Hide();
			facade.SendNotification("showMain");
			break;
		// 	restart button
		case "Restart":
			// Deactivates the whole parent hierarchy directly instead of calling Hide, so no
			// slide-out tween runs.
			transform.parent.gameObject.SetActiveRecursively (false);
			facade.SendNotification("restartGame");
			break;
		// 	option button 
		case "Option":
			Hide();
			facade.SendNotification("showOption");
			break;
					
		// submit
		case "Submit":
			Commit();
			break;
		// disable collider.
		case "Box":
			break;
		}		
	}

	void OnStartEnter()
	{
		// clear enter field
		submit.ClearEnterField();
	}

	void ShowSubmit()
	{
		submit.active = true;
				
		Go.to(transform.Find("SubmitScore"), 0.3f, new GoTweenConfig().position (new Vector3(0, submit.position.y, 0))
			.onComplete (c => {
				stopSubmit ();
			}));
	}	
		
	void stopSubmit()
	{
		// submit.position reads the live transform, which ShowSubmit has already moved to x 0, so
		// this tween ends where it starts and acts as a one-second hold before HideSubmit slides
		// the object off to x 1400.
		Go.to(transform.Find("SubmitScore"), 1f, new GoTweenConfig().position (submit.position)
			.onComplete (c => {
				HideSubmit();
			}));
	}	
		
	
	void HideSubmit()
	{
		Go.to(transform.Find("SubmitScore"), 0.3f, new GoTweenConfig().position (new Vector3(1400, submit.position.y, 0)));
	}

	void Commit()
	{
		// hide input name
		transform.Find("SubmitText").gameObject.SetActiveRecursively(false);	
		transform.Find("Submit").gameObject.SetActiveRecursively(false);
		
		String name = input.text;
		
		// A null, empty or "ENTER_NAME" entry is saved as "Player1"; for example, a blank input
		// stores Player1 with the current score and the formatted game time.
		LocalDB.addScore((name == null || name == String.Empty || name == "ENTER_NAME")? "Player1" : name,
            GameUI.instance.score, 
            IceEngine.Utils.TimeUtil.FormatMilliSecondsToString(GameUI.instance.time, 2, false));
		
		input.text = "Enter NAME";
		
		ShowSubmit();
	}
}

class HighScore
{
	public Transform trans;
			
	public HighScore(Transform trans)
	{
		this.trans = trans;
	}
			
	public virtual bool active
	{
		set 
		{
			trans.gameObject.SetActiveRecursively(value);
			if (value)
			{				

				var gui = GameUI.instance;

				trans.Find("HighScore").GetComponent<UILabel>().text= gui.highScore.ToString();
				trans.Find("Score").GetComponent<UILabel>().text= gui.score.ToString();
                trans.Find("Gold").GetComponent<UILabel>().text = Game.Instance.goldThisTime.ToString();

				var record = trans.Find("Record");
				// The record marker shows only for a strictly higher score: with score 100 and
				// high score 100 it stays hidden.
				if (gui.score > gui.highScore)
				{
					record.gameObject.active = true;
				}
				else
				{
					record.gameObject.active = false;
				}
			}
		}
	}
			
	public Vector3 position
	{
		get
		{
			return trans.position;
		}
		set
		{
			trans.position = value;
		}
	}
}

class SubmitScore : HighScore
{
			
	public SubmitScore(Transform trans)
	:base(trans)
	{
	}
			
			
	/// <summary>
	/// Replaces the base setter so only the object's active state changes; the score labels are not
	/// filled.
	/// </summary>
	public override bool active
	{		
		set 
		{
			trans.gameObject.SetActiveRecursively(value);
		}
	}
			
	public void ClearEnterField()
	{		
		trans.Find("EnterName").GetComponent<UIInput>().text = String.Empty;
	}
			
	public string name
	{
		get
		{
			return trans.Find("EnterName").GetComponent<UIInput>().text;
		}
	}   
}
