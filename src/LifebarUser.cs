/*
 * Marks a unit that should get a life bar and holds where the bar goes: above or below, plus X and
 * Y offsets. Start asks LifebarManager for a bar only when a manager exists; CreateLifebarManualy
 * asks without that check, for creating one later.
 */
using UnityEngine;

public class LifebarUser : MonoBehaviour {

    [SerializeField]
    private LifebarPosition _lifebarPosition;
    [SerializeField]
    private float _lifebarOffsetX;
    [SerializeField]
    private float _lifebarOffsetY = 0.3f;

    public void Start()
    {
        if (LifebarManager.Instance == null)
        {
            return;
        }
        LifebarManager.Instance.CreateLifebar(this);
    }

    public void CreateLifebarManualy()
    {
        LifebarManager.Instance.CreateLifebar(this);
    }

    public LifebarPosition LifebarPosition { get { return _lifebarPosition; } }
    public float LifebarOffsetX { get { return _lifebarOffsetX; } }
    public float LifebarOffsetY { get { return _lifebarOffsetY; } }
}

public enum LifebarPosition { Up, Down}
