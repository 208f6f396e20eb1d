using UnityEngine;

/// <summary>
/// Базовый класс для баффов и дебаффов.
/// Свойства баффа берутся из компонента Stats на том же объекте.
/// Метод Activate() вызывается BuffManager при добавлении баффа юниту.
/// </summary>
[RequireComponent(typeof(Stats))]
public class Buff : MonoBehaviour
{
    // Свойства, которые действуют при добавлении баффа юниту
    public Stats Stats { get; private set; }
    // Ссылка на BuffManager
    public BuffManager BuffManager { get; private set; }

    // Виртуальный метод, вызываемый BuffManager при добавлении баффа.
    public virtual void Activate() { }

    // Устанавливает ссылку на BuffManager
    public void SetBuffManager(BuffManager buffManager)
    {
        // BuffManager.AddBuff sets this before calling Activate, so overrides and BuffDuration can
        // reach the owning manager.
        BuffManager = buffManager;
    }

    /// <summary>
    /// Stats is cached in Awake, so it is ready before the manager activates the buff.
    /// </summary>
    private void Awake()
    {
        Stats = GetComponent<Stats>();
    }
}
