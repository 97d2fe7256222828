using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;


/// <summary>
/// This class handles all logins attempts to PlayFab account instances.
/// </summary>
public class PlayFabManager : MonoBehaviour {

    public PlayGamesManager playGamesManager;

    private void Awake()
    {
       
    }

    private void Update()
    {
        
    }

    private void LoginWithPlayGames()
    {
        
    }

    private void InitPush()
    {
        
    }

    // This event called when Firebase Cloud Messaging system is ready for the device client registration process
    private void OnGCMReady(bool status)
    {
        Debug.Log("GCM Ready!");
    }

    // This event called when Firebase Cloud Messaging system got our token and finished the registration process
    private void OnGCMRegistration(string token, string error)
    {
        Debug.Log("GCM Token Recieved");
        // Only a null token takes the error path. A non-null token goes to EnablePush whatever the
        // error string holds.
        if (token != null)
        {
            // We got the token, now enable the push process for this device for current PlayFabID 
            EnablePush(token);
            
        }
        else
        {
            Debug.Log("Token error");
        }
        
    }

    /// <summary>
    /// This receives the device token from OnGCMRegistration.
    /// </summary>
    private void EnablePush(string _token)
    {
        Debug.Log("I'm in EnablePush method");
    }

    public void SendXDNAValue()
    {

    }

    

}
