/*
 * Saves and restores the shared level data in response to notifications. SaveGame turns the data
 * into a string and writes it through FileIO. LoadGame reads the stored file back, or, when no
 * file exists, resets the data and writes a fresh save. Either way LoadGame ends by broadcasting
 * GameLoaded, which start-up waits on before showing any menu.
 */
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using Telvatra.Utilities.Scripts;
using UnityEngine;

namespace DraroVik._Scripts.ControllerRelated
{
    public class DataController : Controller
    {
        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                case Notification.LoadGame:
                    LoadGame();
                    break;

                case Notification.SaveGame:
                    SaveGame();
                    break;
            }
        }

        private void SaveGame()
        {
            string data = App.GetLevelData().GetDataInString();
            FileIO.WriteData(data);
        }

        private void LoadGame()
        {
            if (FileIO.FileExists())
            {
                LoadData();
            }
            else
            {
                Debug.Log("File does not exist");
                // Resetting before saving makes the first file written on a fresh install hold the
                // default values.
                ResetData();
                SaveGame();
            }

            App.GetNotificationCenter().Notify(Notification.GameLoaded);
        }

        private void LoadData()
        {
            string data = FileIO.ReadData();
            App.GetLevelData().SetData(data);
        }

        private void ResetData()
        {
            App.GetLevelData().ResetData();
        }
    }
}
