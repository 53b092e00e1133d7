// Stand-in for the maker's sign-in service over the platform's Social API: sign-in goes through
// Social.localUser, and having signed in before is kept in PlayerPrefs for the next start.
using UnityEngine;

public static class NoodleGPGSHandler
{
    public static bool ShouldAutoLogin()
    {
        return PlayerPrefs.GetInt("gpgs_auto_login", 0) > 0;
    }

    /// <summary>Signs in, or out when already signed in.</summary>
    public static void OpenGooglePlaySignIn()
    {
        if (Social.localUser.authenticated)
        {
            Social.localUser.SignOut();
        }
        else
        {
            Social.localUser.Authenticate(null);
        }
        UpdateAuth();
    }

    public static void UpdateAuth()
    {
        PlayerPrefs.SetInt("gpgs_auto_login", Social.localUser.authenticated ? 1 : 0);
    }
}
