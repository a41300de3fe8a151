/*
 * Plays the correct-answer feedback: the letter object and particle effect are cleared when level
 * data becomes ready and replayed each time a level is played.
 */
using DG.Tweening;
using DraroVik._Scripts.ModelRelated;
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using Telvatra.Utilities.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace DraroVik._Scripts.ViewRelated
{
    public class ShowCorrect : Controller
    {
        [SerializeField] private GameObject    correctLetter;
        [SerializeField] private ParticleSystem correctParticles;

        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                case Notification.LevelDataReady:
                    correctLetter.Hide();
                    correctParticles.Stop();
                    break;
                
                case Notification.LevelPlayed:
                    // Alpha and scale are reset before the "answeredCorrect" tween restarts, so
                    // every play starts from full opacity and unit scale, whatever state the last
                    // run left them in.
                    var color = correctLetter.GetComponent<Text>().color;
                    correctLetter.GetComponent<Text>().color = new Color(color.r, color.g, color.b, 1);
                    correctLetter.transform.localScale       = Vector3.one;
                    correctLetter.Show();
                    DOTween.Restart(correctLetter, "answeredCorrect");
                    // Stopping before Play restarts the effect even if the previous one is still
                    // running.
                    correctParticles.Stop();
                    correctParticles.Play();
                    break;
            }
        }
    }
}
