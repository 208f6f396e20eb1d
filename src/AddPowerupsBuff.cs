using UnityEngine;

/// <summary>
/// Класс отвечает за добавление прокачки игрока при уровне.
/// </summary>
[RequireComponent(typeof(BuffManager))]
public class AddPowerupsBuff : MonoBehaviour
{
    // Сохранение апгредов
    [SerializeField] private UpgradesSave _upgradesSave;
    /// <summary>
    /// Upgrades go into the BuffManager on this same object, which RequireComponent guarantees.
    /// </summary>
    private void Start()
    {
        // Добавление прокачки.
        _upgradesSave.BuffHeroWithUpgrades(GetComponent<BuffManager>());
    }
}
