/*
 * Unpauses the game when the attached button is clicked, by hiding the pause panel and restoring
 * the time scale to normal speed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ContinueOnClick : MonoBehaviour
{
    [SerializeField]
    private GameObject _pausePanel;

    void Start()
    {
       GetComponent<Button>().onClick.AddListener(ContinueGame);
    }

    private void ContinueGame()
    {
        _pausePanel.SetActive(false);
        Time.timeScale = 1.0f;
    }
}
