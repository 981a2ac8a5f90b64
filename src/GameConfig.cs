/*
 * Holds global settings: a development switch and the player tag name.
 */
using UnityEngine;

public class GameConfig
{
    public static bool DevMode = false;
    public class TagManager
    {
        public static string Player = "Player";
    }
}
