/*
 * Sends the button messages of the settings, quality, game-mode and tank-page panels and checks
 * the static UIManager values and the sprites each one sets. The language buttons swap the
 * highlighted option and relabel every switcher. The quality buttons also change the sound volume,
 * and the volume sliders feed the music and sound volumes to audio sources. The tank pages are
 * clamped to 0 through 3, and the arrow at each end is dimmed. The unlock tip freezes time in the
 * Buy state until it is cancelled or closed.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    [Fact]
    public void LanguageQualityModeAndVolumeAreSetFromTheirButtonsAndSliders()
    {
        UIManager ui = MenuManager();
        Setting setting = Find("Setting").GetComponent<Setting>();
        setting.gameObject.SendMessage("ChangeLang", Find("English"));
        Assert.Equal("English", UIManager.currentLang);
        // Choosing English highlights lang[1] and no longer lang[0], and each switcher label is
        // rewritten in the chosen language.
        Assert.True(setting.lang[1].enabled);
        Assert.False(setting.lang[0].enabled);
        Assert.Equal("EN Text0", setting.switcher[0].label.text);
        Assert.Equal("EN Text1", setting.switcher[1].label.text);
        setting.gameObject.SendMessage("ChangeLang", Find("Chinese"));
        Assert.Equal("CN Text1", setting.switcher[1].label.text);

        setting.gameObject.SendMessage("SetQuality", Find("Low"));
        // From the settings panel, Low sets gameQuality to 1; High on the GameQuality panel sets
        // 0.
        Assert.Equal(1, UIManager.gameQuality);
        Assert.True(setting.qualityOption[1].enabled);
        GameQuality quality = Find("GameQuality").GetComponent<GameQuality>();
        quality.gameObject.SendMessage("SetQuality", Find("High"));
        Assert.Equal(0, UIManager.gameQuality);
        // High quality on GameQuality also sets the sound volume to 1; Low sets it to 0.
        Assert.Equal(1f, UIManager.SoundVulome);
        Assert.True(quality.qualityTT.enabled);
        quality.gameObject.SendMessage("SetQuality", Find("Low"));
        Assert.Equal(0f, UIManager.SoundVulome);

        GameObject mode = Find("GameMode");
        mode.SendMessage("SelectGameMode", Find("Survive"));
        // Survive mode sets gameModeVal to 2, and Normal sets 1.
        Assert.Equal(2f, UIManager.gameModeVal);
        Assert.True(mode.GetComponent<GameMode>().modeTP.enabled);
        mode.SendMessage("SelectGameMode", Find("Normal"));
        Assert.Equal(1f, UIManager.gameModeVal);

        setting.musicSlider[0].sliderValue = 0.4f;
        setting.musicSlider[1].sliderValue = 0.7f;
        // Setting a slider value writes straight through to the static volumes: music comes from
        // slider 0 and sound from slider 1.
        Assert.Equal(0.4f, UIManager.MusicVulome);
        Assert.Equal(0.7f, UIManager.SoundVulome);
        // The manager's own AudioSource follows the sound volume, 0.7.
        Assert.Equal(0.7f, ui.GetComponent<AudioSource>().volume);
        AudioSource music = null;
        Host.Build(() => music = Scenes.Make<SoundManager>("Music").gameObject.AddComponent<AudioSource>());
        // A SoundManager made afterwards picks up the stored music volume, 0.4, for its
        // AudioSource.
        Assert.Equal(0.4f, music.volume);
    }

    [Fact]
    public void TankPagesStayWithinZeroToThreeDimmingTheArrowAtEachEndAndThePriceFollows()
    {
        Host.LoadLevel(2);
        Host.Step();
        SelectTanks pages = Find("SelectTanks").GetComponent<SelectTanks>();
        GameObject left = Find("PageLeft"), right = Find("PageRight");
        // Paging left on page 0 stays at 0, switches the left arrow's collider off and dims its
        // sprite to 0.3.
        pages.gameObject.SendMessage("SelectTank", left);
        Assert.Equal(0, SelectTanks.currentTankPage);
        Assert.False(pages.tankPageCollider[0].enabled);
        Assert.Equal(0.3f, pages.tankPageSprite[0].alpha);
        Assert.Equal("UI_PageNumber02", pages.tankPage[0].spriteName);

        // Four right presses from page 0 stop at the last page, 3. The right arrow is dimmed and
        // the left one works again.
        for (int i = 0; i < 4; i++) pages.gameObject.SendMessage("SelectTank", right);
        Assert.Equal(3, SelectTanks.currentTankPage);
        Assert.False(pages.tankPageCollider[1].enabled);
        Assert.Equal(0.3f, pages.tankPageSprite[1].alpha);
        Assert.True(pages.tankPageCollider[0].enabled);
        Assert.Equal(1f, pages.tankPageSprite[0].alpha);
        Assert.Equal("UI_PageNumber01", pages.tankPage[0].spriteName);
        // Only the current page's dot uses the 02 sprite, and the others use 01.
        Assert.Equal("UI_PageNumber02", pages.tankPage[3].spriteName);
        Assert.Equal("UI_PCTank04", pages.PCTank[1].spriteName);
        Assert.Equal(1f, pages.PCTank[1].alpha);
        // On page 3 only PCTank[1] is visible, showing the fourth tank's sprite.
        Assert.Equal(0f, pages.PCTank[0].alpha);

        Host.LoadLevel(2);
        Host.Step();
        Assert.Equal("cost\n8000$?", Find("PriceLabel").GetComponent<UILabel>().text);
        pages = Find("SelectTanks").GetComponent<SelectTanks>();
        // Three left presses reach page 0 from any page up to 3, where PCTank[0] is shown.
        for (int i = 0; i < 3; i++) pages.gameObject.SendMessage("SelectTank", Find("PageLeft"));
        Assert.Equal(1f, pages.PCTank[0].alpha);
    }

    [Fact]
    public void TheUnlockTipFreezesPlayShowsItsLabelAndCancelOrSuccessRestoresIt()
    {
        StartBattle();
        UIManager ui = UIManager.UIMANAGER;
        ui.SendMessage("ShowUnlockTip", Scenes.Obj("UnlockTank"));
        Assert.Equal(UIManager.GameState.Buy, UIManager.gameState);
        // The Buy state sets timeScale to 0, so Time.time does not advance during half a second of
        // running.
        Assert.Equal(0f, Time.timeScale);
        float frozen = Time.time;
        Host.Run(0.5f);
        Assert.Equal(frozen, Time.time);
        UnlockTip tip = Find("UnlockTip(Clone)").GetComponent<UnlockTip>();
        Assert.True(tip.tipLabel[0].enabled);
        // The UnlockTank message shows the first tip label and not the second.
        Assert.False(tip.tipLabel[1].enabled);
        ui.SendMessage("Cancel", 0);
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        // Cancel returns play to the run state at normal speed, and the tip is gone after the next
        // step.
        Assert.Equal(1f, Time.timeScale);
        Host.Step();
        Assert.Null(Find("UnlockTip(Clone)"));
        ui.SendMessage("ShowUnlockTip", Scenes.Obj("UnlockShield"));
        Assert.Equal(UIManager.GameState.Buy, UIManager.gameState);
        Assert.NotNull(Find("UnlockTip(Clone)"));

        Host.Clear();
        Scenes.Register();
        ui = MenuManager();
        UIManager.gameState = UIManager.GameState.MainMenu;
        ui.SendMessage("ShowUnlockTipName", "LackGold1");
        Host.Step();
        // The LackGold1 message shows tip label 3.
        Assert.True(Find("UnlockTip(Clone)").GetComponent<UnlockTip>().tipLabel[3].enabled);
        UIManager.playCoins = 4321;
        ui.SendMessage("ShowUnlockSuccess", 0);
        UIManager.playCoins = 1;
        ui.SendMessage("ShowUnlockSuccess", 0);
        // The first ShowUnlockSuccess stores 4321 coins. The second, with the coins at 1, leaves
        // that stored value alone.
        Assert.Equal(4321, PlayerPrefs.GetInt("playcoins"));
        ui.SendMessage("CloseUnlockSuccess", 0);
        Host.Step();
        // Closing the success panel keeps the main-menu state, restores normal speed and removes
        // the panel.
        Assert.Equal(UIManager.GameState.MainMenu, UIManager.gameState);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Find("UnlockSuccess(Clone)"));
    }
}
