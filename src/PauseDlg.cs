/*
 * Shows the pause screen: it flags the game as paused, slides each button in from the left with
 * staggered tweens, and slides them back out before removing itself. Show records the buttons'
 * resting positions, which _Hide then reuses as targets, so Show must have run before any Hide.
 * Clicks send notifications that the rest of the game handles.
 */
using IceEngine.Patterns;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pause Dlg used to show pause mode.
/// </summary>
public class PauseDlg : BasePopupUI
{
    public List<Transform> btns;
    private List<Vector3> originPositions;

    // Once instantiate.
    private void Awake()
    {
        enabled = false;
    }

    protected override bool selfEnabled
    {
        get
        {
            return gameObject.active;
        }

        set
        {
            gameObject.SetActiveRecursively(value);
        }
    }

    public override void Show()
    {
        Global.m_gamePause = true;

        // Record positions only once, because after a hide the buttons sit 1000 units left, and
        // recording them again would shift every later target.
        if (originPositions == null)
        {
            originPositions = new List<Vector3>();

            foreach (var b in btns)
            {
                originPositions.Add(b.position);
            }
        }

        int i = 0;

        foreach (var b in btns)
        {
            Vector3 pos = originPositions[i];
            // Each button starts farther left and tweens longer; for example, button 0 starts 1000
            // left over 0.3s, and button 2 starts 2000 left over 0.5s.
            pos.x -= 1000 + 500 * i;

            b.position = pos;

            Go.to(b, 0.3f + 0.1f * i, new GoTweenConfig().position(originPositions[i]));

            i++;
        }

        base.Show();
    }

    public override void Hide()
    {
        // Coroutines can't start on an inactive object, so Hide does nothing when the dialog is
        // already off.
        if (gameObject.active)
        {
            StartCoroutine(_Hide());
        }
    }

    IEnumerator _Hide()
    {
        int i = 0;

        foreach (var trans in btns)
        {
            Vector3 pos = originPositions[i];
            pos.x -= 1000;

            // Only the last button's tween removes the dialog, and it starts (count-1)*0.1s after
            // the first.
            if (i == btns.Count - 1)
            {
                Go.to(trans, 0.2f, new GoTweenConfig().position(pos).onComplete(c =>
                {
                    RemoveSelf();
                }));
            }
            else
            {
                Go.to(trans, 0.2f, new GoTweenConfig().position(pos));
            }

            yield return new WaitForSeconds(0.1f);

            i++;
        }
    }

    // button click.
    void OnClick()
    {
        var facade = Facade.Instance;

        facade.SendNotification("playSound", "click");

        var clickObj = UICamera.lastHit.collider.gameObject;

        switch (clickObj.name)
        {

            // resume. 
            case "Resume":
                Hide();
                facade.SendNotification("resumeGame");
                break;
            // back to main.
            case "Menu":
                // Menu turns off the whole parent rather than tweening this dialog out.
                transform.parent.gameObject.SetActiveRecursively(false);
                facade.SendNotification("showMain");
                break;
            // 	restart button
            case "Restart":
                Hide();
                facade.SendNotification("restartGame");
                break;
            // 	option button 
            case "Option":
                Hide();
                facade.SendNotification("showOption");
                break;
            case "More":
                break;
        }
    }
}
