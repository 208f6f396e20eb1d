/*
 * Tracks damage that is only displayed, subtracting its running total from the real ILife value
 * without changing that value.
 */
using UnityEngine;

[RequireComponent(typeof(ILife))]
public class BossFakeHP : MonoBehaviour
{
    private ILife _life;
    private float _fakeDamage;

    public float CurrentFakeLife
    {
        get
        {
            return _life.Life - _fakeDamage;
        }
    }

    public void Start()
    {
        _life = GetComponent<ILife>();
    }

    public void FakeDamage(float damage)
    {
        _fakeDamage += damage;
    }
}
