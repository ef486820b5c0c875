/*
 * Checks how a battle ends: the win after the goal is met, stars from the health left, the win and
 * fail screens, the level-5 drone choice, and paid revival. Each test starts with StartBattle. It
 * then sets PlayerManager and UIManager state directly or hits enemies through Hit, and advances
 * time with Host.Run. The timings asserted are therefore the delays between the end of a fight and
 * each panel or tip appearing.
 */
using UnityEngine;
using Xunit;

public class EndOfLevelTests : GameTest
{
    [Fact]
    public void MeetingTheGoalWinsWithStarsMedalsAndCoinsSavedOnceThenTheWinScreen()
    {
        StartBattle();
        UIManager.UIMANAGER.GaimeWin.SetActive(false);
        GameObject second = null;
        Host.Build(() => second = Scenes.Enemy("Second", new Vector3(20, 0, 80)).gameObject);
        Host.Run(1.2f, 0.02f);
        // The second enemy is on screen before the win and has been removed 0.8 s after it.
        Assert.True(second.GetComponent<_npc>().inScreen);
        // 60% health left earns 2 stars and 2 medals. With 30 gold, the win sum is coins + 10 + 20
        // per combo + 30 + 100.
        PlayerManager.playerHP = 0.6f * PlayerManager.playerMaxHP;
        PlayerManager.playerGoldNum = 30;
        int coins = UIManager.playCoins;
        Hit("EnemyTank", 1000);
        Host.Step(0.02f);
        Assert.Equal(UIManager.GameState.GameWin, UIManager.gameState);
        Assert.Equal(2, UIManager.levelStarNum[0]);
        Assert.Equal(2, UIManager.playMedal);
        int won = coins + 10 + PlayerManager.combeCount * 20 + 30 + 100;
        Assert.Equal(won, UIManager.playCoins);
        Assert.Equal(won, PlayerPrefs.GetInt("playcoins"));

        // The WinTip shows within 0.8 s of the win and is gone 2 s later, leaving the GameWin
        // screen.
        Host.Run(0.8f, 0.02f);
        Assert.False(second.activeSelf);
        Assert.NotNull(Find("WinTip(Clone)"));
        Host.Run(2f, 0.02f);
        Assert.Null(Find("WinTip(Clone)"));
        GameWin screen = Find("GameWin(Clone)").GetComponent<GameWin>();
        // The first nextLevel press keeps level 4 loaded while the screen shows 100 and the 30
        // gold with two stars lit. The balance stays at the won sum, so the win pays only once. A
        // second press loads MapChoose.
        Press(screen.gameObject, "nextLevel");
        Host.Run(1f, 0.02f);
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal("100", screen.getCoins[0].text);
        Assert.Equal("30", screen.getCoins[1].text);
        Assert.True(screen.stars[1].activeSelf);
        Assert.False(screen.stars[2].activeSelf);
        Assert.Equal(won, UIManager.playCoins);

        Press(screen.gameObject, "nextLevel");
        Host.Step(0.02f);
        Assert.Equal("MapChoose", Application.loadedLevelName);
    }

    [Fact]
    public void StarsFollowTheHealthLeftAndAreNeverLowered()
    {
        StartBattle();
        // HP shares of 0.3, 0.6 and 0.8 give 1, 2 and 3 stars. A later 0.3 leaves the best result,
        // 3, in place.
        foreach ((float left, int stars) in new[] { (0.3f, 1), (0.6f, 2), (0.8f, 3), (0.3f, 3) })
        {
            PlayerManager.playerHP = left * PlayerManager.playerMaxHP;
            UIManager.gameState = UIManager.GameState.GameWin;
            Host.Step(0.02f);
            Assert.Equal(stars, UIManager.levelStarNum[0]);
            Assert.Equal(stars, UIManager.playMedal);
            UIManager.isShowGameOver = true;
        }
        // From the resulting win screen, nextLevel loads level 5.
        Host.Run(3.6f, 0.02f);
        Press(Find("GameWin(Clone)"), "nextLevel");
        Host.Step(0.02f);
        Assert.Equal(5, Application.loadedLevel);
    }

    [Fact]
    public void WithoutADroneLevelFiveEndsWithTheTalkAndTheDroneChoiceIsSaved()
    {
        // On level 5 with no drone, the kill leads to the talkend dialogue with the HUD hidden and
        // no WinTip yet. Re-enabling the dialogue sets its typewriter label back to ".".
        StartBattle(5);
        UIManager ui = UIManager.UIMANAGER;
        Hit("EnemyTank", 1000);
        Host.Run(1f, 0.02f);
        Assert.True(ui.talkend.activeSelf);
        Assert.False(ui.GameScene.activeSelf);
        ui.talkend.SetActive(false);
        ui.talkend.SetActive(true);
        Assert.Equal(".", ui.talkend.GetComponent<TypewriterEffect>().mLabel.text);
        Assert.Null(Find("WinTip(Clone)"));
        // After 3 s the dialogue gives way to the drone choice. Picking the second drone saves
        // hasAssistant 1 and currentAssistant 1, and only then does the WinTip appear.
        Host.Run(3f, 0.02f);
        Assert.True(ui.assistant_select.activeSelf);
        Assert.False(ui.talkend.activeSelf);

        Press(ui.gameObject, "selectAssistant2");
        Assert.Equal(1, PlayerPrefs.GetInt("hasAssistant"));
        Assert.Equal(1, PlayerPrefs.GetInt("currentAssistant"));
        Assert.False(ui.assistant_select.activeSelf);
        Assert.NotNull(Find("WinTip(Clone)"));
        Host.Run(2f, 0.02f);
        // Refit on the win screen loads the garage scene "UI".
        Press(Find("GameWin(Clone)"), "Refit");
        Host.Step(0.02f);
        Assert.Equal("UI", Application.loadedLevelName);
    }

    [Fact]
    public void DeathShowsTheFailTipThenTheSavePanelAndTheFailScreenPaysWhenItCloses()
    {
        StartBattle();
        UIManager ui = UIManager.UIMANAGER;
        // 1000 damage kills the tank at once. One step later it is hidden, the game pauses and the
        // explosion is spawned.
        PlayerManager.ApplyNPCDamage(1000);
        Assert.Equal(PlayerManager.PlayerState.dead, PlayerManager.playerState);
        Host.Step(0.02f);
        Assert.False(PlayerManager.playerTransform.gameObject.activeSelf);
        Assert.Equal(UIManager.GameState.Pause, UIManager.gameState);
        Assert.NotNull(Find("PlayerExplosion(Clone)"));
        // The FailTip appears between 2.9 and 3.1 s after death and gives way to the save panel 2
        // s later.
        Host.Run(2.9f, 0.02f);
        Assert.Null(Find("FailTip(Clone)"));
        Host.Run(0.2f, 0.02f);
        Assert.NotNull(Find("FailTip(Clone)"));
        Host.Run(2f, 0.02f);
        Assert.True(ui.saveUI.activeSelf);
        Assert.Null(Find("FailTip(Clone)"));

        ui.GaimeFail.SetActive(false);
        ui.showGamefail();
        Assert.False(ui.saveUI.activeSelf);
        Host.Run(2f, 0.02f);
        GameObject screen = Find("GameFail(Clone)");
        ui.targetKill = 5;
        PlayerManager.playerGoldNum = 30;
        PlayerManager.killNum = 2;
        PlayerManager.combeCount = 1;
        int coins = UIManager.playCoins;
        // Refit and nextLevel pressed before the screen has finished pay nothing. After 2 s its
        // total reads 70 for these numbers. The next nextLevel press reloads level 4, destroys the
        // screen and saves coins + 70.
        Press(screen, "Refit");
        Press(screen, "nextLevel");
        Host.Step(0.02f);
        Assert.Equal(coins, UIManager.playCoins);
        Host.Run(2f, 0.02f);
        Assert.Equal("70", screen.GetComponent<GameFail1>().getCoins[4].text);
        Press(screen, "nextLevel");
        Host.Step(0.02f);
        Assert.Equal(4, Application.loadedLevel);
        Assert.True(screen == null);
        Assert.Equal(coins + 70, PlayerPrefs.GetInt("playcoins"));
    }

    [Fact]
    public void RevivalPays1000CoinsAndRevivesAtFullHealthWithASkillOrOpensTheBank()
    {
        StartBattle();
        UIManager ui = UIManager.UIMANAGER;
        PlayerManager.ApplyNPCDamage(1000);
        Host.Run(5.2f, 0.02f);
        // With 999 coins, revival opens the bank, spends nothing and keeps the save panel. With
        // 1500 it charges 1000, saves 500 and closes the panel.
        UIManager.playCoins = 999;
        ui.Resurrection();
        Assert.True(ui.bank.activeSelf);
        Assert.Equal(999, UIManager.playCoins);
        Assert.True(ui.saveUI.activeSelf);

        ui.closebank();
        UIManager.playCoins = 1500;
        ui.Resurrection();
        Assert.Equal(500, PlayerPrefs.GetInt("playcoins"));
        Assert.False(ui.saveUI.activeSelf);
        // 3.2 s after paying, the game runs again with the tank active at full HP and
        // destroyNPCBullet set.
        Host.Run(3.2f, 0.02f);
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        Assert.True(PlayerManager.playerTransform.gameObject.activeSelf);
        Assert.Equal(PlayerManager.playerMaxHP, PlayerManager.playerHP);
        Assert.True(NPCManager.destroyNPCBullet);
    }
}
