/*
 * On player entry, runs base handling, then has the game manager speed up the player.
 */
using UnityEngine;

public class ItemMapSpeedUp : ItemMapInterface
{
    public override void OnPlayerEnterEvent(GameObject player)
    {
        base.OnPlayerEnterEvent(player);
        GamePlayManager.Instance.SpeedUpPlayer();
    }
}
