/*
 * Keeps the gold label in step with the saved gold. AddGold raises the save at once, then runs a
 * coroutine that fades the bar in and counts the label up in steps with a coin sound and a varying
 * font size. The coroutine then sets the exact total and fades the bar out. XP goes straight to
 * the save with no display.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GoldBar : MonoBehaviour
{
    [SerializeField]
    private PlayerSave _playerSave;
    [SerializeField]
    private Text _goldLabel;
    [SerializeField]
    private CanvasGroup _canvasGroup;
    [SerializeField]
    private AudioSource _audioSource;
    [SerializeField]
    private AudioClip _magicCoinSound;

    [SerializeField]
    private int _partsCount = 15;
    [SerializeField]
    private float _duration = 1f;
    [SerializeField]
    private float _firstDelay = 0.5f;
    
    [SerializeField]
    private int _normalTextSize = 57;
    [SerializeField]
    private int _maxTextSize = 70;
    [SerializeField]
    private bool _shouldShowAndHide = true;

    private Coroutine _addGoldCoroutine;

    public void AddGold(int amount)
    {
        // The saved total is raised at once, so the count-up animation only displays it; the save
        // never waits on the animation. A count-up still running is stopped for the new one.
        _playerSave.Gold += amount;
        if (_addGoldCoroutine != null)
        {
            StopCoroutine(_addGoldCoroutine);
        }
        _addGoldCoroutine = StartCoroutine(AddGoldPartially(amount));
    }

    public void AddXP(float xp)
    {
        _playerSave.XP += xp;
    }

    public void UpdateGoldLabel()
    {
        _goldLabel.text = _playerSave.Gold.ToString();
    }

    private void Start()
    {
        UpdateGoldLabel();        
    }

    private IEnumerator AddGoldPartially(int amount)
    {
        // The fade-in splits _firstDelay into ten waits and raises alpha by 0.1 at each step;
        // without it the same delay passes with no fade.
        if (_shouldShowAndHide)
        {
            for (int i = 0; i < 100; i += 10)
            {
                yield return new WaitForSeconds(_firstDelay / 10f);
                _canvasGroup.alpha = i / 100f;
            }
        }
        else
        {
            yield return new WaitForSeconds(_firstDelay);
        }        

        for (int i = 0; i < _partsCount; i++)
        {
            // Each of the _partsCount steps waits _duration / _partsCount, so the defaults tick
            // every 1/15 s. The integer Range picks a size from 60 to 69 for a maximum of 70.
            yield return new WaitForSeconds(_duration / _partsCount);
            int textSize = Random.Range(_maxTextSize - 10, _maxTextSize);
            if (SoundManager.Instance.IsSoundOn)
            {
                 _audioSource.PlayOneShot(_magicCoinSound);
            }
            _goldLabel.fontSize = textSize;
            // Gold minus amount is the total before this add. With 300 over 15 parts, step i = 5
            // shows that total plus 100 and the last step shows plus 280; the lines below then
            // show the exact total.
            _goldLabel.text = (_playerSave.Gold - amount + (int)((amount / (float)_partsCount) * i)).ToString("D2");
        }

        _goldLabel.fontSize = _normalTextSize;
        _goldLabel.text = _playerSave.Gold.ToString();

        if (_shouldShowAndHide)
        {
            // The total stays shown for one second before the ten-step fade-out.
            yield return new WaitForSeconds(1f);

            for (int i = 100; i >= 0; i -= 10)
            {
                yield return new WaitForSeconds(_firstDelay / 10f);
                _canvasGroup.alpha = i / 100f;
            }
        }
    }
}
