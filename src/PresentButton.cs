/*
 * Drives a gift-box button. On enable it sets the animator's IsReady flag and reports a gift-box
 * show for "home". On request it stores a cooldown end time or shows the no-ads panel.
 */
using Report;
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class PresentButton : MonoBehaviour
{
    [SerializeField]
    private PlayerSave _playerSave;
    [SerializeField]
    private Animator _animator;
    [SerializeField]
    private Text _timerText;
    [SerializeField]
    private GoldBar _goldBar;
    [SerializeField]
    private int _hoursCooldown = 8;

    [SerializeField]
    private GameObject _noAdsMessagePanel;

    private DateTime _readyTime;

    private Button _button;

    public void ScheduleTimer()
    {
		// The ready time is local time plus _hoursCooldown, which is 8 hours by default.
		var readyTime = DateTime.Now.AddHours(_hoursCooldown);  
        // Saved as the text of DateTime.ToBinary, which DateTime.FromBinary turns back into the
        // same time and kind.
        _playerSave.BonusTimer = readyTime.ToBinary().ToString();
        _readyTime = readyTime;
    }
    public void ShowNoAdsMessagePanel()
    {
        _noAdsMessagePanel.SetActive(true);
    }
    private void OnEnable()
    {
        _animator.SetBool("IsReady", true);
        ReportManager.TGA.ReportGiftBoxShow("home");
    }

    private void Start()
    {
        _button = GetComponent<Button>();
        // The timer text starts hidden.
        _timerText.gameObject.SetActive(false);
    }

    private void Update()
    {
    }
}
