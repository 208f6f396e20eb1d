using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Restore button for devices where restore must be started by hand.
/// </summary>
public class IAPRestoreButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(IAPRestoreButtonOnClick);
    }

    void IAPRestoreButtonOnClick()
    {
        FindObjectOfType<Purchaser>().RestorePurchases();
    }
}
