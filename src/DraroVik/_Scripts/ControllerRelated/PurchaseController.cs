/*
 * Connects store purchase requests to the IAP manager. Start initialises the manager. Each
 * purchase notification maps to one product name, and a loading overlay is shown while the store
 * operation runs and hidden again in the callbacks. On a successful buy the product is recorded as
 * an integer index in the level data's coinAdd, and PurchaseSuccessful is broadcast so
 * MainController can grant coins, hints or ad removal. Restores use a separate callback, plus a
 * resume check that hides the overlay.
 */
using Telvatra.Engine.Core.ControllerRelated;
using Telvatra.Engine.Core.NotificationRelated;
using Telvatra.Engine.Editable.NotificationRelated;
using UnityEngine;

namespace DraroVik._Scripts.ControllerRelated
{
    public class PurchaseController : Controller
    {
        private void Start()
        {
            // On success nothing more is done. On failure the message is only logged, and later
            // purchase notifications still call BuyProduct.
            IAPManager.Instance.InitializeIAPManager(InitializeResultCallback);
        }

        private void InitializeResultCallback(IAPOperationStatus status, string message, System.Collections.Generic.List<StoreProduct> shopProducts)
        {
            if (status != IAPOperationStatus.Success)
            {
                UnityEngine.Debug.Log("Error occurred " + message);
            }
        }

        public override void OnNotificationReceived(Notification notification, NotificationParam param = null)
        {
            switch (notification)
            {
                // Every case shows the loading overlay before reaching the store, so each path
                // relies on a callback or the resume check to call StopBuying.
                case Notification.Coins1:
                    StartBuying();
                    IAPManager.Instance.BuyProduct(ShopProductNames.c1, ProductBoughtCallback);
                    break;
                case Notification.Coins2:
                    StartBuying();
                    IAPManager.Instance.BuyProduct(ShopProductNames.c2, ProductBoughtCallback);
                    break;
                case Notification.Coins3:
                    StartBuying();
                    IAPManager.Instance.BuyProduct(ShopProductNames.c3, ProductBoughtCallback);
                    break;
                case Notification.Coins4:
                    StartBuying();
                    IAPManager.Instance.BuyProduct(ShopProductNames.c4, ProductBoughtCallback);
                    break;
                case Notification.Coins5:
                    StartBuying();
                    IAPManager.Instance.BuyProduct(ShopProductNames.c5, ProductBoughtCallback);
                    break;
                case Notification.Coins6:
                    StartBuying();
                    IAPManager.Instance.BuyProduct(ShopProductNames.c6, ProductBoughtCallback);
                    break;
                case Notification.Pack1:
                    StartBuying();
                    IAPManager.Instance.BuyProduct(ShopProductNames.p1, ProductBoughtCallback);
                    break;
                case Notification.Pack2:
                    StartBuying();
                    IAPManager.Instance.BuyProduct(ShopProductNames.p2, ProductBoughtCallback);
                    break;
                case Notification.RemoveAd:
                    StartBuying();
                    IAPManager.Instance.BuyProduct(ShopProductNames.removead, ProductBoughtCallback);
                    break;
                case Notification.RestorePurchase:
                    StartBuying();
                    // Marks a restore in progress so that OnApplicationPause can hide the overlay
                    // when the app resumes, even if ProductRestoredCallback has not run.
                    App.GetLevelData().isFromRestore = true;
                    IAPManager.Instance.RestorePurchases(ProductRestoredCallback);
                    break;
            }
        }

        /// <summary>
        /// Each product name maps to the index that MainController.EvaluatePurchased switches on,
        /// so the two must stay in step. For example, "c4" maps to 3, which adds 1000 coins. A
        /// product name matching no branch leaves coinAdd as it was, but PurchaseSuccessful is
        /// still sent.
        /// </summary>
        void ProductBoughtCallback(IAPOperationStatus status, string message, StoreProduct product)
        {
            // Store Pay success event will be received here after you've completed the payment process.
            if (status == IAPOperationStatus.Success)
            {
                if (product.productName == "c1")
                {
                    App.GetLevelData().coinAdd = 0;
                }
                else if (product.productName == "c2")
                {
                    App.GetLevelData().coinAdd = 1;
                }
                else if (product.productName == "c3")
                {
                    App.GetLevelData().coinAdd = 2;
                }
                else if (product.productName == "c4")
                {
                    App.GetLevelData().coinAdd = 3;
                }
                else if (product.productName == "c5")
                {
                    App.GetLevelData().coinAdd = 4;
                }
                else if (product.productName == "c6")
                {
                    App.GetLevelData().coinAdd = 5;
                }
                else if (product.productName == "p1")
                {
                    App.GetLevelData().coinAdd = 6;
                }
                else if (product.productName == "p2")
                {
                    App.GetLevelData().coinAdd = 7;
                }
                else if (product.productName == "removead")
                {
                    App.GetLevelData().coinAdd = 8;
                }

                App.GetNotificationCenter().Notify(Notification.PurchaseSuccessful);
            }

            // Runs whether or not the purchase succeeded, so the overlay is also hidden after a
            // failure.
            StopBuying();
        }

        private void OnApplicationPause(bool isPaused)
        {
            // Acts only on resume (isPaused false) while a restore is flagged. The flag is cleared
            // first, so later resumes leave the overlay alone.
            if (!isPaused && App.GetLevelData().isFromRestore)
            {
                App.GetLevelData().isFromRestore = false;
                StopBuying();
            }
        }

        private void StartBuying()
        {
            App.GetNotificationCenter().Notify(Notification.ShowLoading);
        }

        private void StopBuying()
        {
            App.GetNotificationCenter().Notify(Notification.HideLoading);
        }

        /// <summary>
        /// A successful restore broadcasts RestorePurchaseSuccessful, which MainController handles
        /// by turning ads off and showing a popup. Failures are only logged.
        /// </summary>
        void ProductRestoredCallback(IAPOperationStatus status, string message, StoreProduct product)
        {
            Debug.Log("ProductRestoreCallback");
            Debug.Log("restore status = " + status.ToString());
            if (status == IAPOperationStatus.Success)
            {
                App.GetNotificationCenter().Notify(Notification.RestorePurchaseSuccessful);
            }
            else
            {
                Debug.Log("Buy product failed: " + message);
            }

            // The overlay is hidden for both outcomes.
            StopBuying();
        }
    }
}
