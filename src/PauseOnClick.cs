/*
 * Pauses the game by showing the pause panel and setting the time scale to zero. Either the button
 * or the Escape key triggers it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class PauseOnClick : MonoBehaviour
{
    [SerializeField]
    private GameObject _pausePanel;
    [SerializeField]
    private string _dontShowIfPanelWithTagActive = "PanelOver";

    void Start()
    {
       GetComponent<Button>().onClick.AddListener(PauseGame);
    }

	void Update () {
		// Escape is ignored while the pause panel is already shown.
		if(Input.GetKeyDown(KeyCode.Escape) && !_pausePanel.activeSelf)
        {
            PauseGame();
        }
	}

    private void PauseGame()
    {
        // Any active object with the configured tag ("PanelOver" by default) blocks pausing, so
        // the pause panel does not open over it.
        foreach (var panelObj in GameObject.FindGameObjectsWithTag(_dontShowIfPanelWithTagActive))
        {
			if (panelObj.activeInHierarchy) {
				return;
			}
        }
        _pausePanel.SetActive(true);
        Time.timeScale = 0.0f;
    }
}
