// Stand-in for the maker's analytics service: each event is logged.
using UnityEngine;

public static class NoodleFlurryHandler
{
    public static void StartGame(GameMode gameMode)
    {
        Debug.Log("[Analytics] start game " + gameMode);
    }

    public static void LevelComplete(GameMode gameMode, int level)
    {
        Debug.Log("[Analytics] level " + level + " complete in " + gameMode);
    }
}
