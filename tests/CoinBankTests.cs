using UnityEngine;
using Xunit;

public class CoinBankTests : GameTest
{
    bank bankPanel;
    JoyUnitySdkDemo sdk;

    void BuildBank()
    {
        Host.Build(() =>
        {
            MakeUIManager();
            sdk = Add<JoyUnitySdkDemo>("ADManager");
            bankPanel = Add<bank>("bank");
            bankPanel.playcoin = Add<UILabel>("coins", bankPanel.gameObject);
        });
        UIManager.playCoins = 0;
    }

    [Fact]
    public void AChargeIsAnsweredUnpaidAndOnlyAPaidAnswerAddsCoins()
    {
        BuildBank();
        bankPanel.gameObject.SendMessage("buy_coin2", bankPanel.gameObject);
        Host.Step();
        Assert.Contains("PaymentSDK.doCharge 2", Host.Log);
        Assert.Equal(0, UIManager.playCoins);
        Assert.Equal("0", bankPanel.playcoin.text);

        sdk.gameObject.SendMessage("handleResult", "1,2");
        Host.Step();
        Assert.Equal(3500, UIManager.playCoins);
        Assert.Equal(3500, PlayerPrefs.GetInt("playcoins"));
        Assert.Equal("3500", bankPanel.playcoin.text);
    }

    [Fact]
    public void ThePaidGiftPackAddsCoinsTankTwoMissilesAndShields()
    {
        BuildBank();
        sdk.gameObject.SendMessage("handleResult", "0,5");
        Assert.Equal(0, UIManager.playCoins);
        Assert.Equal(0, UIManager.tank_lock[1]);

        sdk.gameObject.SendMessage("handleResult", "1,5");
        Assert.Equal(5000, UIManager.playCoins);
        Assert.Equal(1, UIManager.tank_lock[1]);
        Assert.Equal(4, UIManager.missileCount);
        Assert.Equal(4, UIManager.shieldCount);
        Assert.Equal(1, PlayerPrefs.GetInt("tank2"));
        Assert.Equal(4, PlayerPrefs.GetInt("shieldCount"));
    }
}
