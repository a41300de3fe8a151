/*
 * Plays the current level's video clip on a RawImage: when level data is ready it loads and
 * prepares the clip, announces the level view and plays it, and each time the clip ends it pauses,
 * waits a delay set in the level data, then prepares and plays again. TutorialTextHidden starts
 * playback only if the player is already prepared.
 */
using System.Collections;
using System.Collections.Generic;
using DraroVik._Scripts.ModelRelated;
using MEC;
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

namespace DraroVik._Scripts.ViewRelated
{
    public class StreamVideo : Controller
    {
        [SerializeField] private RawImage rawImage;
        [SerializeField] private VideoPlayer videoPlayer;
        
        private VideoClip currentClip;
        
        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                case Notification.LevelDataReady:
                    Debug.Log("StreamVideo LevelDataReady");
                    InitVideoPlayer();
                    break;
                
                case Notification.LevelComplete:
                    videoPlayer.Stop();
                    break;
                
                case Notification.TutorialTextHidden:
                    if (videoPlayer.isPrepared)
                    {
                        PlayVideo();
                    }
                    break;
            }
        }

        private void InitVideoPlayer()
        {
            currentClip           = App.GetData().GetComponent<LevelDataHandler>().levels.levels[App.GetLevelData().currentLevel].clip;
            videoPlayer.clip      = currentClip;
            Timing.RunCoroutine(PrepareVideo(true));
            // Removing before adding keeps a single subscription even when InitVideoPlayer runs
            // again on a later LevelDataReady.
            videoPlayer.loopPointReached -= VideoPlayerOnLoopPointReached;
            videoPlayer.loopPointReached += VideoPlayerOnLoopPointReached;
        }

        private void VideoPlayerOnLoopPointReached(VideoPlayer source)
        {
            // This runs even though isLooping is set, so every pass ends in a pause until
            // WaitAfterVideoEnds restarts playback.
            videoPlayer.Pause();
            Timing.RunCoroutine(WaitAfterVideoEnds());
        }

        private IEnumerator<float> WaitAfterVideoEnds()
        {
            yield return Timing.WaitForSeconds(App.GetLevelData().waitAfterVideoToLoop);
            Timing.RunCoroutine(PrepareVideo());
        }
        
        private IEnumerator<float> PrepareVideo(bool isStart = false)
        {
            // Prepare works asynchronously, so the loop below checks isPrepared every 0.08 seconds
            // before going on.
            videoPlayer.Prepare();
            while (!videoPlayer.isPrepared) yield return Timing.WaitForSeconds(0.08f);
            
            // Only the first preparation, started from InitVideoPlayer, marks the game as ongoing
            // and sends the two notifications; replays after the clip ends skip them.
            if (isStart)
            {
                App.GetLevelData().isGameOngoing = true;
                App.GetNotificationCenter().Notify(Notification.LevelViewReady, null);
                App.GetNotificationCenter().Notify(Notification.ResetTimerForHBTutorial, null);
            }

            PlayVideo();
        }

        private void PlayVideo()
        {
            videoPlayer.isLooping = true;
            rawImage.texture      = videoPlayer.texture;
            videoPlayer.Play();

            // Until the tutorial text is over, each start plays for 0.5 seconds and then pauses;
            // this pause uses a Unity coroutine, while the rest of the class uses MEC Timing.
            if (!App.GetLevelData().isTutorialTextOver)
            {
                StartCoroutine(PauseAfterHalfASecond());
            }
        }

        private IEnumerator PauseAfterHalfASecond()
        {
            yield return new WaitForSeconds(0.5f);
            videoPlayer.Pause();
        }
    }
}
