// Stand-in for the maker's cross-promotion service: the support id is made once and kept in
// PlayerPrefs; the creative and more-games requests are logged.
using UnityEngine;

public static class NoodleNewsClient
{
    public static string GetSupportIdentifier()
    {
        int id = PlayerPrefs.GetInt("support_id", 0);
        if (id == 0)
        {
            id = Random.Range(100000, 1000000);
            PlayerPrefs.SetInt("support_id", id);
            PlayerPrefs.Save();
        }
        return id.ToString();
    }

    public static void ShowCreative()
    {
        Debug.Log("[News] creative shown");
    }

    public static void ShowMoreGames()
    {
        Debug.Log("[News] more games shown");
    }
}
