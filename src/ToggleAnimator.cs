/*
 * Copies the attached Toggle's state into the animator's "Toggle" bool, both on each change and
 * whenever the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Toggle))]
public class ToggleAnimator : MonoBehaviour
{
    private Animator _animator;
    private Toggle _toggle;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _toggle = GetComponent<Toggle>();
        _toggle.onValueChanged.AddListener(ValueChanged);
    }

    private void OnEnable()
    {
        // Re-applied on every enable so the animator starts from the toggle's current value.
        ValueChanged(_toggle.isOn);
    }

    private void ValueChanged(bool value)
    {
        _animator.SetBool("Toggle", value);
    }
}
