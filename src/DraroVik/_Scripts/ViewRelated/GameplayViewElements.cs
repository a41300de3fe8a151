/*
 * Makes the listed gameplay buttons usable only after the tutorial is over, and checks again on
 * GameLoaded and on each DataChanged.
 */
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using UnityEngine;
using UnityEngine.UI;

namespace DraroVik._Scripts.ViewRelated
{
	public class GameplayViewElements : Controller
    {
		[SerializeField]
		private Button[] buttons;

		public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
		{
			switch (notification)
			{
				case Notification.GameLoaded:
					EvaluateAndEnableDisableButtons();
					break;
				case Notification.DataChanged:
					EvaluateAndEnableDisableButtons();
					break;
			}
		}

		/// <summary>
		/// Every button follows the same flag: all are interactable once isTutorialOver is true,
		/// and none before that.
		/// </summary>
		private void EvaluateAndEnableDisableButtons()
		{
			bool isTutorialOver = App.GetLevelData().isTutorialOver;
			for (int i = 0; i < buttons.Length; i++)
			{
				if (isTutorialOver)
				{
					buttons[i].interactable = true;
				}
				else
				{
					buttons[i].interactable = false;
				}
			}
		}
	}
}
