/*
 * Calls Die on the object's IDying component once its position leaves the square of 10 units
 * around the world origin on either axis.
 */
using UnityEngine;

[RequireComponent(typeof(IDying))]
public class DestroyWhenOutOfScreen : MonoBehaviour
{
    private static readonly float MaxDistanceFromCenter = 10;

    private void FixedUpdate()
    {
        // Checked on each physics step with z ignored, so Die is called on every step the object
        // stays outside.
        if (transform.position.x > MaxDistanceFromCenter ||
            transform.position.x < -MaxDistanceFromCenter ||
            transform.position.y > MaxDistanceFromCenter ||
            transform.position.y < -MaxDistanceFromCenter)
        {
            GetComponent<IDying>().Die();
        }
    }
}
