using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Класс, который добавляет баффы юниту при вызове Init()
/// </summary>
[RequireComponent (typeof (BuffManager))]
public class BuffsOnCreate : MonoBehaviour, IPoolable
{
    [SerializeField] private List<Buff> _buffPrefabs;

    private BuffManager _buffManager;

    /// <summary>
    /// Start calls Init, and a pool may call it again on reuse. Each call adds a new copy of every
    /// prefab to the unit.
    /// </summary>
    public void Init()
    {
        foreach (Buff buffPrefab in _buffPrefabs) // Добавить баффы юниту
        {
           Buff buff = Instantiate(buffPrefab); // Создать префаб бафа
            _buffManager.AddBuff(buff); // Добавить префаб бафа
        }
    }

    public void Release()
    {
    }
    private void Awake()
    {
        _buffManager = GetComponent<BuffManager>();
    }

    private void Start()
    {
        Init();
    }
}
