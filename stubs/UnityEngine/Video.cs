// Stand-in for UnityEngine.Video: a player that keeps the clip's playing time on game time.
// A clip is a blank placeholder with a name and a length; no picture is decoded.
namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length { get; set; }
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        private VideoClip currentClip;
        private bool preparing;
        private double playTime;
        public bool isLooping;

        /// <summary>
        /// Raised when a playing clip reaches its length; then it starts over when looping and
        /// stops when not.
        /// </summary>
        public event EventHandler loopPointReached;

        public VideoClip clip
        {
            get { return currentClip; }
            set
            {
                currentClip = value;
                Stop();
            }
        }

        public bool isPrepared { get; private set; }

        public bool isPlaying { get; private set; }

        public Texture texture { get; private set; }

        /// <summary>
        /// The clip is ready on the next frame.
        /// </summary>
        public void Prepare()
        {
            preparing = !isPrepared && currentClip != null;
        }

        public void Play()
        {
            if (currentClip == null)
            {
                return;
            }

            SetPrepared();
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
            isPrepared = false;
            preparing = false;
            playTime = 0;
        }

        private void SetPrepared()
        {
            preparing = false;
            isPrepared = true;
            texture = new Texture { name = currentClip.name };
        }

        private void Update()
        {
            if (preparing)
            {
                SetPrepared();
                return;
            }

            if (!isPlaying)
            {
                return;
            }

            playTime += SceneRuntime.deltaTime;
            if (playTime >= currentClip.length)
            {
                playTime = 0;
                loopPointReached?.Invoke(this);
                if (!isLooping)
                {
                    isPlaying = false;
                }
            }
        }
    }
}
