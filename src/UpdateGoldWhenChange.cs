/*
 * Mirrors the saved gold in a text label, refreshing on each GoldChanged event and unsubscribing
 * when destroyed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[
    RequireComponent(typeof(Text))
]
public class UpdateGoldWhenChange : MonoBehaviour
{
	[SerializeField]
    private PlayerSave _playerSave;
    [SerializeField]
    private bool _onlyIfLower;

	private Text _text;

	private void Start ()
	{
	    _text = GetComponent<Text>();
		_text.text = _playerSave.Gold.ToString();

        _playerSave.GoldChanged += GoldChanged;
	}
    
    private void GoldChanged(object sender, EventArgs e)
    {
        // With _onlyIfLower set, a rise above the shown value is ignored, so the label follows
        // only drops or equal values: showing 100, gold of 150 keeps 100 but gold of 80 shows 80.
        if (_onlyIfLower && int.Parse(_text.text) < _playerSave.Gold)
        {
            return;
        }
        _text.text = _playerSave.Gold.ToString();
    }

    private void OnDestroy()
    {
        _playerSave.GoldChanged -= GoldChanged;
    }
}
