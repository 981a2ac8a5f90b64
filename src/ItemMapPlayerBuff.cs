using UnityEngine;

/// <summary>
/// Pickup that gives the player a timed buff, shown on the bar in its colour.
/// </summary>
public class ItemMapPlayerBuff : ItemMapInterface
{
    public enum BuffType
    {
        JumpPower,
        SpeedUp,
        GravityPower
    }

    public BuffType buffType;
    public float buffTime = 5f;
    public Color barColor = Color.white;

    public override void OnPlayerEnterEvent(GameObject player)
    {
        base.OnPlayerEnterEvent(player);
        PlayMySound();
        GamePlayManager.Instance.BuffPlayer(buffType, buffTime, barColor);
    }
}
