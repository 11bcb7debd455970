using UnityEngine;

/// <summary>
/// Achievements: one per stage ("Stage1".."Stage8"), its progress the share of that stage's levels
/// that have a trophy.
/// </summary>
public class GameCenterNew
{
    public const int StagesCount = 8;
    public const int LevelsInStage = 18;
    public const int LevelsCount = 145;

    /// <summary>
    /// Stage n holds Scene(18*(n-1)+1) to Scene(18*n), the last stage the rest up to Scene145, as
    /// buttonExitFromGame and TrialManager.EnableAllLevels count them; a level counts when its saved
    /// Kubok is above 0.
    /// </summary>
    public static void TestForAchivs()
    {
        for (int stage = 1; stage <= StagesCount; stage++)
        {
            int won = 0;
            int first = LevelsInStage * (stage - 1) + 1;
            int last = (stage == StagesCount) ? LevelsCount : LevelsInStage * stage;
            for (int i = first; i <= last; i++)
            {
                if (PreviewLabs.PlayerPrefs.GetInt("Scene" + i + "Kubok", 0) > 0)
                {
                    won++;
                }
            }

            string id = "Stage" + stage;
            double progress = 100.0 * won / (last - first + 1);
            Social.ReportProgress(id, progress, (bool success) => {
                Debug.Log("Achievement " + id + " " + progress + "% reported: " + success);
            });
        }
    }
}
