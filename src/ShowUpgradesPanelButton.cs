/*
 * Adds a ready animation to the upgrades panel button: IsReady is set when the save says a level
 * was just reached. Opening the panel clears both the saved flag and the animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowUpgradesPanelButton : ShowPanelButton
{
    [SerializeField]
    private PlayerSave _playerSave;

    protected override void Start ()
    {
        base.Start();
        if (_playerSave.IsLevelJustReached)
        {
            _button.GetComponent<Animator>().SetBool("IsReady", true);
        }
    }

    protected override void ShowPanel()
    {
        base.ShowPanel();
        _playerSave.IsLevelJustReached = false;
        _button.GetComponent<Animator>().SetBool("IsReady", false);
    }
}
