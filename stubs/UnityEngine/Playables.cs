// Stand-in for the Unity engine's UnityEngine.Playables namespace, which the mod only imports.
namespace UnityEngine.Playables
{
    public class PlayableDirector { }
}
