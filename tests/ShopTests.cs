/*
 * Drives the shop screen from a menu scene and checks purchases, their limits and closing the
 * shop. OpenShop builds the menu, seeds the static coin balance, lets one frame run, then sends
 * ShowShop and steps again. Each test then presses named shop buttons and reads the static
 * UIManager and Shop fields, the shop's panels and indicators, and the saved PlayerPrefs. These
 * values are static and survive between tests, so each test sets the balance and levels it depends
 * on.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    UIManager ui;
    Shop shop;

    /// <summary>
    /// Sets the coin balance before ShowShop is sent, so the shop opens with that amount.
    /// </summary>
    void OpenShop(int coins)
    {
        ui = MenuManager();
        shop = ui.Shop.GetComponent<Shop>();
        UIManager.playCoins = coins;
        Host.Step();
        ui.SendMessage("ShowShop", 0);
        Host.Step();
    }

    [Fact]
    public void AnUpgradeIsPaidLitAndSavedAndClosingResumesPlayThroughThePrompt()
    {
        // With 1500 coins, one buy3 press spends the whole balance: 1500 - 1500 = 0.
        OpenShop(1500);
        Assert.Equal(UIManager.GameState.Shop, UIManager.gameState);
        Press(shop.gameObject, "buy3");
        // Level 1 lights only the first bloodLevel indicator; the second stays off.
        Assert.Equal(1, UIManager.bloodLevel);
        Assert.True(shop.bloodLevel[0].activeSelf);
        Assert.False(shop.bloodLevel[1].activeSelf);
        Assert.Equal(0, UIManager.playCoins);
        Assert.Equal(1, PlayerPrefs.GetInt("bloodLevel"));
        Assert.Equal(0, PlayerPrefs.GetInt("playcoins"));

        // Closing the shop shows the prompt first, and play resumes only after the prompt's delay,
        // here covered by 3.5 seconds.
        ui.CloseShop();
        Assert.False(ui.Shop.activeSelf);
        Assert.True(ui.propmpt.activeSelf);
        Host.Run(3.5f);
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        Assert.False(ui.propmpt.activeSelf);
        Assert.True(ui.GameScene.activeSelf);
    }

    [Fact]
    public void ShortOfCoinsTheBankOpensAndAtTheCapNothingHappens()
    {
        // 1499 coins is not enough for buy8, so no level is bought, no coins are spent and the
        // bank panel replaces the shop panel.
        OpenShop(1499);
        Press(shop.gameObject, "buy8");
        Assert.Equal(0, UIManager.firePowerLevel);
        Assert.Equal(1499, UIManager.playCoins);
        Assert.True(shop.banks.activeSelf);
        Assert.False(shop.shops.activeSelf);
        Press(shop.gameObject, "bankback");
        Assert.True(shop.shops.activeSelf);
        Assert.False(shop.banks.activeSelf);

        // With mineLevel at 5, buy6 changes nothing even with 9000 coins, so 5 is the cap and no
        // panel switch happens.
        UIManager.mineLevel = 5;
        UIManager.playCoins = 9000;
        Press(shop.gameObject, "buy6");
        Assert.Equal(5, UIManager.mineLevel);
        Assert.Equal(9000, UIManager.playCoins);
        Assert.True(shop.shops.activeSelf);
    }

    [Fact]
    public void AMissileOrShieldHasNoCapAndCountsThisVisitsBuys()
    {
        // Two missile buys and one shield buy spend all 4500 coins.
        OpenShop(4500);
        Press(shop.gameObject, "buy1");
        Press(shop.gameObject, "buy1");
        Press(shop.gameObject, "buy2");
        // An extra step lets the buy-count labels refresh before they are read.
        Host.Step();
        Assert.Equal(4, UIManager.missileCount);
        Assert.Equal(3, UIManager.shieldCount);
        Assert.Equal(0, UIManager.playCoins);
        // The labels count buys made during this visit, not the totals held.
        Assert.Equal("2", shop.buyLabe1.text);
        Assert.Equal("1", shop.buyLabe2.text);
        Assert.Equal(4, PlayerPrefs.GetInt("missileCount"));
    }
}
