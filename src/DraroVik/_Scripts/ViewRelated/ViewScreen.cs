/*
 * A screen that hides its elements by scaling them to zero; when shown, it restarts each element's
 * "screenShow" tween and sends ResumeGame after resumeAfter seconds.
 */
using System.Collections.Generic;
using DG.Tweening;
using DraroVik._Scripts.ControllerRelated;
using Telvatra.Engine.Core.GameElementRelated;
using UnityEngine;
using MEC;
using Telvatra.Engine.Editable.NotificationRelated;

namespace DraroVik._Scripts.ViewRelated
{
    public class ViewScreen : GameElement
    {
        public            ScreenType    screenType;
        public            GameObject[]  elements;
        public            float         resumeAfter;
        
        public void HideElements()
        {
            for (var i = 0; i < elements.Length; i++)
            {
                elements[i].transform.localScale = Vector3.zero;
            }
        }
        
        public void ShowElements()
        {
            // The resume coroutine runs alongside the tweens, so resumeAfter is counted from the
            // moment ShowElements is called.
            Timing.RunCoroutine(ResumeGame());
            for (var i = 0; i < elements.Length; i++)
            {
                DOTween.Restart(elements[i], "screenShow");
            }
        }
        
        private IEnumerator<float> ResumeGame()
        {
            yield return Timing.WaitForSeconds(resumeAfter);
            App.GetNotificationCenter().Notify(Notification.ResumeGame, null);
        }
    }
}
