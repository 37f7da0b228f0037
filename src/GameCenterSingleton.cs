using UnityEngine;

/// <summary>
/// Reports achievements to Game Center through Social. The index stands for the achievement id.
/// </summary>
public class GameCenterSingleton
{
    public static readonly GameCenterSingleton Instance = new GameCenterSingleton();

    public void UnLockAchievement(int index)
    {
        Social.ReportProgress(index.ToString(), 100.0, success => Debug.Log("Achievement " + index + " reported: " + success));
    }

    public void ShowAchievementUI()
    {
        Social.ShowAchievementsUI();
    }
}
