/*
 * Builds the upgrade list at scene start: each upgrade in the save asset gets its own view prefab,
 * instantiated under this object and bound to that upgrade.
 */
using UnityEngine.UI;
using UnityEngine;

public class PowerUpsViewManager : MonoBehaviour
{
    [SerializeField] private UpgradesSave _upgradesSave = default;
    [SerializeField] private UpgradeView _upgradeViewPrefab = default;

    private void Start()
    {
        foreach(var upgrade in _upgradesSave.Upgrades)
        {
            var upgradeView = Instantiate(_upgradeViewPrefab, transform);
            upgradeView.SetUpgrade(upgrade);
        }
    }
}
