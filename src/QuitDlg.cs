using UnityEngine;
using IceEngine.Patterns;

/// <summary>
/// Quit dlg is confirmDlg used to confirm whether to quit the game.  
/// </summary>
public class QuitDlg : ConfirmDlg
{
	
	/**
	 * Callback when user press confirm buttton.
	 */
	protected override void OnConfirm()
	{
		Hide();
	}
	
	/**
	 * Callback when user press yes btn.
	 */
	protected void OnExit()
	{
        UnityFacade.instance().onDestroy();

		Application.Quit();
	}

	public override void OnBtnClick()
	{
		var facade = Facade.Instance;
		
		facade.SendNotification("playSound", "click");
		
		var clickObj = UICamera.lastHit.collider.gameObject;
		
		switch(clickObj.name) {
		case "confirmBtn":
			OnConfirm();
			break;
		case "noBtn":
			OnCancel();
			break;		
		case "yesBtn":
			OnExit();		
			break;
		case "moreBtn":
			break;
		}
	}
}
