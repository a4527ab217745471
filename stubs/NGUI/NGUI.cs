// Stand-in for NGUI 2.x: the widgets the dialogs read and write, as plain components.
// UICamera.Click is the host's part: a touch on a button, reported as NGUI's UIButtonMessage does.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour { public string text = ""; }

public class UISprite : MonoBehaviour { }

public class UIInput : MonoBehaviour { public string text = ""; }

public class UISlider : MonoBehaviour { public float sliderValue; }

public class UICheckbox : MonoBehaviour { public bool isChecked; }

public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix = "";
	// the sprite names of the atlas; the animation plays those that start with namePrefix
	public string[] atlas = new string[0];
	public List<string> frames = new List<string>();
	public int frameIndex;

	public void RebuildSpriteList()
	{
		frames = new List<string>(System.Array.FindAll(atlas, n => n.StartsWith(namePrefix)));
	}
}

public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;

	public static void Click(GameObject button, GameObject receiver, string functionName)
	{
		lastHit.collider = button.GetComponent<Collider>();
		receiver.SendMessage(functionName);
	}
}
