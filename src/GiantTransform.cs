/*
 * Deactivates its own object when any trigger collider enters.
 */
using UnityEngine;

public class GiantTransform : BaseObstacle
{
    protected override void OnTriggerEnter2D(Collider2D collider) {
        this.gameObject.SetActive(false);
    }
}
