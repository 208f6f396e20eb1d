using UnityEngine;
using UnityEngine.UI;

public class MagicBuffPanel : MonoBehaviour
{

    public GameObject descPanel;
    // Start is called before the first frame update
    void Start()
    {
    }

    private void OnEnable()
    {
    }
}
