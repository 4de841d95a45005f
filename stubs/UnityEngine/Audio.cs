// Stand-in for Unity's AudioClip and AudioSource: nothing is heard; what would be played is logged.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (clip == null) return;
            isPlaying = true;
            Debug.Log("[Audio] play " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            if (isPlaying) Debug.Log("[Audio] stop " + clip?.name);
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null) Debug.Log("[Audio] " + clip.name);
        }
    }
}
