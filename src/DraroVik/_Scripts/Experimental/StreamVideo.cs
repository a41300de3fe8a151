/*
 * Plays randomly chosen clips on a VideoPlayer and shows its texture in a RawImage. PlayVideo
 * picks a clip, prepares it, polls once a second until it is ready, then plays it on a loop. When
 * a loop point is reached, looping is turned off, and after a set wait another random clip is
 * started. Public methods let other code skip to a new clip, resume or pause.
 */
using System.Collections.Generic;
using MEC;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace DraroVik._Scripts.Experimental
{
    public class StreamVideo : MonoBehaviour
    {
        [SerializeField]
        private RawImage rawImage;

        [SerializeField]
        private VideoPlayer videoPlayer;

        [SerializeField]
        private float timeToWaitAfterVideoEnds;

        [SerializeField]
        private VideoClip[] clips;

        private void Start()
        {
            Timing.RunCoroutine(PlayVideo());
            videoPlayer.loopPointReached += VideoPlayerOnLoopPointReached;
        }

        private void VideoPlayerOnLoopPointReached(VideoPlayer source)
        {
            // Turning looping off lets the current clip finish while the wait before the next clip
            // runs.
            videoPlayer.isLooping = false;
            Timing.RunCoroutine(WaitAfterVideoEnds());
        }

        IEnumerator<float> WaitAfterVideoEnds()
        {
            yield return Timing.WaitForSeconds(timeToWaitAfterVideoEnds);
            Timing.RunCoroutine(PlayVideo());
        }

        IEnumerator<float> PlayVideo()
        {
            PlayRandomVideo();
            videoPlayer.Prepare();
            // Polling once a second means playback can start up to a second after preparation
            // finishes.
            while (!videoPlayer.isPrepared)
            {
                yield return Timing.WaitForSeconds(1);
            }
            videoPlayer.isLooping = true;
            // The texture is assigned only after preparation, once the player has it ready for the
            // new clip.
            rawImage.texture = videoPlayer.texture;
            videoPlayer.Play();
        }

        private void PlayRandomVideo()
        {
            // The integer Random.Range excludes its upper bound, so the index stays within 0 to
            // clips.Length - 1. This means clips must hold at least one clip.
            int rand = Random.Range(0, clips.Length);
            videoPlayer.clip = clips[rand];
        }

        public void PlayNextVideo()
        {
            // Stops the current clip before PlayVideo swaps in a new one and prepares it.
            videoPlayer.Stop();
            Timing.RunCoroutine(PlayVideo());
        }

        public void Play()
        {
            if (!videoPlayer.isPlaying)
            {
                videoPlayer.Play();
            }
        }

        public void PauseVideo()
        {
            if (videoPlayer.isPlaying)
            {
                videoPlayer.Pause();
            }
        }
    }
}
