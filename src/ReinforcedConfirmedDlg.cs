using UnityEngine;
using IceEngine.Patterns;

/// <summary>
/// Confirm Dlg used to ask player whether to confirm for reinforced
/// </summary>
public class ReinforcedConfirmedDlg : ConfirmDlg
{
	
	/**
	 * Callback when user press confirm buttton.
	 */
	protected override void OnConfirm()
	{
		Hide();
		
		// Sends this dialog's gameObject as the notification body, after the dialog is hidden.
		Facade.Instance.SendNotification ("reinforcedCar", gameObject);
	}

	/**
	 * Callback when user press cancel buttton.
	 */
	protected override void OnCancel()
	{
		Hide();
	}
}
