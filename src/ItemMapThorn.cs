/*
 * On entry, runs base handling, plays its sound, then kills the player.
 */
using DG.Tweening;
using UnityEngine;

public class ItemMapThorn : ItemMapInterface
{
    public override void OnPlayerEnterEvent(GameObject player)
    {
        base.OnPlayerEnterEvent(player);
        PlayMySound();
        GamePlayManager.Instance.KillPlayer();
    }

}
