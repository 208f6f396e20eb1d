using UnityEngine;

/// <summary>
/// Отвечает за добавление магического баффа на сцену.
/// </summary>
public class AddMagicalBuffToHero : MonoBehaviour
{
    // Скрипт сохранений игрока;
    [SerializeField] private PlayerSave _playerSave;

    // Префаб баффа;
    [SerializeField] private Buff _magicalBuff;

    /// <summary>
    /// Runs once when the scene starts, and the object destroys itself either way, so the buff is
    /// added at most once per scene load. It needs an object tagged Player with a BuffManager on
    /// itself or a child.
    /// </summary>
    private void Start()
    {
        // Если игрок купил всегда действующий магический бафф
        if (_playerSave.IsMagicBuffBought)
        {
            // Инстантируем префаб
            var magicalBuff = Instantiate(_magicalBuff);
            // Добавляем префаб в игрока
            GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<BuffManager>().AddBuff(magicalBuff);
        }

        // Уничтожаем данный скрипт
        // и прикреплённый объект
        Destroy(gameObject);
    }
}
