using System;

namespace Purchases;

/// <summary>
/// The game's table of store packs and what each one gives.
/// </summary>
public class PurchasesManager
{
    public static readonly PurchasesManager Instance = new();

    readonly Pack[] packs =
    {
        new Pack("com.om.killers.creed.soldiers.starterpack", 3, 2, 1, 1500, 15),
        new Pack("com.om.killers.creed.soldiers.boostpack", 6, 5, 4, 3000, 30),
    };

    public Pack GetPackWithId(string id)
    {
        return Array.Find(packs, pack => pack.Id == id);
    }
}

/// <summary>
/// A store pack and how many of each item it gives.
/// </summary>
public record Pack(string Id, int ImpulsesAmount, int ShieldsAmount, int MultipliersAmount, int CoinsAmount, int BucksAmount);
