/*
 * Runs stages: StartNextStage bumps the counter, copies it into the attached LevelStats and spawns
 * a random suitable boss; DestroyStage clears its minions and destroys it.
 */
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(LevelStats))]
public class StageManager : MonoBehaviour
{
    [SerializeField] string _bossPrefabsFolderPath;

    public LevelStats StageStats { get; private set; }
    public GameObject BossInstance { get; private set; }
    public int CurrentStage { get; private set; }

    public void StartNextStage()
    {
        CurrentStage++;
        StageStats.Level = CurrentStage;
        BossInstance = CreateBossSpawner().InstantiateBoss();
    }

    public void DestroyStage()
    {
        var spawner = BossInstance.GetComponent<MinionsSpawner>();
        spawner.StopSpawn();
        spawner.DestroyAllSpawnedMinions();
        Destroy(BossInstance);
    }

    private BossSpawner CreateBossSpawner()
    {
        var prefabs = Resources
             .LoadAll(_bossPrefabsFolderPath)
             .Select(p => ((GameObject)p).GetComponent<StageRequirement>());
        var suitable = prefabs.SelectSuitable().ToArray();
        // Integer Random.Range excludes its upper bound, so every suitable index is reachable.
        return suitable[Random.Range(0, suitable.Length)].GetComponent<BossSpawner>();
    }

    private void Awake()
    {
        // Must run before StartNextStage writes StageStats.Level.
        StageStats = GetComponent<LevelStats>();
    }
}
