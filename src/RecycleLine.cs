/*
 * Sends obstacles that cross this trigger back to their pool.
 */
using UnityEngine;

public class RecycleLine : MonoBehaviour
{
    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        BaseObstacle resetable = collider.gameObject.GetComponent<BaseObstacle>();

        // Colliders without a BaseObstacle component are ignored.
        if (resetable != null)
        {
            resetable.Pool();
        }
    }
}
