// Stand-in for the Unity engine's audio (UnityEngine): silent clips with a name and a length, and
// sources that log what they play.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        private double startTime = double.NaN;

        /// <summary>True from Play until the clip's length has passed, or until Stop; always while looping.</summary>
        public bool isPlaying => clip != null && !double.IsNaN(startTime) && (loop || Engine.time - startTime < clip.length);

        public void Play()
        {
            if (clip != null)
            {
                startTime = Engine.time;
                Debug.Log(string.Format("[sound] {0} plays {1} at volume {2:F2}", gameObject.name, clip.name, volume));
            }
        }

        public void Stop() => startTime = double.NaN;
    }
}
