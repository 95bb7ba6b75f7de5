using System;

/// <summary>
/// Hands the store's finished transactions on to the game.
/// </summary>
public class AppEventHandler
{
    public static readonly AppEventHandler Instance = new();

    public event Action<bool> OnTransactionFinished;

    public void TransactionFinished(bool succeded)
    {
        OnTransactionFinished?.Invoke(succeded);
    }
}
