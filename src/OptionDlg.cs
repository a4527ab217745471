using UnityEngine;
using IceEngine.Audio;
using IceEngine.Patterns;

/// <summary>
/// Option Dlg lets player set audio volume and choose the control mode.
/// </summary>
public class OptionDlg : BaseUI
{
	private IceSoundManager soundManager;

	// gravity sensor
	private UISlider gravitySensorSlider;
	private UICheckbox gravitySensorCheckbox;
	private UICheckbox buttonCheckbox;

	// music
	private UISlider musicVolumeSlider;

	// game effect
	private UISlider soundVolumeSlider;

	void Update ()
	{
	}
	
	// Once instantiate.
	private void Awake ()
	{
		enabled = false;
		
		// gravity sensor
		gravitySensorSlider = transform.Find ("DragPanel/ItemLayer/GravitySensor").GetComponent<UISlider> ();
		gravitySensorCheckbox = transform.Find ("DragPanel/ItemLayer/GravitySensor/Checkbox")
				.GetComponent<UICheckbox> ();

		// music
		musicVolumeSlider = transform.Find ("DragPanel/ItemLayer/MusicVolume").GetComponent<UISlider> ();

		// sound
		soundVolumeSlider = transform.Find ("DragPanel/ItemLayer/SoundVolume").GetComponent<UISlider> ();

		soundManager = FindObjectOfType (typeof(IceSoundManager)) as IceSoundManager;

		buttonCheckbox = transform.Find ("DragPanel/Button")
				.GetComponent<UICheckbox> ();

	}
	
	protected override bool selfEnabled {
		get {
			return gameObject.active;
		}
		set {
			gameObject.SetActiveRecursively (value);
		}
	}
	
	public override void Show ()
	{
		base.Show ();
		
		gravitySensorCheckbox.isChecked = LocalDB.isGravitySensor;
		buttonCheckbox.isChecked = !(LocalDB.isGravitySensor);
		
		gravitySensorSlider.sliderValue = LocalDB.gravitySensor;
		
		musicVolumeSlider.sliderValue = LocalDB.musicVolume;
		soundManager.SetChannelVolume ("Music", LocalDB.musicVolume);

		soundVolumeSlider.sliderValue = LocalDB.soundVolume;
		soundManager.SetChannelVolume ("Sound", LocalDB.soundVolume);	

	}
	
	
	// button click.
	void OnClick ()
	{
		
		var facade = Facade.Instance;
		
		facade.SendNotification ("playSound", "click");
		
		var clickObj = UICamera.lastHit.collider.gameObject;
		
		switch (clickObj.name) {
		// click at back button, back to main interface
		case "backBtn":
				
			if (transform.parent.name == "MainUI") {
				facade.SendNotification ("showMain");
			}
				
			if (transform.parent.name == "GameDlg") {
				// if is game over not off the game. pause.
				int state = Game.Instance.state;
				if (state == 2) {
					facade.SendNotification ("gameOver");
				} else {
					facade.SendNotification ("pauseGame");
				}
			}
					
			Hide ();
			break;
		case "rate":
			break;
		}

	}
	

	/**
	 * Callback at gravity sensor slider change. 
	 */
	void OnSliderChangeGravitySensor ()
	{
		// send a sound effect.
		var facade = Facade.Instance;	
		
		facade.SendNotification ("playSound", "click");
		
		var value = gravitySensorSlider.sliderValue;

		LocalDB.gravitySensor = value;
	}
	

	/**
	 * Callback at music slider change. 
	 */
	void OnSliderChangeMusicVolume ()
	{
		// send a sound effect.
		var facade = Facade.Instance;	
		
		facade.SendNotification ("playSound", "click");

		var value = musicVolumeSlider.sliderValue;
		
		LocalDB.musicVolume = value;
		soundManager.SetChannelVolume ("Music", value);
	}

	

	/**
	 * Callback at game sound effect slider change. 
	 */
	void OnSliderChangeSoundVolume ()
	{
		// send a sound effect.
		var facade = Facade.Instance;	
		
		facade.SendNotification ("playSound", "click");
		
		var value = soundVolumeSlider.sliderValue;
		LocalDB.soundVolume = value;
		soundManager.SetChannelVolume ("Sound", value);
		
		facade.SendNotification ("changeSoundVolume");
	}

	
	/**
	 * Callback at gravity sensor active btn
	 */
	void OnActivateGravitySensor ()
	{
		// send a sound effect.
		var facade = Facade.Instance;	
		
		facade.SendNotification ("playSound", "click");
		
		LocalDB.isGravitySensor = gravitySensorCheckbox.isChecked;
		

		if (gravitySensorCheckbox.isChecked) {
			buttonCheckbox.isChecked = false;
		} else {
			buttonCheckbox.isChecked = true;
		}
	}

	/**
	 * Callback at button control active btn
	 */
	void OnActivateButton ()
	{
		// send a sound effect.
		var facade = Facade.Instance;	
		
		facade.SendNotification ("playSound", "click");
		
		if (buttonCheckbox.isChecked) {
			gravitySensorCheckbox.isChecked = false;
			LocalDB.isGravitySensor = false;
		} else {
			gravitySensorCheckbox.isChecked = true;
			LocalDB.isGravitySensor = true;
		}

	}

}
