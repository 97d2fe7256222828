// Stands in for the video ad manager that CBLManager holds: no ad is ever available, so none is shown.
using UnityEngine;

public class VideoAds : MonoBehaviour
{
    // The caller passes its ArenaController (a src/ type), seen here as a MonoBehaviour.
    public bool CheckAdAvailability(bool rewarded, MonoBehaviour caller) { return false; }
    public void ShowAd() { }
}
