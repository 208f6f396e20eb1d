/*
 * Fills a UI image to show how far the nearest enemy has come from the boss side toward the hero.
 * On enable it reads the x of the two tagged stay positions, each pulled inward by _offset. It
 * then starts a coroutine that, every _updateDelay seconds, takes the smallest x among "Enemy"
 * objects, capped at the boss x, and maps it to fillAmount.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MinionsDangerLine : MonoBehaviour
{
    [SerializeField]
    private float _offset;
    [SerializeField]
    private Image _fillImage;

    private float _heroStayPositionX;
    private float _bossStayPositionX;
    [SerializeField]
    private float _updateDelay = 0.1f;

    private void OnEnable()
    {
        _heroStayPositionX = GameObject.FindGameObjectWithTag("HeroStayPosition").transform.position.x + _offset;
        _bossStayPositionX = GameObject.FindGameObjectWithTag("BossStayPosition").transform.position.x - _offset;

        StartCoroutine(StartLineUpdating());
    }

    private IEnumerator StartLineUpdating()
    {
        while (true)
        {
            // Starting at the boss x caps the result, so with no enemies the fill stays at its
            // boss-side value.
            float nearestEnemyPos = _bossStayPositionX;

            GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
            foreach (GameObject go in enemies)
            {
                if (nearestEnemyPos > go.transform.position.x)
                {
                    nearestEnemyPos = go.transform.position.x;
                }                
            }

            // Worked example: with hero x -5 and boss x 5, heroDistance is 5 and maxDistance is
            // 10. An enemy at x 0 gives 0.5, and one at the boss x gives 1.
            float heroDistance = Mathf.Abs(_heroStayPositionX);
            float maxDistance = _bossStayPositionX + heroDistance;            
            float fillVal = (nearestEnemyPos + heroDistance) / maxDistance;
            _fillImage.fillAmount = fillVal;

            yield return new WaitForSeconds(_updateDelay);
        }
    }
}
