// Stand-in for the LabCave store (billing): purchases finish unpaid unless a test sets Paid.
using System.Collections.Generic;

namespace LabCave;

/// <summary>The store that the game prices and buys products through.</summary>
public static class Bridge
{
    public static readonly Dictionary<string, string> Listing = new();
    public static readonly List<string> Bought = new();
    public static bool Paid;

    public static string getProductLocalizedPrice(string id) => Listing.GetValueOrDefault(id, "");
    public static void buyProduct(string id)
    {
        Bought.Add(id);
        AppEventHandler.Instance.TransactionFinished(Paid);
    }
}
