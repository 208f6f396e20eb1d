using System.Collections;
using UnityEngine;

/// <summary>
/// Класс - кастомный бафф. От базового класса - Buff.
/// </summary>
public class BuffAura : Buff
{
    // Интервал выполнения действия баффа -> по прошествии которого
    // бафф будет наложен на всех в радиусе.
    private static readonly float AuraUpdateInterval = 0.1f;
    // Бафф, который будет нанесён в радиусе поражения.
    [SerializeField] private Buff _auraBuffPrefab;
    // Слои, которые будут попадать под воздействие баффа.
    [SerializeField] private LayerMask _effectedLayers;
    // Радиус нанесения дополнительного баффа
    [SerializeField] private float _radius = 1f;

    /// <summary>
    /// Для Аура-эффекта запускает корутину.
    /// </summary>
    public override void Activate()
    {
        base.Activate();
        // The coroutine runs on this buff's own object, so it stops only when that object is
        // destroyed or disabled.
        StartCoroutine(UpdateAura());
    }

    /// <summary>
    /// Бесконечный цикл, в котором ожидается время AuraUpdateInterval, после этого вызывается функция
    /// наложения баффа в радиусе.
    /// </summary>
    private IEnumerator UpdateAura()
    {
        while(true)
        {
            yield return new WaitForSeconds(AuraUpdateInterval);
            // The wait comes first, so the first copies are handed out 0.1 s after activation.
            BuffUnitsInRadius();
        }
    }

    /// <summary>
    /// Функция для наложения баффа на юнитов в радиусе.
    /// </summary>
    private void BuffUnitsInRadius()
    {
        // Вычисление объектов, попавших в радиус поражения.
        var unitCollider2Ds = Physics2D.OverlapCircleAll(transform.position, _radius, _effectedLayers.value);
        // Для каждого объекта:
        // 1)Заводится таймер на действие баффа до следующего вызова BuffAura
        //==>(AuraUpdateInterval).
        // 2)Бафф попадает в BuffManager объекта
        foreach (var unitCollider in unitCollider2Ds)
        {
            var auraBuff = Instantiate(_auraBuffPrefab); // Создать префаб баффа
            // Each copy lives for exactly one aura tick. A unit in range gets a fresh copy every
            // 0.1 s and loses the last one about 0.1 s after leaving.
            auraBuff.gameObject.AddComponent<BuffDuration>().Duration = AuraUpdateInterval; // Задать время действия баффа
            // Every collider in the selected layers must have a BuffManager on itself or a child.
            unitCollider.GetComponentInChildren<BuffManager>().AddBuff(auraBuff); // Добавить бафф
        }
    }
}
