using System.Collections;
using UnityEngine;

public class BuffDuration : MonoBehaviour
{
    // Время, через которое баф удаляется.
    [SerializeField] private float _duration;
    // Ссылка на бафф
    private Buff _buff;
    public float Duration 
    {
        get
        {
            return _duration;
        }
        set
        {
            _duration = value;
        }
    }

    /// <summary>
    /// Start runs on the frame after the component is added, so the countdown starts then and not
    /// at AddComponent.
    /// </summary>
    public void Start () 
    {
        // Получает ссылку на бафф
        _buff = GetComponent<Buff>();
        StartCoroutine(StartDurationTimer());
    }
    // Корутина, после ожидания секунд Duration, бафф удаляется с юнита.
    private IEnumerator StartDurationTimer()
    {
        yield return new WaitForSeconds(Duration);
        // The buff must already be in a manager by this point, because removal goes through the
        // BuffManager reference set in AddBuff.
        _buff.BuffManager.RemoveBuff(_buff);
        Destroy(gameObject);
    }
}
