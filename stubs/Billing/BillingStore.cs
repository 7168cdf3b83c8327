// Stand-in for the app store's in-app billing: connects with the products in its catalog and answers every purchase unpaid unless a test says otherwise.
using System;
using System.Collections.Generic;
using System.IO;

public static class BillingStore
{
    private static Dictionary<string, string> s_prices = new Dictionary<string, string>();
    private static bool s_answerPaid;

    // The catalog copied beside the build: lines of productId,priceText.
    private static string CatalogPath
    {
        get { return Path.Combine(AppContext.BaseDirectory, "Billing", "catalog.txt"); }
    }

    public static void Connect(List<string> productIds, Action<bool> onConnected)
    {
        Dictionary<string, string> catalog = ReadCatalog();
        if (catalog == null)
        {
            onConnected(false);
            return;
        }

        foreach (string productId in productIds)
        {
            string price;
            if (catalog.TryGetValue(productId, out price))
            {
                s_prices[productId] = price;
            }
        }
        onConnected(true);
    }

    public static string GetPrice(string productId)
    {
        string price;
        return s_prices.TryGetValue(productId, out price) ? price : string.Empty;
    }

    public static void Purchase(string productId, Action<bool> onResult)
    {
        Console.WriteLine("Store: purchase of " + productId + (s_answerPaid ? " paid" : " not paid"));
        onResult(s_answerPaid);
    }

    // Only a test calls this: it makes the next purchases answer paid (true) or unpaid (false).
    public static void AnswerPaidForTest(bool paid)
    {
        s_answerPaid = paid;
    }

    private static Dictionary<string, string> ReadCatalog()
    {
        if (!File.Exists(CatalogPath))
        {
            return null;
        }

        Dictionary<string, string> catalog = new Dictionary<string, string>();
        foreach (string rawLine in File.ReadAllLines(CatalogPath))
        {
            string line = rawLine.Trim();
            int comma = line.IndexOf(',');
            if (line.Length == 0 || line.StartsWith("#") || comma <= 0)
            {
                continue;
            }
            catalog[line.Substring(0, comma).Trim()] = line.Substring(comma + 1).Trim();
        }
        return catalog;
    }
}
