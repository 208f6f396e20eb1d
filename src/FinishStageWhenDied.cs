using System;
using UnityEngine;

/// <summary>
/// The life component must also implement IDying, which Awake fetches.
/// </summary>
[RequireComponent(typeof(ILife))]
public class FinishStageWhenDied : MonoBehaviour
{
    private IDying _life;

    private void Awake()
    {
        _life = GetComponent<IDying>();
        _life.Died += OnDied;
    }

    /// <summary>
    /// Unsubscribes so one death finishes the stage only once.
    /// </summary>
    private void OnDied(object sender, EventArgs e)
    {
        _life.Died -= OnDied;
        FindObjectOfType<Level>().FinishStage();
    }
}
