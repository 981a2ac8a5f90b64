using UnityEngine;
using UnityEngine.UI;

public class UIGameHeader : MonoBehaviour
{
    public Text Text_RingCount;

    /// <summary>
    /// Shows how many rings are still to pass.
    /// </summary>
    public void ShowPanelCount(int count)
    {
        Text_RingCount.text = count.ToString();
    }
}
