// Stands in for the social sharing component on the battle GUI: it keeps what it is given; nothing is shared.
using UnityEngine;

public class SocialShare : MonoBehaviour
{
    public GameObject creatureCustomiser;
    public Camera screenshotCamera;
}
