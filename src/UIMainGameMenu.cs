using UnityEngine;

public class UIMainGameMenu : MonoBehaviour
{
    public GameObject FailPanel;
    public GameObject WinPanel;

    /// <summary>
    /// Shows the fail panel and stops time until the player continues.
    /// </summary>
    public void ShowFailPanel()
    {
        FailPanel.SetActive(true);
        Time.timeScale = 0f;
    }

    public void HideFailPanel()
    {
        FailPanel.SetActive(false);
    }

    public void ShowWinPanel()
    {
        WinPanel.SetActive(true);
    }

    public void showAds()
    {
        AdService.ShowInterstitial();
    }
}
