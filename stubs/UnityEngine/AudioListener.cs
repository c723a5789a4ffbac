// Stand-in for the Unity engine: AudioListener, the component that hears the scene's sounds. There is
// no audio output; the component only keeps its enabled flag.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
    }
}
