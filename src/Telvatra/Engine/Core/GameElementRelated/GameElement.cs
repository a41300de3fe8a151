using Telvatra.Engine.Core.Utilities;
using UnityEngine;

namespace Telvatra.Engine.Core.GameElementRelated
{
    /// <summary>
    /// Base of every element of the scene; gives it the scene's App.
    /// </summary>
    public class GameElement : MonoBehaviour
    {
        private App app;

        public App App
        {
            get
            {
                if (app == null)
                {
                    app = FindObjectOfType<App>();
                }

                return app;
            }
        }
    }
}
