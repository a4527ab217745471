using UnityEngine;

/// <summary>
/// Rate Dlg used to ask user to rate the game.
/// </summary>
public class RateDlg : ConfirmDlg
{
	
	/**
	 * Callback when user press confirm buttton.
	 */
	protected override void OnConfirm()
	{
		base.OnConfirm();
	}
}
