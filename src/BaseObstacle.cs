using UnityEngine;

public class BaseObstacle : MonoBehaviour
{
    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
    }

    /// <summary>
    /// Puts the obstacle back in its pool, where inactive objects wait to be used again.
    /// </summary>
    public void Pool()
    {
        gameObject.SetActive(false);
    }
}
