/*
 * Formats a stage number as "location loop-stage", for subclasses that show stage names.
 */
using UnityEngine;
using UnityEngine.UI;


public abstract class StageLabelBase : MonoBehaviour
{
    protected string GetStageName(int bestStage, int stagesCountToChangeLocation, string[] locationNames)
    {
        // For example, stage 12 with 5 stages per location and 2 names gives location number 2,
        // index 0, loop 2 and stage 2, so the result is the first name followed by "2-2". Expects
        // bestStage of at least 1 and non-zero counts.
        int locationNumber = (bestStage - 1) / stagesCountToChangeLocation;
        int locationIndex = locationNumber % locationNames.Length;
        string locationName = locationNames[locationIndex];
        int locationLoopNumber = locationNumber / locationNames.Length + 1;
        int locationStageNumber = (bestStage - 1) % stagesCountToChangeLocation + 1;

        return string.Format("{0} {1}-{2}", locationName, locationLoopNumber, locationStageNumber);
    }
}
