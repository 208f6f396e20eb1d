/*
 * Shows a life bar for one unit. SetUnit binds the unit's life and dying components and sizes the
 * fill from current over maximum life. Each frame the bar is placed above or below the unit's
 * tallest renderer. When the unit dies, the bar unsubscribes from both events and destroys itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Lifebar : MonoBehaviour
{
    [SerializeField]
    private Image _fillImage;
    
    private LifebarUser _lifebarUser;
    private ILife _userLife;
    private IDying _userDying;
    private Renderer _rendererY;
    
    public void SetUnit(LifebarUser user)
    {
        _lifebarUser = user;
        _userLife = user.GetComponent<ILife>();
        _userDying = user.GetComponent<IDying>();
        _rendererY = GetMaxYRenderer(user.GetComponentsInChildren<Renderer>());

        _userLife.CurrentLifeChanged += UserLifeChanged;
        _userDying.Died += UserDied;
        
        UpdateFillImage();
        UpdateLifebarPosition();

        // Activating last means Update, which reads the bound unit, starts only after these
        // references are set, provided the prefab is kept inactive.
        gameObject.SetActive(true);
    }

    private void UpdateFillImage()
    {
        _fillImage.fillAmount = _userLife.CurrentLife / _userLife.Life;
    }

    private void UpdateLifebarPosition()
    {
        float x = _lifebarUser.transform.position.x + _lifebarUser.LifebarOffsetX;
        // Up places the bar the Y offset above the renderer's top, so a top at 2.0 with offset 0.3
        // puts it at 2.3; Down places it the offset below the renderer's bottom.
        float y = _lifebarUser.LifebarPosition == LifebarPosition.Up
            ? _rendererY.bounds.max.y + _lifebarUser.LifebarOffsetY
            : _rendererY.bounds.min.y - _lifebarUser.LifebarOffsetY;

        transform.position = new Vector2(x, y);
    }

    private Renderer GetMaxYRenderer(Renderer[] renderers)
    {
        Renderer result = null;
        foreach(var renderer in renderers)
        {
            // Renderers on particle systems are skipped, so particle bounds never set the height;
            // if every renderer has one, null is returned.
            if (result == null || result.bounds.max.y < renderer.bounds.max.y)
            {
                if (renderer.GetComponent<ParticleSystem>() == null)
                {
                    result = renderer;
                }
            }
        }

        return result;
    }
    
    private void UserLifeChanged(object sender, EventArgs e)
    {
        UpdateFillImage();
    }

    private void UserDied(object sender, EventArgs e)
    {
        if (_userLife != null)
        {
            _userLife.CurrentLifeChanged -= UserLifeChanged;
        }
        if (_userDying != null)
        {
            _userDying.Died -= UserDied;
        }
        Destroy(gameObject);
    }

    private void Update()
    {
        UpdateLifebarPosition();
    }
}
