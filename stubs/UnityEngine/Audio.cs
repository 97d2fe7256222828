// Stand-in for Unity's AudioSource and AudioListener: they keep their settings; no sound is played (Fabric's stand-in posts the game's audio events).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
    }

    public class AudioListener : Behaviour { }
}
