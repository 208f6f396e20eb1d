using UnityEngine;
/// <summary>
/// Класс отвечает за то, чтобы задавать переменные аниматора, обновление которых происходит в методе Update.
/// </summary>
public class UnitAnimator : MonoBehaviour
{
    // Аниматор юнита;
    private Animator _animator;
    // Rigidbody юнита;
    private Rigidbody2D _rigidbody2D;

    private void Awake()
    {
        // The Animator may be on a child, but the Rigidbody2D must be on this object.
        _animator = GetComponentInChildren<Animator>();
        _rigidbody2D = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        // Only horizontal speed drives Velocity; vertical motion such as falling does not affect
        // it.
        SetVelocity();
    }

    /// <summary>
    /// Отвечает за то, чтобы устанавливать переменную Velocity. Все это с помощью APi Animator, который контролирует анимации юнита.
    /// </summary>
    private void SetVelocity()
    {
        // Так как вектор скорости подразумевают направление, то для анимации было бы не правильным воспринимать скорость по знакам.
        _animator.SetFloat("Velocity", Mathf.Abs(_rigidbody2D.velocity.x)); // Устанавливается значение Velocity, которое будет принимать аниматор.
    }
}
