using UnityEngine;
using IceEngine.Patterns;

/// <summary>
/// Hand Dlg points a hand at what the player should touch next.
/// </summary>
public class HandDlg : BaseUI {
	public const int GET_ACHIEVEMENT = 0;
	//每个提示手指的位置
	public static Vector3[] Positions = new Vector3[1];

	void Awake () {
		Facade.Instance.RegisterHandler("showHand", hint => {
			transform.localPosition = Positions[(int)hint];
			Show();
		});
		Facade.Instance.RegisterHandler("hideHand", hint => Hide());
	}
}
