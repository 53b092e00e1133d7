/*
 * Holds global settings as static fields: the unlock flags and audio preferences that Init reads
 * from PlayerPrefs, plus the mapping from game mode to high-score preference key and leaderboard
 * ID. Any mode other than HardMode or EndlessMode uses the normal key and ID. The parameterless
 * overloads use Game.gameMode. storeHighScore updates the local best, optionally posts the score,
 * then saves the game.
 */
using UnityEngine;

public static class Main
{
    public static bool forceContentUnlock = false;

    public static bool endlessModeUnlocked = false;
    public static bool hardModeUnlocked = false;

    public static string leaderboardNormalKey = "high_score";
    public static string leaderboardHardKey = "high_score_hard";
    public static string leaderboardEndlessKey = "high_score_endless";

    public static string leaderboardNormalString = "YOUR_LEADERBOARD_ID_NORMAL";
    public static string leaderboardHardString = "YOUR_LEADERBOARD_ID_HARD";
    public static string leaderboardEndlessString = "YOUR_LEADERBOARD_ID_ENDLESS";

    public static void Init()
    {
        endlessModeUnlocked = PlayerPrefs.GetInt("endlessModeUnlocked", 0) > 0 ? true : false;
        hardModeUnlocked = PlayerPrefs.GetInt("hardModeUnlocked", 0) > 0 ? true : false;

        // Sound effects and music default to on when no preference has been stored.
        AudioManager.Instance.sfxEnabled = PlayerPrefs.GetInt("sfx_enabled", 1) > 0;
        AudioManager.Instance.musicEnabled = PlayerPrefs.GetInt("music_enabled", 1) > 0;
    }

    public static string highScoreKeyName(GameMode gameMode)
    {
        string key = leaderboardNormalKey;
        if (gameMode == GameMode.HardMode)
        {
            key = leaderboardHardKey;
        }
        else if (gameMode == GameMode.EndlessMode)
        {
            key = leaderboardEndlessKey;
        }

        return key;
    }

    public static string highScoreKeyName()
    {
        return highScoreKeyName(Game.gameMode);
    }

    public static string highScoreLeaderboardName(GameMode gameMode)
    {
        string key = leaderboardNormalString;
        if (gameMode == GameMode.HardMode)
        {
            key = leaderboardHardString;
        }
        else if (gameMode == GameMode.EndlessMode)
        {
            key = leaderboardEndlessString;
        }

        return key;
    }

    public static string highScoreLeaderboardName()
    {
        return highScoreLeaderboardName(Game.gameMode);
    }

    public static void storeHighScore(int score, bool post = true)
    {
        string scoreKeyName = highScoreKeyName();

        //always store highest score
        if (score > PlayerPrefs.GetInt(scoreKeyName, 0))
        {
            PlayerPrefs.SetInt(scoreKeyName, score);
            PlayerPrefs.Save();
        }

        //post to leaderboard if desired
        if (post)
        {
            postHighScore(score, highScoreLeaderboardName());
        }

        // Runs whether or not the local best changed.
        SaveGame.Save();
    }

    public static int getHighScore(GameMode gameMode)
    {
        string scoreKeyName = highScoreKeyName(gameMode);
        return PlayerPrefs.GetInt(scoreKeyName, 0);
    }

    public static int getHighScore()
    {
        return getHighScore(Game.gameMode);
    }

    public static void postHighScore(long score, string leaderboardID)
    {
        Achievements.Instance.ReportScore(leaderboardID, score);
    }

}
