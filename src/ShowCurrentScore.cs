/*
 * Writes the level's calculated score into this Text once, when it starts.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ShowCurrentScore : MonoBehaviour
{
	void Start ()
    {
        GetComponent<Text>().text = Level.Instance.CalculatedScore.ToString();
    }

}
