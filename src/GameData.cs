using UnityEngine;

/// <summary>
/// The player's progress: the level played now, and the unlocked level, stars and scores kept in
/// PlayerPrefs. Levels count from 1.
/// </summary>
public class GameData
{
    public int currentLevel = 1;

    public void UpdateLevelUnlock(int level)
    {
        if (level > PlayerPrefs.GetInt("LevelUnlock", 1))
        {
            PlayerPrefs.SetInt("LevelUnlock", level);
        }
    }

    public void SetLevelStar(int level, int star)
    {
        PlayerPrefs.SetInt("LevelStar" + level, star);
    }

    public void SetLevelScore(int level, int score)
    {
        PlayerPrefs.SetInt("LevelScore" + level, score);
    }

    public int GetTotalScore()
    {
        int total = 0;
        for (int level = 1; level <= PlayerPrefs.GetInt("LevelUnlock", 1); level++)
        {
            total += PlayerPrefs.GetInt("LevelScore" + level, 0);
        }
        return total;
    }
}
