/*
 * Builds a carousel of hero views from the heroes manager, and the previous and next buttons move
 * through it, wrapping at both ends. Each entry pairs a marker with its view, and Special heroes
 * share the one locked object instead of getting their own instantiated view. The view of the
 * saved selected hero starts active and sets the current index, while the others are hidden. After
 * each move, ShowBuyOrSelect uses the unlock type to either select the hero at once or show a gold
 * or real-money buy button, and it writes selections straight into the player save.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroSelectManager : MonoBehaviour
{

    [SerializeField] PlayerSave _playerSave;

    [SerializeField] GameObject _lockedObj;
    [SerializeField] TextMesh _lockedText;

    [SerializeField] HeroesManager _heroesManager;

    [SerializeField] Button _privHeroButton;
    [SerializeField] Button _nextHeroButton;
    [SerializeField] Button _buyHeroButton;
    [SerializeField] Button _buyHeroForRealMoneyButton;
    [SerializeField] Text _buyHeroButtonText;

    private int _currentIndexHero;

    /// <summary>
    /// The index into this list is the carousel position, in the same order as AvailableHeroes.
    /// </summary>
    private List<KeyValuePair<HeroMarker, GameObject>> _heroViewInstances = new List<KeyValuePair<HeroMarker, GameObject>>();

    private void Start()
    {

        foreach (HeroMarker heroMarker in _heroesManager.AvailableHeroes)
        {

            if (heroMarker.UnlockType == UnlockType.Special)
            {
                _heroViewInstances.Add(new KeyValuePair<HeroMarker, GameObject>(heroMarker, _lockedObj));

                continue;
            }

            // Each instantiated view is moved to x = 0 and lowered by 0.2 on y.
            GameObject heroView = Instantiate(heroMarker.HeroViewObj);

            Vector3 pos = new Vector3(0f, heroView.transform.position.y - 0.2f, 0f);
            heroView.transform.position = pos;

            if (_playerSave.SelectedHero == heroMarker.HeroId)
            {
                // The count before the add equals the index this entry is about to get.
                _currentIndexHero = _heroViewInstances.Count;
            }
            else
            {
                heroView.SetActive(false);
            }

            _heroViewInstances.Add(new KeyValuePair<HeroMarker, GameObject>(heroMarker, heroView));
        }

        _privHeroButton.onClick.AddListener(ShowPriv);
        _nextHeroButton.onClick.AddListener(ShowNext);

        _buyHeroButton.onClick.AddListener(BuyHero);
        _buyHeroForRealMoneyButton.onClick.AddListener(BuyHeroForRealMoney);
    }

    private void ShowPriv()
    {
        _heroViewInstances[_currentIndexHero].Value.SetActive(false);

        // Wraps around; for example, with 4 entries, going back from 0 lands on 3.
        if (_currentIndexHero <= 0)
        {
            _currentIndexHero = _heroViewInstances.Count - 1;
        }
        else
        {
            _currentIndexHero -= 1;
        }

        _heroViewInstances[_currentIndexHero].Value.SetActive(true);
        ShowBuyOrSelect();
    }

    private void ShowNext()
    {
        _heroViewInstances[_currentIndexHero].Value.SetActive(false);

        if (_currentIndexHero >= _heroViewInstances.Count - 1)
        {
            _currentIndexHero = 0;
        }
        else
        {
            _currentIndexHero += 1;
        }

        _heroViewInstances[_currentIndexHero].Value.SetActive(true);
        ShowBuyOrSelect();
    }

    private void BuyHero()
    {
        HeroMarker marker = _heroViewInstances[_currentIndexHero].Key;
        // Gold is spent only if the balance covers the cost; for example, 120 gold against a cost
        // of 100 leaves 20, and the hero is bought and selected.
        if (_playerSave.Gold >= marker.HeroCost)
        {
            _playerSave.Gold -= marker.HeroCost;
            FindObjectOfType<GoldBar>().UpdateGoldLabel();

            HeroId selectedHeroID = _heroViewInstances[_currentIndexHero].Key.HeroId;
            _playerSave.BuyHero(selectedHeroID);
            _playerSave.SelectedHero = selectedHeroID;
            _buyHeroButton.gameObject.SetActive(false);

            Report.ReportManager.TGA.ReportBuyRoleBtnClick(_playerSave.BestStage, _playerSave.BestScore, _playerSave.Gold, (int)_playerSave.SelectedHero);
        }
        else
        {
            CommonTools.ToastShowText(Localization.GetText("buyrole_tips"));
        }
    }

    private void BuyHeroForRealMoney()
    {
        Report.ReportManager.TGA.ReportBuyRoleBtnClick(_playerSave.BestStage, _playerSave.BestScore, _playerSave.Gold, (int)_playerSave.SelectedHero);
        // The button is hidden right after the purchase starts, whatever the result turns out to
        // be.
        FindObjectOfType<Purchaser>().BuyPaidHero();
        _buyHeroForRealMoneyButton.gameObject.SetActive(false);
    }

    private void ShowBuyOrSelect()
    {
        HeroMarker marker = _heroViewInstances[_currentIndexHero].Key;
        // Both buy buttons start hidden, and the branches below show again only the one that
        // applies.
        _buyHeroButton.gameObject.SetActive(false);
        _buyHeroForRealMoneyButton.gameObject.SetActive(false);

        // Special heroes show their message and go on to the gold check below, which returns for
        // them.
        if (marker.UnlockType == UnlockType.Special)
        {
            _lockedText.text = marker.Message;
        }
        else if (marker.UnlockType == UnlockType.Unlocked)
        {
            // Free heroes are selected as soon as they are shown.
            _playerSave.SelectedHero = marker.HeroId;
            return;
        }

        if (marker.UnlockType == UnlockType.RealMoney) 
        {
            if (!_playerSave.IsHeroBought(marker.HeroId))
            {
                _buyHeroForRealMoneyButton.gameObject.SetActive(true);
                Report.ReportManager.TGA.ReportBuyRoleBtnShow();
            }
            else if (_playerSave.IsHeroBought(marker.HeroId))
            {
                _playerSave.SelectedHero = marker.HeroId;
                return;
            }
        }

        // Only Gold heroes get past this point: owned ones become selected, and the rest show
        // their cost on the buy button.
        if (marker == null || marker.UnlockType != UnlockType.Gold)
        {
            return;
        }

        if (_playerSave.IsHeroBought(marker.HeroId))
        {
            _playerSave.SelectedHero = marker.HeroId;
        }
        else
        {
            _buyHeroButtonText.text = marker.HeroCost.ToString();
            _buyHeroButton.gameObject.SetActive(true);
            Report.ReportManager.TGA.ReportBuyRoleBtnShow();
        }
    }
}
