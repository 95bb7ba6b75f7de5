/// <summary>
/// The player's shop state: buying, and the starter pack unlocked.
/// </summary>
public class ShopCharacter
{
    public static readonly ShopCharacter Instance = new();

    public bool buying;

    bool starterPackUnlocked;

    ShopCharacter()
    {
        AppEventHandler.Instance.OnTransactionFinished += onTransactionFinished;
    }
    public bool IsStarterPackUnlocked()
    {
        return starterPackUnlocked;
    }
    void onTransactionFinished(bool succeded)
    {
        starterPackUnlocked |= succeded && buying;
        buying = false;
    }
}
