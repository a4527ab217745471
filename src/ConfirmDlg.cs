/*
 * Confirmation dialog that slides in from above and disables every box collider under the given
 * object while open. Clicks on confirmBtn or cancelBtn go to overridable handlers. Closing slides
 * it out, then RemoveSelf re-enables those colliders.
 */
using UnityEngine;
using IceEngine.Patterns;
using IceEngine.Interfaces;

public class ConfirmDlg:BasePopupUI 
{
	private GameObject parent;
	public virtual void Show(GameObject parent){
		base.Show ();
		// Must be stored before SetParentBtnEnabled(false), which does nothing while parent is
		// null.
		this.parent = parent;
		SetParentBtnEnabled(false);
		transform.localPosition = new Vector3(0,1200,-1);
		Go.to(transform, 0.3f, new GoTweenConfig()
			.localPosition(new Vector3(0,0,-1))
			.setEaseType(GoEaseType.BackOut)
			);
	}
	public override void Hide(){
		Go.to(transform, 0.2f, new GoTweenConfig()
			.localPosition(new Vector3(0,1200,-1))
			.onComplete((AbstractGoTween obj) =>
			{
				RemoveSelf();
			})
		);
		
	}
	public virtual void OnBtnClick(){
		IFacade f = Facade.Instance;
		f.SendNotification ("playSound", "click");
		
		// The button is identified by the name of the collider UICamera last hit; any other name
		// is ignored.
		GameObject go = UICamera.lastHit.collider.gameObject;
		switch(go.name){
		case "confirmBtn":
			OnConfirm();
			break;
		case "cancelBtn":
			OnCancel();
			break;
		default:
			break;
		}
	}

	private void SetParentBtnEnabled(bool value){
		if(parent == null){
			return;
		}
		BoxCollider[] allBoxCollider = parent.GetComponentsInChildren<BoxCollider>();
		foreach(BoxCollider bc in allBoxCollider){
			bc.enabled = value;
		}
	}
	//关闭时恢复父界面按钮
	public override void RemoveSelf() {
		base.RemoveSelf();
		SetParentBtnEnabled(true);
		parent = null;
	}
	protected virtual void OnConfirm(){
		Hide();
	}
	protected virtual void OnCancel(){
		Hide();
	}
}
