using UnityEngine;

public class UIHome : MonoBehaviour
{
    public static bool onLevelSelect;
}
