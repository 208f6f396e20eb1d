/*
 * Creates life bars from a prefab as children of its own transform. It exposes itself through a
 * static Instance set in Awake, so the last one awoken is used.
 */
using UnityEngine;

public class LifebarManager : MonoBehaviour
{
    [SerializeField]
    private Lifebar _lifebarPrefab;

    public void CreateLifebar(LifebarUser user)
    {
        Lifebar newLifebar = Instantiate(_lifebarPrefab, transform);
        newLifebar.SetUnit(user);
    }

    public static LifebarManager Instance { get; private set; }
    
    private void Awake()
    {
        Instance = this;
    }
}
