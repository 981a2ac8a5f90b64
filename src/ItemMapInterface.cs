using UnityEngine;

/// <summary>
/// Base of the map items: the player's contact, by trigger or by collision, reaches
/// OnPlayerEnterEvent, and staying in a trigger reaches OnPlayerStayEvent.
/// </summary>
public class ItemMapInterface : MonoBehaviour
{
    public AudioClip mySound;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.CompareTag(GameConfig.TagManager.Player))
        {
            OnPlayerEnterEvent(collider.gameObject);
        }
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
        if (collider.CompareTag(GameConfig.TagManager.Player))
        {
            OnPlayerStayEvent(collider.gameObject);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag(GameConfig.TagManager.Player))
        {
            OnPlayerEnterEvent(collision.gameObject);
        }
    }

    public virtual void OnPlayerEnterEvent(GameObject player)
    {
    }

    public virtual void OnPlayerStayEvent(GameObject player)
    {
    }

    /// <summary>
    /// Plays the clip where the item stands, so it still sounds after the item is destroyed.
    /// </summary>
    protected void PlayMySound()
    {
        if (mySound != null)
        {
            AudioSource.PlayClipAtPoint(mySound, transform.position);
        }
    }
}
