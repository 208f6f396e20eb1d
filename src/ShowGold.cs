/*
 * Writes the saved gold once at Start, padded to at least two digits, so 5 shows as 05.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ShowGold : MonoBehaviour
{
    [SerializeField]
    private PlayerSave _playerSave;

	void Start ()
    {
        GetComponent<Text>().text = _playerSave.Gold.ToString("D2");
	}
}
