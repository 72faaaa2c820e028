/*
 * Drives the shop scene with currency seeded in PlayerPrefs. Skins, boost upgrades and bonus items
 * are bought or refused according to the balance, a rewarded video and paid purchases credit
 * currency, and TryBuy is checked at its boundary. Soft and Hard read balances straight from
 * PlayerPrefs, so each assertion sees what the shop saved. OpenShop has to run before any shop
 * click because it sets both balances and then opens the scene.
 */
using ElnoLia;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    private static int Soft => PlayerPrefs.GetInt(Prefs.SoftCurrency);
    private static int Hard => PlayerPrefs.GetInt(Prefs.HardCurrency);

    /// <summary>
    /// Hard defaults to 0, so tests seed only the soft balance when diamonds play no part.
    /// </summary>
    private static void OpenShop(int soft, int hard = 0)
    {
        PlayerPrefs.SetInt(Prefs.SoftCurrency, soft);
        PlayerPrefs.SetInt(Prefs.HardCurrency, hard);
        Do("click Shop");
    }

    [Fact]
    public void SkinsAreBoughtWithEnoughCurrencyUsedAndSaved()
    {
        // Starting from 600, skin 2 costs 500 and leaves 100. It becomes Used, skin 1 drops to
        // Use, and the stored zero-based index is 1.
        OpenShop(600);
        Assert.Equal("Used", Text("SkinButtonText", 1));
        Do("click SkinItem 2");
        Assert.Equal(100, Soft);
        Assert.Equal("Used", Text("SkinButtonText", 2));
        Assert.Equal("Use", Text("SkinButtonText", 1));
        Assert.Equal(1, PlayerPrefs.GetInt(Prefs.UsedSkin));
        // Skin 3 at 1000 is refused with 100 left, and its button still shows the price.
        Do("click SkinItem 3");
        Assert.Equal(100, Soft);
        Assert.Equal("1000", Text("SkinButtonText", 3));
        // Choosing an owned skin costs nothing and stores index 0.
        Do("click SkinItem 1");
        Assert.Equal(100, Soft);
        Assert.Equal(0, PlayerPrefs.GetInt(Prefs.UsedSkin));
        Animation used = Host.Find<Animation>("SkinModel0");
        // Opening the skins tab restarts the used skin's stopped animation.
        used.Stop();
        Do("click SkinsTab");
        Assert.True(used.isPlaying);
        // After reopening, skin 2 is still owned but no longer in use.
        Host.Open();
        Do("click Shop");
        Assert.Equal("Use", Text("SkinButtonText", 2));
    }

    [Fact]
    public void BoostsUpgradeForPearlsUpToFive()
    {
        // Slot 0 at level 0 costs 1000 to reach level 1 (20000 to 19000), and the next price shown
        // is 2000. Slot 2 at level 4 costs 16000 (19000 to 3000) to reach the cap of 5, after
        // which its upgrade button is gone.
        PlayerPrefs.SetInt(Prefs.BoostUpPre + "2", 4);
        OpenShop(20000);
        Do("click Upgrade 1");
        Assert.Equal(19000, Soft);
        Assert.True(Host.Find<UnityEngine.UI.Toggle>("Level1").isOn);
        Assert.Equal("2000", Text("BoostPrice", 1));
        Assert.Equal("Increase the duration to 5 sec", Text("BoostDescription", 1));
        Assert.Equal(1, PlayerPrefs.GetInt(Prefs.BoostUpPre + "0"));
        Do("click Upgrade 3");
        Assert.Equal(3000, Soft);
        Assert.Equal(5, PlayerPrefs.GetInt(Prefs.BoostUpPre + "2"));
        Assert.Null(Host.Find<UnityEngine.UI.Button>("Upgrade", 3));
    }

    [Fact]
    public void UpgradesAreRefusedWhenShortAndTheCapHidesThePrice()
    {
        PlayerPrefs.SetInt(Prefs.BoostUpPre + "1", 5);
        // A balance of 999 is below the 1000 price, so the upgrade is refused and nothing changes.
        // Slot 1, already at 5, shows no button.
        OpenShop(999);
        Assert.Null(Host.Find<UnityEngine.UI.Button>("Upgrade", 3));
        Do("click Upgrade 1");
        Assert.Equal(999, Soft);
        Assert.Equal(0, PlayerPrefs.GetInt(Prefs.BoostUpPre + "0"));
        Assert.Equal("1000", Text("BoostPrice", 1));
    }

    [Fact]
    public void BonusItemsAreBoughtSelectedAndUsedByTheNextRun()
    {
        OpenShop(1500);
        // Shield is selected by default. Buying Boost for 1000 selects it instead.
        Assert.Equal("SELECTED", Text("SelectedShield"));
        Do("click BuyBoost");
        Assert.Equal(500, Soft);
        Assert.Equal("SELECTED", Text("SelectedBoost"));
        Assert.Equal("SELECT", Text("SelectedShield"));
        // Turbo is refused with 500 left, and its buy button stays visible.
        Do("click BuyTurbo");
        Assert.Equal(500, Soft);
        Assert.True(Shown("BuyTurbo"));
        // The stored choice becomes the Boost value, and the next run uses it: eleven coins fill
        // the radial and fire the boost.
        Do("click SelectShield", "click SelectBoost");
        Assert.Equal((int)BoostBonusEnum.Boost, PlayerPrefs.GetInt(Prefs.BoostBUsed));
        Do("click Back");
        StartRun();
        for (int i = 0; i < 11; i++) ScoreManager.AddCoin();
        Assert.True(GameVariables.Boost);
    }

    [Fact]
    public void RewardedVideoCreditsOneDiamondThroughThePopup()
    {
        OpenShop(0, 2);
        Do("click Video");
        // Two diamonds plus one from the video give 3, shown in the header and the popup, with one
        // analytics event.
        Assert.Equal(3, Hard);
        Assert.Equal("3", Text("Diamonds"));
        Assert.Equal("+1 Diamonds", Text("PopupAmount"));
        Assert.Equal(1, Printed("Analytics: SeeVideo type=1, location=0"));
        Do("click ClosePopup");
        Assert.False(Shown("PopupPanel"));
    }

    [Fact]
    public void UnpaidPurchasesCreditNothing()
    {
        OpenShop(0);
        Do("click Diamonds1", "click Diamonds2", "click Pearl1", "click Pearl2");
        // Each unanswered purchase logs a failure, and none credits either balance.
        Assert.Equal(4, Printed("purchase Failed"));
        Assert.Equal(0, Soft + Hard);
        Assert.False(Shown("PopupPanel"));
    }

    [Fact]
    public void PaidPurchasesCreditTheirAmounts()
    {
        OpenShop(0);
        // Diamonds1 gives 10 and Diamonds2 adds 30 (total 40). Pearl1 gives 5000 and Pearl2 adds
        // 12500 (total 17500).
        UM_InAppPurchaseManager.Instance.AnswerPaid(Purchases.Diamonds1);
        Assert.Equal(10, Hard);
        UM_InAppPurchaseManager.Instance.AnswerPaid(Purchases.Diamonds2);
        Assert.Equal(40, Hard);
        UM_InAppPurchaseManager.Instance.AnswerPaid(Purchases.Pearl1);
        Assert.Equal(5000, Soft);
        UM_InAppPurchaseManager.Instance.AnswerPaid(Purchases.Pearl2);
        Assert.Equal(17500, Soft);
        Assert.Equal("17500", Text("Coins"));
        Assert.Equal(4, Printed("Analytics: Transaction"));
    }

    [Fact]
    public void BackOpensTheMenu()
    {
        Do("click Shop", "click Back");
        Assert.Equal(Scenes.Menu, Scene);
    }

    [Fact]
    public void TryBuyAllowsTheWholeBalanceAndNoMore()
    {
        // A balance equal to the price is allowed. With 5 diamonds, 6 fails and 5 succeeds,
        // leaving 0. With 100 soft, 101 fails and a Pearl price of 100 succeeds, leaving 0 on the
        // soft balance and the Coins label.
        OpenShop(100, 5);
        CurrencyMenuController shop = CurrencyMenuController.Instance;
        Assert.False(shop.TryBuy(CurrencyType.Diamonds, 6));
        Assert.True(shop.TryBuy(CurrencyType.Diamonds, 5));
        Assert.Equal(0, Hard);
        Assert.False(shop.TryBuy(CurrencyType.Coins, 101));
        Assert.True(shop.TryBuy(CurrencyType.Pearl, 100));
        Assert.Equal(0, Soft);
        Assert.Equal("0", Text("Coins"));
    }
}
