// Stand-in for UnityEngine.Playables.PlayableDirector: a timeline player with nothing to play.
namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
        public void Play()
        {
        }
    }
}
