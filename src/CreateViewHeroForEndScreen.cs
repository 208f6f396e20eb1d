/*
 * Builds an enlarged copy of the player's hero view for the end screen, moved onto its own sorting
 * layer, and shifts the layout when the SenSDKManager's playicon is shown. Awake caches the
 * restart button's starting position, and Start puts the button back there before any shift. The
 * copy comes from the HeroViewObj of the Player-tagged object's HeroMarker. Its shadow is hidden,
 * and every sprite and particle renderer is lifted by the same sorting offset.
 */
using UnityEngine;

public class CreateViewHeroForEndScreen : MonoBehaviour
{

	[SerializeField]
	Vector2 _heroPosition;

	[SerializeField]
	float _sizeMultiplier = 2f;

	[SerializeField]
	int _sortOrderAddition = 1000;


    [SerializeField]
    string _sortingLayerName;

    SenSDKManager senSDKManager;
    [SerializeField]
    PlayerSave _playerSave;

    Vector3 defaultPosition;

    private void Awake()
    {
        senSDKManager = GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>();
        defaultPosition = transform.Find("RestartButton").transform.position;
    }

    void Start()
    {
        if (transform.Find("RestartButton").transform.position != defaultPosition)
        {
            transform.Find("RestartButton").transform.position = defaultPosition;
        }
        GameObject playerView = GameObject.FindGameObjectWithTag("Player").GetComponent<HeroMarker>().HeroViewObj;


        // When the playicon is available, the first time the buff panel is due this only clears
        // that static flag. Later runs show the playicon.
        if(senSDKManager.IsPlayiconAvailable(false)){
            if(SenUpdateAds.isFirstShowBuffPanel){
                Debug.Log("[SwipeMagic]>>Can do ShowPlayicon, but it's time to show buffpanel.");
                SenUpdateAds.isFirstShowBuffPanel = false;
            } else {
                Debug.Log("[SwipeMagic]>>Do ShowPlayicon");
                // The hero spawns 1.5 units further left. Because _heroPosition is a field, the
                // shift stays on this instance.
                _heroPosition = new Vector2(_heroPosition.x - 1.5f, _heroPosition.y);
                senSDKManager.ShowPlayicon(false);
                // The restart button drops 0.521 units from its restored position, keeping its x
                // and z.
                transform.Find("RestartButton").transform.position = new Vector3(transform.Find("RestartButton").transform.position.x, transform.Find("RestartButton").transform.position.y - 0.521f, transform.Find("RestartButton").transform.position.z);
            }
        }

        // Instantiate takes the Vector2 as a position with z 0. With _sizeMultiplier 2, a scale of
        // 0.5 becomes 1 on each axis.
        GameObject heroView = Instantiate(playerView, _heroPosition, Quaternion.identity);
        heroView.transform.localScale = new Vector3(heroView.transform.localScale.x * _sizeMultiplier,
                                                    heroView.transform.localScale.y * _sizeMultiplier,
                                                    heroView.transform.localScale.z * _sizeMultiplier);
        // GetComponentInChildren returns the first Shadow it finds, possibly on the root, and only
        // that one is hidden.
        heroView.GetComponentInChildren<Shadow>().gameObject.SetActive(false);

        // Adding the same amount to every renderer keeps the parts in their relative order: with
        // 1000, orders 3 and 5 become 1003 and 1005.
        foreach (var spriteRenderer in heroView.GetComponentsInChildren<SpriteRenderer>())
        {
            spriteRenderer.sortingOrder += _sortOrderAddition;
            spriteRenderer.sortingLayerName = _sortingLayerName;
        }
        // Particle renderers get the same offset and layer, so effects stay in front of or behind
        // the body as before.
        foreach (var ps in heroView.GetComponentsInChildren<ParticleSystem>())
        {
            var particleRenderer = ps.GetComponent<Renderer>();
            particleRenderer.sortingOrder += _sortOrderAddition;
            particleRenderer.sortingLayerName = _sortingLayerName;
        }
    }

    private void OnDisable()
    {
    }
}
