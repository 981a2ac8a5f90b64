/*
 * A pickup that, on contact, grants one life and 1000 points through the shared status message,
 * plays its sound and destroys itself.
 */
using UnityEngine;

public class ItemMapLife : ItemMapInterface
{
    public override void OnPlayerEnterEvent(GameObject player)
    {
        base.OnPlayerEnterEvent(player);
        SingletonClass<GameEvent.OnPlayerStatusChange>.Instance.LifeAdd = 1;
        SingletonClass<GameEvent.OnPlayerStatusChange>.Instance.ScoreAdd = 1000;
        GameUtils.RaiseMessage(SingletonClass<GameEvent.OnPlayerStatusChange>.Instance);
        PlayMySound();
        Destroy(gameObject);
    }
}
