/*
 * Xunit facts that drive the viewer and banner through Program's helpers and check the model's
 * yaw, the label text and the store's bought list. Objects from earlier facts keep updating in
 * later Frames calls, and Bridge's fields are static.
 */
using LabCave;
using UnityEngine;
using Xunit;
using static Program;

/// <summary>The model viewer's and the shop banner's jobs.</summary>
public class JobTests
{
    static float yaw(CircularScroll scroll) => scroll.SelectedObject.transform.localEulerAngles.y;

    [Fact]
    public void EnableTakesTheSelectedModel()
    {
        var (viewer, scroll) = BuildViewer();
        // The scroll's collider starts on, so this swipe right moves the selection from index 0 to
        // (0 + 2) % 3 = 2.
        Drag(scroll, 20);
        viewer.Enable();
        Drag(scroll, 20);
        Drag(viewer, 20);
        Assert.Same(Get<GameObject[]>(scroll, "objects")[2], scroll.SelectedObject);
        Assert.Equal(340.667, yaw(scroll), 3);
    }

    [Fact]
    public void DragTurnsTheYawWithinACircle()
    {
        var (viewer, scroll) = BuildViewer();
        viewer.Enable();
        Drag(viewer, 20, -60);
        Assert.Equal(48, yaw(scroll), 3);
    }

    [Fact]
    public void ReleaseCoastsUntilADragStarts()
    {
        var (viewer, scroll) = BuildViewer();
        viewer.Enable();
        Drag(viewer, -20);
        Frames(30);
        Drag(viewer, -20);
        viewer.gameObject.SendMessage("OnDragStart");
        Frames(1);
        Assert.Equal(64.791, yaw(scroll), 3);
    }

    [Fact]
    public void DisableEasesBackThenAutoRotates()
    {
        var (viewer, scroll) = BuildViewer();
        scroll.SetAutoRotationTo(false);
        scroll.SelectedObject.transform.localEulerAngles = new Vector3 { y = 359.5f };
        viewer.Disable();
        Frames(1);
        Assert.Equal(0.5, yaw(scroll), 3);
        viewer.Enable();
        Drag(viewer, 20);
        viewer.Disable();
        Assert.True(scroll.GetComponent<BoxCollider>().enabled);
        Frames(10);
        Assert.InRange(yaw(scroll), 0, 0.5);
        Frames(35);
        Assert.InRange(yaw(scroll), 29, 35);
    }

    [Fact]
    public void BannerShowsPricesAndAmountsOnceLoaded()
    {
        var banner = BuildBanner(60);
        // No frame has run yet, so every label holds null text, which string.Join writes as empty,
        // leaving only the spaces.
        Assert.Equal("", Labels(banner).Trim());
        Frames(1);
        Show(banner);
        // The 60 second offer is still running, so the offer price shows. The amounts are
        // PurchasesManager's two packs in order.
        Assert.Equal("$0.99 $2.99 X3 X2 X1 X1500 X15 X6 X5 X4 X3000 X30", Labels(banner));
        // With zero seconds, offerEnd is the Awake time, so the offer has already expired.
        banner = BuildBanner(0);
        Frames(1);
        Show(banner);
        Assert.StartsWith("$1.99 ", Labels(banner));
    }

    [Fact]
    public void ClicksBuyOnceLoaded()
    {
        // Bought is static and still holds earlier tests' purchases.
        Bridge.Bought.Clear();
        var banner = BuildBanner(60);
        banner.OnBoostPackClicked();
        Frames(1);
        banner.OnStarterPackClicked();
        banner.OnBoostPackClicked();
        banner = BuildBanner(0);
        Frames(1);
        banner.OnStarterPackClicked();
        // The boost click made before the first frame left no entry.
        Assert.Equal(new[] { Offer, Boost, Starter }, Bridge.Bought);
    }

    [Fact]
    public void PaidPurchaseSwapsToTheBoostPack()
    {
        var banner = BuildBanner(60);
        var starterPack = Get<GameObject>(banner, "starterPack");
        var boostPack = Get<GameObject>(banner, "boostPack");
        Frames(1);
        banner.OnStarterPackClicked();
        // buyProduct already finished the click's transaction unpaid, which cleared
        // ShopCharacter.buying, so this success unlocks nothing.
        AppEventHandler.Instance.TransactionFinished(true);
        Assert.True(starterPack.activeSelf);
        Show(banner);
        Assert.True(starterPack.activeSelf);
        Assert.False(boostPack.activeSelf);
        Bridge.Paid = true;
        banner.OnStarterPackClicked();
        // Paid is static, so it is reset for later purchases.
        Bridge.Paid = false;
        Assert.True(boostPack.activeSelf);
        Show(banner);
        Assert.False(starterPack.activeSelf);
    }
}
