using UnityEngine;

/// <summary>
/// A ring the player passes; the gate opens once every ring of the level is passed.
/// </summary>
public class ItemMapRing : ItemMapInterface
{
    public override void OnPlayerEnterEvent(GameObject player)
    {
        base.OnPlayerEnterEvent(player);
        PlayMySound();
        GameUtils.RaiseMessage(SingletonClass<GameEvent.OnPlayerPassRingEvent>.Instance);
    }
}
