/*
 * Shows one upgrade as a clickable card and buys it when clicked. SetUpgrade stores the upgrade
 * and fills in its icon, description, state panels and level circles. A click runs BuyUpgrade,
 * which checks the player's gold, asks the upgrades save to buy, subtracts the gold if that
 * succeeds and then redraws through the same UpdateValues.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UpgradeView : MonoBehaviour
{
    [SerializeField] private UpgradesSave _upgradesSave = default;
    [SerializeField] private PlayerSave _playerSave = default;

    [Space, SerializeField] private GameObject _costPanel = default;
    [SerializeField] private Text _costText = default;
    [SerializeField] private GameObject _lockedPanel = default;
    [SerializeField] private Text _lockedText = default;

    [SerializeField] private Image _icon = default;
    [SerializeField] private Text _description = default;

    [Space, SerializeField] private GameObject _circleUpgradesDonePrefab = default;
    [SerializeField] private Text _noBonusesYetText = default;

    private Button _button = default;
    private Upgrade _upgrade = default;

    public void SetUpgrade(Upgrade upgrade)
    {
        _upgrade = upgrade;
        UpdateValues();
    }

    private void UpdateValues()
    {
        _icon.sprite = _upgrade.Icon;
        _description.text = _upgrade.Description;

        // Three exclusive states: a maxed upgrade shows MAX and disables the button, one whose
        // level requirement is above the player's level shows the locked panel, and otherwise the
        // gold cost is shown and the button is enabled.
        if (_upgrade.IsMaxLevel)
        {
            _costPanel.SetActive(false);
            _lockedPanel.SetActive(true);
            _lockedText.text = "MAX";
            _button.interactable = false;
        }
        else if (_upgrade.LevelRequire > _playerSave.Level)
        {
            _costPanel.SetActive(false);
            _lockedPanel.SetActive(true);
            _button.interactable = false;
        }
        else
        {
            _costPanel.SetActive(true);
            _lockedPanel.SetActive(false);
            _costText.text = _upgrade.GoldRequire.ToString();
            _button.interactable = true;
        }

        // A CurrentLevel of -1 keeps the placeholder text; otherwise old circles are removed and
        // CurrentLevel + 1 new ones are made, so level 2 gives three circles.
        if (_upgrade.CurrentLevel != -1)
        {
            _noBonusesYetText.enabled = false;

            foreach (Transform child in _noBonusesYetText.transform)
            {
                Destroy(child.gameObject);
            }

            for (int i = 0; i < _upgrade.CurrentLevel + 1; i++)
            {
                Instantiate(_circleUpgradesDonePrefab, _noBonusesYetText.transform);
            }
        }
    }

    private void BuyUpgrade()
    {
        var needGold = _upgrade.GoldRequire;

        if (needGold <= _playerSave.Gold)
        {
            // Gold is subtracted only when the save accepts the purchase, but the view redraws in
            // either case.
            if (_upgradesSave.BuyUpgrade(_upgrade))
                _playerSave.Gold -= needGold;

            UpdateValues();
        }
    }
    private void Awake()
    {
        // Awake runs when an active view is instantiated, so the button is cached before
        // SetUpgrade reaches UpdateValues.
        _button = GetComponent<Button>();
        _button.onClick.AddListener(BuyUpgrade);
    }
}
