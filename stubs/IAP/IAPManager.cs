// Stand-in for the in-app purchase plug-in and its billing service. It answers unpaid: every
// purchase and restore fails, a moment of game time after the call, as a store dialog would.
// Only a test's own call can set it to paid.
using System;
using System.Collections.Generic;
using MEC;

public enum IAPOperationStatus
{
    Success,
    Fail
}

public enum ShopProductNames
{
    c1,
    c2,
    c3,
    c4,
    c5,
    c6,
    p1,
    p2,
    removead
}

public class StoreProduct
{
    public string productName;
}

public class IAPManager
{
    private const float StoreAnswerSeconds = 1.5f;

    public static IAPManager Instance { get; } = new IAPManager();

    /// <summary>
    /// Tests only: the store answers paid while this is set.
    /// </summary>
    internal bool paid;

    public void InitializeIAPManager(Action<IAPOperationStatus, string, List<StoreProduct>> callback)
    {
        List<StoreProduct> products = new List<StoreProduct>();
        foreach (ShopProductNames name in Enum.GetValues(typeof(ShopProductNames)))
        {
            products.Add(new StoreProduct { productName = name.ToString() });
        }

        callback(IAPOperationStatus.Success, string.Empty, products);
    }

    public void BuyProduct(ShopProductNames productName, Action<IAPOperationStatus, string, StoreProduct> callback)
    {
        Timing.RunCoroutine(Answer("purchase of " + productName, new StoreProduct { productName = productName.ToString() }, callback));
    }

    public void RestorePurchases(Action<IAPOperationStatus, string, StoreProduct> callback)
    {
        Timing.RunCoroutine(Answer("restore", new StoreProduct { productName = ShopProductNames.removead.ToString() }, callback));
    }

    private IEnumerator<float> Answer(string request, StoreProduct product, Action<IAPOperationStatus, string, StoreProduct> callback)
    {
        Console.WriteLine($"billing: {request} asked");
        yield return Timing.WaitForSeconds(StoreAnswerSeconds);
        Console.WriteLine($"billing: {request} {(paid ? "paid" : "not paid")}");
        callback(paid ? IAPOperationStatus.Success : IAPOperationStatus.Fail, paid ? string.Empty : "not paid", product);
    }
}
