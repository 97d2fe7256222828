using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public class PlayGamesManager : MonoBehaviour
{
    //we use a login request bool so that we can remained logged out of play games
    private bool authenticated;
    private string token;

    private void Awake()
    {
        
    }

    private void Update()
    {

    }

    /// <summary>
    /// This logs on every call, so it adds a log line each frame if polled from Update.
    /// </summary>
    public bool IsPlayGamesAuthenticated()
    {
        Debug.Log("Is Player Authenticated? " + authenticated);
        return authenticated;
    }

    /// <summary>
    /// This returns the stored token field as it stands, which may be null.
    /// </summary>
    public string GetAccessToken()
    {
        return token;
    }

  

}
