/*
 * Fills the shop's pack banner with localized prices and item counts, and starts purchases from
 * its buttons. On enable, once the pattern system has finished loading, it shows either the
 * starter pack or the boost pack, depending on whether the starter pack is already unlocked, and
 * then writes prices and amounts into the labels. The starter pack's price and purchase use one of
 * two product ids, chosen by whether the limited-time offer has expired. Its shown amounts always
 * come from the regular starter pack definition. A click subscribes to the transaction-finished
 * event, and after a successful purchase the handler swaps the starter banner for the boost banner
 * and then unsubscribes.
 */
using Purchases;
using UnityEngine;

public class ShopBoostBannerController : MonoBehaviour 
{
    [SerializeField]
    UILabel starterPackPrice;
    [SerializeField]
    UILabel boostPackPrice;

    [SerializeField]
    UILabel starterPackImpulsesAmount;
    [SerializeField]
    UILabel starterPackShieldsAmount;
    [SerializeField]
    UILabel starterPackMultipliersAmount;
    [SerializeField]
    UILabel starterPackCoinsAmount;
    [SerializeField]
    UILabel starterPackBucksAmount;

    [SerializeField]
    UILabel boostPackImpulsesAmount;
    [SerializeField]
    UILabel boostPackShieldsAmount;
    [SerializeField]
    UILabel boostPackMultipliersAmount;
    [SerializeField]
    UILabel boostPackCoinsAmount;
    [SerializeField]
    UILabel boostPackBucksAmount;

    [SerializeField]
    GameObject starterPack;
    [SerializeField]
    GameObject boostPack;

    [SerializeField]
    TimerOfferController starterLimitedOfferController;

    void OnEnable()
    {
        // Until loading is complete the labels and banner visibility are left as they were.
        if (PatternSystem.instance != null && PatternSystem.instance.GetLoadingComplete())
        {
            // Exactly one of the two banners is active, driven by the same unlock check.
            starterPack.SetActive(!ShopCharacter.Instance.IsStarterPackUnlocked());
            boostPack.SetActive(ShopCharacter.Instance.IsStarterPackUnlocked());
            setPrices();
            setStarterPackAmounts();
            setBoostPackAmounts();
        }
    }

    void setPrices()
    {
        // The id choice matches OnStarterPackClicked, so the shown price belongs to the product
        // that is bought.
        starterPackPrice.text = LabCave.Bridge.getProductLocalizedPrice(starterLimitedOfferController.OfferHasExpired()? "com.om.killers.creed.soldiers.starterpack" : "com.om.killers.creed.soldiers.starterpackoffer");  
        boostPackPrice.text = LabCave.Bridge.getProductLocalizedPrice("com.om.killers.creed.soldiers.boostpack");  
    }
    void setStarterPackAmounts()
    {
        Pack pack = PurchasesManager.Instance.GetPackWithId("com.om.killers.creed.soldiers.starterpack");
        // Each label shows "X" followed by the count; for example, 3 impulses shows "X3".
        starterPackImpulsesAmount.text = "X" + pack.ImpulsesAmount;
        starterPackShieldsAmount.text = "X" + pack.ShieldsAmount;
        starterPackMultipliersAmount.text = "X" + pack.MultipliersAmount;
        starterPackBucksAmount.text = "X" + pack.BucksAmount;
        starterPackCoinsAmount.text = "X" + pack.CoinsAmount;
    }
    void setBoostPackAmounts()
    {
        Pack pack = PurchasesManager.Instance.GetPackWithId("com.om.killers.creed.soldiers.boostpack");
        boostPackImpulsesAmount.text = "X" + pack.ImpulsesAmount;
        boostPackShieldsAmount.text = "X" + pack.ShieldsAmount;
        boostPackMultipliersAmount.text = "X" + pack.MultipliersAmount;
        boostPackBucksAmount.text = "X" + pack.BucksAmount;
        boostPackCoinsAmount.text = "X" + pack.CoinsAmount;
    }


    public void OnStarterPackClicked()
    {
        buyPack(starterLimitedOfferController.OfferHasExpired() ? "com.om.killers.creed.soldiers.starterpack" : "com.om.killers.creed.soldiers.starterpackoffer");   
    }
    public void OnBoostPackClicked()
    {
        buyPack("com.om.killers.creed.soldiers.boostpack");
    }
    void buyPack(string packId)
    {
        // onTransactionFinished removes itself when it runs.
        AppEventHandler.Instance.OnTransactionFinished += onTransactionFinished;
        if (PatternSystem.instance.GetLoadingComplete())
        {
            ShopCharacter.Instance.buying = true;
            LabCave.Bridge.buyProduct(packId);   
        }
    }
	void onTransactionFinished(bool succeded)
	{
        // A boost purchase leaves the banners unchanged, because the starter banner is already
        // hidden.
        if(succeded && starterPack.activeSelf)
        {
            starterPack.SetActive(false);
            boostPack.SetActive(true);   
        }
        // The handler unsubscribes whether the purchase succeeded or failed.
        AppEventHandler.Instance.OnTransactionFinished -= onTransactionFinished;
	}
}
