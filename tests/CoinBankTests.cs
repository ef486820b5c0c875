/*
 * Drives the coin bank panel in the garage scene and the payment answer it waits for. A buy button
 * only logs a charge request. Coins arrive only when a "handleResult" message reaches the
 * ADManager object with a first field of 1 and the item number second. BuildBank opens the panel
 * and zeroes the balance, so each amount checked below is the whole grant.
 */
using UnityEngine;
using Xunit;

public class CoinBankTests : GameTest
{
    bank bankPanel;
    GameObject sdk;

    void BuildBank()
    {
        UIManager ui = MenuManager();
        sdk = Find("ADManager");
        bankPanel = ui.bank.GetComponent<bank>();
        ui.showbank();
        UIManager.playCoins = 0;
    }

    [Fact]
    public void AChargeIsAnsweredUnpaidAndOnlyAPaidAnswerAddsCoins()
    {
        BuildBank();
        Press(bankPanel.gameObject, "buy_coin2");
        Host.Step();
        Assert.Contains("PaymentSDK.doCharge 2", Host.Log);
        Assert.Equal(0, UIManager.playCoins);
        Assert.Equal("0", bankPanel.playcoin.text);

        // A paid answer for item 2 adds 3500, saves it and refreshes the panel label.
        sdk.SendMessage("handleResult", "1,2");
        Host.Step();
        Assert.Equal(3500, UIManager.playCoins);
        Assert.Equal(3500, PlayerPrefs.GetInt("playcoins"));
        Assert.Equal("3500", bankPanel.playcoin.text);
    }

    [Fact]
    public void ThePaidGiftPackAddsCoinsTankTwoMissilesAndShields()
    {
        BuildBank();
        // An answer of 0 for the gift pack grants nothing; the paid answer adds 5000 coins,
        // unlocks tank 2 and gives 4 missiles and 4 shields.
        sdk.SendMessage("handleResult", "0,5");
        Assert.Equal(0, UIManager.playCoins);
        Assert.Equal(0, UIManager.tank_lock[1]);

        sdk.SendMessage("handleResult", "1,5");
        Assert.Equal(5000, UIManager.playCoins);
        Assert.Equal(1, UIManager.tank_lock[1]);
        Assert.Equal(4, UIManager.missileCount);
        Assert.Equal(4, UIManager.shieldCount);
        Assert.Equal(1, PlayerPrefs.GetInt("tank2"));
        Assert.Equal(4, PlayerPrefs.GetInt("shieldCount"));
    }
}
