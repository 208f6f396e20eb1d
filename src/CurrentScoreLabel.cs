/*
 * Shows the level's calculated score on every frame, padded with zeros to a minimum number of
 * digits.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class CurrentScoreLabel : MonoBehaviour
{
    private Text _text;
    private Level _level;
    [SerializeField]
    private int _minDigitsCount = 3;

    void Start () 
    {
        _text = GetComponent<Text>();
        _level = Level.Instance;
    }
	
	void Update () 
    {
        // With _minDigitsCount 3 the format is "D3", so 7 shows as 007 and 1234 stays 1234.
        _text.text = _level.CalculatedScore.ToString(string.Format("D{0}", _minDigitsCount));
	}
}
