/*
 * Grants a free gold bonus on each click of the attached button: it rolls a random amount, scales
 * it by bought upgrades and credits it through the gold bar, then plays the effect and asks the
 * present button to schedule its timer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class BonusButton : MonoBehaviour
{
    [SerializeField]
    private GoldBar _goldBar;
    [SerializeField]
    private ParticleSystem _effect;
    [SerializeField]
    private PresentButton _presentButton;
    [SerializeField]
    private UpgradesSave _upgradesSave;

    [SerializeField]
    private int _minBonus = 150;
    [SerializeField]
    private int _maxBonus = 300;

    private Button _button;

    protected virtual void OnBonusUse()
    {
        float upgradeBonus = 1f;
        foreach(var upgrade in _upgradesSave.Upgrades)
        {
            if (upgrade.IsBought && upgrade.Value.StatType == StatType.MoreGoldInFreeGift)
            {
                upgradeBonus += upgrade.Value.Value;
            }
        }
        // The integer Range excludes its maximum, so the defaults roll 150 to 299; a roll of 200
        // with one bought 0.5 upgrade (multiplier 1.5) credits 300, with any fraction truncated.
        _goldBar.AddGold((int) (UnityEngine.Random.Range(_minBonus, _maxBonus) * upgradeBonus));
        _effect.Play();
        _presentButton.ScheduleTimer();
    }
    private void Start()
    {
        _button = GetComponent<Button>();
        // OnBonusUse is virtual, so a subclass override is what this listener runs.
        _button.onClick.AddListener(OnBonusUse);
    }
}
