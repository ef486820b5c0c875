/*
 * Runs the pause flow in battle scene 4. Pause is refused during the first seconds and while the
 * clock guide shows. Once accepted, it opens the pause dialog, hides the game scene and holds the
 * game in the Pause state. Close, quit and main menu take effect only after the dialog's closing
 * tween, about 0.4 seconds later. Resume goes through a short prompt, and restart reloads the
 * level.
 */
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
    [Fact]
    public void PauseOnlyInPlayAndNotUnderTheGuideAndEachChoiceActsWhenTheDialogTweenEnds()
    {
        Host.LoadLevel(4);
        UIManager ui = UIManager.UIMANAGER;
        // Pause right after loading is refused; it is accepted only after about 4.2 seconds of
        // play.
        ui.Pause();
        Assert.False(ui.pause.activeSelf);
        Host.Run(4.2f, 0.02f);
        // Bringing the enemy tank within 50 units brings up the clock guide, which clears canRun
        // and blocks pause until closeClockGuide is called.
        Find("EnemyTank").transform.position = new Vector3(0, 0, 50);
        Host.Run(0.5f, 0.02f);
        Assert.False(UIManager.canRun);
        ui.Pause();
        Assert.False(ui.pause.activeSelf);
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        ui.closeClockGuide();

        ui.Pause();
        Assert.True(ui.pause.activeSelf);
        Assert.False(ui.GameScene.activeSelf);
        Assert.Equal(UIManager.GameState.Pause, UIManager.gameState);
        Assert.Contains("Adunion4Unity.showInterstitialAd gamepause", Host.Log);
        Host.Run(0.5f, 0.02f);
        Assert.Equal(UIManager.GameState.Pause, UIManager.gameState);

        GameObject dialog = Find("Dialog");
        UIManager.playCoins = 1234;
        dialog.SendMessage("PausePanel", Find("Close"));
        // Close saves the coins to PlayerPrefs at once, but play resumes only after the tween
        // ends.
        Assert.Equal(1234, PlayerPrefs.GetInt("playcoins"));
        Assert.Equal(UIManager.GameState.Pause, UIManager.gameState);
        Host.Run(0.4f, 0.02f);
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);

        ui.Pause();
        ui.PauseResume();
        Assert.False(ui.pause.activeSelf);
        Assert.True(ui.propmpt.activeSelf);
        // Resume hides the dialog and shows a prompt; play and the game scene come back after
        // about three seconds.
        Host.Run(3.2f, 0.02f);
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        Assert.True(ui.GameScene.activeSelf);

        ui.Pause();
        dialog.SendMessage("PausePanel", Find("Quit"));
        Host.Run(0.4f, 0.02f);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void MainMenuLoadsTheGarageAndRestartReloadsTheLevel()
    {
        StartBattle();
        UIManager ui = UIManager.UIMANAGER;
        ui.PauseRestart();
        Host.Step();
        Assert.Equal(4, Application.loadedLevel);
        // Restart reloads scene 4, and the old UIManager is destroyed with the old scene.
        Assert.True(ui == null);

        Host.Run(4.2f, 0.02f);
        UIManager.UIMANAGER.Pause();
        Host.Run(0.5f, 0.02f);
        Find("Dialog").SendMessage("PausePanel", Find("MainMenu"));
        Host.Run(0.4f, 0.02f);
        Assert.Equal("UI", Application.loadedLevelName);
    }
}
