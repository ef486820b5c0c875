using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    UIManager ui;
    Shop shop;
    GameObject button;

    void BuildShop(int coins)
    {
        Host.Build(() =>
        {
            ui = MakeUIManager();
            shop = Add<Shop>("Shop", ui.Shop);
            shop.bloodLevel = Markers(5);
            shop.speedLevel = Markers(5);
            shop.magnetLevel = Markers(5);
            shop.mineLevel = Markers(5);
            shop.shieldLevel = Markers(5);
            shop.fireLevel = Markers(5);
            shop.playcoin = Add<UILabel>("coins");
            shop.buyLabe1 = Add<UILabel>("missiles");
            shop.buyLabe2 = Add<UILabel>("shields");
            shop.shops = Panel("shops");
            shop.banks = Panel("banks", false);
            button = Panel("button");
        });
        UIManager.playCoins = coins;
        Host.Step();
        ui.SendMessage("ShowShop", 0);
        Host.Step();
    }

    [Fact]
    public void AnUpgradeIsPaidLitAndSavedAndClosingResumesPlayThroughThePrompt()
    {
        BuildShop(1500);
        Assert.Equal(UIManager.GameState.Shop, UIManager.gameState);
        shop.gameObject.SendMessage("buy3", button);
        Assert.Equal(1, UIManager.bloodLevel);
        Assert.True(shop.bloodLevel[0].activeSelf);
        Assert.False(shop.bloodLevel[1].activeSelf);
        Assert.Equal(0, UIManager.playCoins);
        Assert.Equal(1, PlayerPrefs.GetInt("bloodLevel"));
        Assert.Equal(0, PlayerPrefs.GetInt("playcoins"));

        ui.CloseShop();
        Assert.False(ui.Shop.activeSelf);
        Assert.True(ui.propmpt.activeSelf);
        Host.Run(1.5f);
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        Assert.False(ui.propmpt.activeSelf);
        Assert.True(ui.GameScene.activeSelf);
    }

    [Fact]
    public void ShortOfCoinsTheBankOpensAndAtTheCapNothingHappens()
    {
        BuildShop(1499);
        shop.gameObject.SendMessage("buy8", button);
        Assert.Equal(0, UIManager.firePowerLevel);
        Assert.Equal(1499, UIManager.playCoins);
        Assert.True(shop.banks.activeSelf);
        Assert.False(shop.shops.activeSelf);
        shop.gameObject.SendMessage("bankback", button);
        Assert.True(shop.shops.activeSelf);
        Assert.False(shop.banks.activeSelf);

        UIManager.mineLevel = 5;
        UIManager.playCoins = 9000;
        shop.gameObject.SendMessage("buy6", button);
        Assert.Equal(5, UIManager.mineLevel);
        Assert.Equal(9000, UIManager.playCoins);
        Assert.True(shop.shops.activeSelf);
    }

    [Fact]
    public void AMissileOrShieldHasNoCapAndCountsThisVisitsBuys()
    {
        BuildShop(4500);
        shop.gameObject.SendMessage("buy1", button);
        shop.gameObject.SendMessage("buy1", button);
        shop.gameObject.SendMessage("buy2", button);
        Host.Step();
        Assert.Equal(4, UIManager.missileCount);
        Assert.Equal(3, UIManager.shieldCount);
        Assert.Equal(0, UIManager.playCoins);
        Assert.Equal("2", shop.buyLabe1.text);
        Assert.Equal("1", shop.buyLabe2.text);
        Assert.Equal(4, PlayerPrefs.GetInt("missileCount"));
    }
}
