/*
 * Exercises the garage scene's UIShow panel: switching tanks, buying locked tanks, the drone
 * panel, and paid upgrades through selectTank. OpenGarage loads scene 2, steps once so the scripts
 * have started, then sets the balance, so each price check starts from a known number of coins.
 * Buttons are driven with Press, which sends the handler name to the object. An unaffordable
 * purchase is expected to open the Bank panel and leave the lock or level unchanged.
 */
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
    UIShow show;

    void OpenGarage(int coins)
    {
        Host.LoadLevel(2);
        Host.Step();
        show = Find("UIShow").GetComponent<UIShow>();
        UIManager.playCoins = coins;
    }

    [Fact]
    public void NextTankSwitchesWhenTheTweenGroupsEndAndALockedTankIsPaidForOrOpensTheBank()
    {
        OpenGarage(4999);
        Assert.False(show.liftButton.activeSelf);
        // A second press 0.2 s after the first does not switch early. The tank stays 0 until the
        // tween groups end, then tank 1 shows and tankIndex is saved as 1.
        Press(show.gameObject, "nextTank");
        Host.Run(0.2f);
        Press(show.gameObject, "nextTank");
        Assert.Equal(0, UIShow.currentTank);
        Host.Run(0.2f);
        Assert.Equal(1, UIShow.currentTank);
        Assert.True(show.tanks[1].activeSelf);
        Assert.False(show.tanks[0].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("tankIndex"));
        // Tank 1 is locked at 5000, so its buy panel replaces start. A further nextTank leaves it
        // on tank 1 for at least 0.3 s.
        Assert.True(show.buyTank.activeSelf);
        Assert.False(show.startButton.activeSelf);
        Assert.Equal("5000", show.tankPrice.text);
        Press(show.gameObject, "nextTank");
        Host.Run(0.3f);
        Assert.Equal(1, UIShow.currentTank);

        // While the tank is locked, Refit does not open and JumpToMapUI stays in scene 2. 4999
        // coins is one short, so lockTank opens the bank instead of charging.
        Press(show.gameObject, "ClickRefit");
        Assert.False(show.refitShow.activeSelf);
        Press(show.gameObject, "JumpToMapUI");
        Host.Step();
        Assert.Equal(2, Application.loadedLevel);
        Press(show.gameObject, "lockTank");
        Assert.True(show.Bank.activeSelf);
        Assert.False(show.TankUI.activeSelf);
        Assert.Equal(4999, UIManager.playCoins);

        Press(show.gameObject, "closeBank");
        // With exactly 5000 the purchase empties the balance, saves tank2 as 1 and shows start.
        // After that, Refit opens and JumpToMapUI loads MapChoose.
        UIManager.playCoins = 5000;
        Press(show.gameObject, "lockTank");
        Assert.Equal(0, UIManager.playCoins);
        Assert.Equal(1, PlayerPrefs.GetInt("tank2"));
        Assert.False(show.buyTank.activeSelf);
        Assert.True(show.startButton.activeSelf);
        Press(show.gameObject, "ClickRefit");
        Assert.True(show.refitShow.activeSelf);
        Press(show.gameObject, "Back");
        Assert.False(show.refitShow.activeSelf);
        Press(show.gameObject, "JumpToMapUI");
        Host.Step();
        Assert.Equal("MapChoose", Application.loadedLevelName);
    }

    [Fact]
    public void ASavedTankOpensWithItsBuyPanelOrStartTheThirdCosts20000AndBackLeavesForTheTitle()
    {
        // A saved tankIndex of 2 opens on tank 2, with its 20000 price shown after one more step.
        // A tankIndex of 0 opens with start, and Back loads the "Start" scene.
        PlayerPrefs.SetInt("tankIndex", 2);
        OpenGarage(0);
        Assert.Equal(2, UIShow.currentTank);
        Assert.True(show.tanks[2].activeSelf);
        Assert.False(show.tanks[0].activeSelf);
        Assert.False(show.selectButton[1].activeSelf);
        Assert.True(show.selectButton[0].activeSelf);
        Assert.True(show.buyTank.activeSelf);
        Assert.False(show.startButton.activeSelf);
        Host.Step();
        Assert.Equal("20000", show.tankPrice.text);
        PlayerPrefs.SetInt("tankIndex", 0);
        OpenGarage(0);
        Assert.False(show.buyTank.activeSelf);
        Assert.True(show.startButton.activeSelf);
        Press(show.gameObject, "Back");
        Host.Step();
        Assert.Equal("Start", Application.loadedLevelName);
    }

    [Fact]
    public void TheStatBarsRiseToTheTankTable()
    {
        OpenGarage(0);
        // After 2 s the bars match the first tank's TankSlide entries to one decimal.
        Host.Run(2f);
        Assert.Equal(UIManager.TankSlide[0, 3, 0], show.sliders[3].fillAmount, 1);
        Assert.Equal(UIManager.TankSlide[0, 0, 0], show.sliders[0].fillAmount, 1);
    }

    [Fact]
    public void TheDronePanelNeedsADroneAndItsUpgradePaysUpToLevelFiveOrOpensTheBank()
    {
        OpenGarage(100000);
        // The drone panel stays shut until hasAssistan is 1.
        Press(show.gameObject, "showAssistant");
        Assert.False(show.selectAssistUI.activeSelf);
        UIManager.hasAssistan = 1;
        Press(show.gameObject, "showAssistant");
        Assert.True(show.selectAssistUI.activeSelf);
        Assert.True(show.assistant[0].activeSelf);

        int paid = 0;
        // Of six upgrade presses, the first five pay update_data[0] to update_data[4] and raise
        // the level to 5. The sixth pays nothing because 5 is the cap.
        for (int level = 0; level < 6; level++)
        {
            if (level < 5) paid += UIManager.update_data[level];
            Press(show.gameObject, "UpgradeAssitant");
        }
        Assert.Equal(5, UIManager.assistantLevel[0]);
        Assert.Equal(100000 - paid, UIManager.playCoins);
        Assert.Equal(5, PlayerPrefs.GetInt("yourassistant0"));
        Assert.True(show.assistanPoint[4].activeSelf);

        UIManager.currentAssistant = 1;
        // 499 coins cannot pay drone 1's first level, so its level stays 0 and the bank opens.
        UIManager.playCoins = 499;
        Press(show.gameObject, "UpgradeAssitant");
        Assert.Equal(0, UIManager.assistantLevel[1]);
        Assert.True(show.Bank.activeSelf);
    }

    [Fact]
    public void AnUpgradeIsPaidFromTheTankTableCappedAtThreeLitAndShownOnTheModel()
    {
        OpenGarage(100000);
        Press(show.gameObject, "ClickRefit");
        Host.Step();
        selectTank upgrades = Find("Upgrades").GetComponent<selectTank>();
        // Two nextComponent presses reach part 2, and two preComponent presses return to part 0,
        // where clickButton[0] is hidden.
        Press(upgrades.gameObject, "nextComponent");
        Press(upgrades.gameObject, "nextComponent");
        Assert.True(upgrades.tankComponent[2].activeSelf);
        Press(upgrades.gameObject, "preComponent");
        Press(upgrades.gameObject, "preComponent");
        Assert.True(upgrades.tankComponent[0].activeSelf);
        Assert.False(upgrades.clickButton[0].activeSelf);

        // Four armor upgrades pay 1000, 2000 and 5000 and stop at level 3; the fourth charges
        // nothing. Three level lights show, the model shows dz[3] and not dz[0], and the price
        // label reads 5000 after a step.
        for (int i = 0; i < 4; i++) Press(upgrades.gameObject, "UpdateLevel");
        Assert.Equal(3, UIManager.playerAttribute[0].ArmorLevel);
        Assert.Equal(100000 - 1000 - 2000 - 5000, UIManager.playCoins);
        Assert.Equal(3, PlayerPrefs.GetInt("ArmorLevel0"));
        Assert.True(upgrades.levels[2].activeSelf);
        Assert.True(upgrades.tanks[0].dz[3].activeSelf);
        Assert.False(upgrades.tanks[0].dz[0].activeSelf);
        Host.Step();
        Assert.Equal("5000", upgrades.up_tank_price.text);

        Press(upgrades.gameObject, "nextComponent");
        // 999 coins cannot pay the next part's upgrade, so moveSpeedLevel stays 0 and the bank
        // opens.
        UIManager.playCoins = 999;
        Press(upgrades.gameObject, "UpdateLevel");
        Assert.Equal(0, UIManager.playerAttribute[0].moveSpeedLevel);
        Assert.True(show.Bank.activeSelf);
    }
}
