/*
 * Checks the loading, title and menu scenes by loading levels by index, pressing buttons and
 * stepping or running the host clock. Results are read from the loaded level, panel visibility,
 * tween and animation state, mask alpha and Host.Log, which records the ad, link, share and
 * payment calls made. UIManager.PlayIntroCinematic is static, so changing it affects every later
 * load.
 */
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void TheTitleStartsOnlyAfterRestSwapsTheExitPanelAndReachesTheSdks()
    {
        Host.LoadLevel(1);
        Host.Step();
        StartUI start = Find("StartUI").GetComponent<StartUI>();
        // Loading the title shows the banner ad, and the log line records it.
        Assert.Contains("Adunion4Unity.showBannerAd 7", Host.Log);
        Assert.NotNull(Find("Move(Clone)"));
        UIStart title = Find("UIStart").GetComponent<UIStart>();

        // Exit and noExit swap the exit panel and the start panel, in both directions.
        Press(title.gameObject, "exit");
        Assert.True(title.exitUI.activeSelf);
        Assert.False(title.startUI.activeSelf);
        Press(title.gameObject, "noExit");
        Assert.False(title.exitUI.activeSelf);
        Assert.True(title.startUI.activeSelf);

        // The more, rate and share buttons each add their own line to the log.
        Press(start.gameObject, "more");
        Press(start.gameObject, "rate");
        Press(start.gameObject, "share");
        Assert.Contains("Adunion4Unity.linkTo moregame", Host.Log);
        Assert.Contains("Adunion4Unity.linkTo gamescore", Host.Log);
        Assert.Contains("PaymentSDK.startShare call of tank", Host.Log);

        // A start press just after loading leaves level 1 loaded; after one second of play, a
        // second press loads the UI scene.
        Press(start.gameObject, "start");
        Host.Step();
        Assert.Equal(1, Application.loadedLevel);
        Host.Run(1f);
        Press(start.gameObject, "start");
        Host.Step();
        Assert.Equal("UI", Application.loadedLevelName);
    }

    [Fact]
    public void ExitShowsTheExitAdAndQuitsAndTheShopButtonLoadsTheShop()
    {
        Host.LoadLevel(1);
        // Exit on the StartUI object shows the exit interstitial and asks to quit, unlike the
        // title's exit button, which only swaps panels.
        Press(Find("StartUI"), "exit");
        Assert.Contains("Adunion4Unity.showInterstitialAd gameexit", Host.Log);
        Assert.True(Host.QuitRequested);
        Press(Find("UIStart"), "shop");
        Host.Step();
        Assert.Equal("Shop", Application.loadedLevelName);
    }

    [Fact]
    public void TheMenuPlaysItsIntroTweensOrShowsItsButtonsAtFullSize()
    {
        Host.LoadLevel(1);
        Host.Step();
        MainMenu menu = Find("MainMenu").GetComponent<MainMenu>();
        // With the intro on, the first button's TweenScale and the menu animation are running.
        Assert.True(menu.scaleTrans[0].GetComponent<TweenScale>().enabled);
        Assert.True(menu.GetComponent<Animation>().isPlaying);

        // The flag is read on the next load, so the title is loaded again for the second check.
        UIManager.PlayIntroCinematic = false;
        Host.LoadLevel(1);
        Host.Step();
        menu = Find("MainMenu").GetComponent<MainMenu>();
        Assert.False(menu.scaleTrans[0].GetComponent<TweenScale>().enabled);
        // With the intro off, the buttons are set straight to full size instead of tweening.
        Assert.Equal(Vector3.one, menu.scaleTrans[1].localScale);
    }

    [Fact]
    public void TheBannerClosesAtLevelZeroAndStaysOffInBattleAndTheMaskFadesOut()
    {
        // Loading level 0 closes the banner, and loading level 4 never shows it.
        Host.LoadLevel(0);
        Assert.Contains("Adunion4Unity.closeBannerAd", Host.Log);
        Host.LoadLevel(4);
        Assert.DoesNotContain("Adunion4Unity.showBannerAd 7", Host.Log);
        // Exactly two payment-init lines appear, one for each of the two loads.
        Assert.Equal(2, System.Linq.Enumerable.Count(Host.Log, line => line == "PaymentSDK.initPaymentSDK"));

        Host.LoadLevel(1);
        UISprite mask = Find("MaskSprite").GetComponent<UISprite>();
        // After 50 frames at 30 per second the mask is half faded, checked to two decimals; 60
        // more frames leave it fully transparent.
        Host.Run(50 / 30f);
        Assert.Equal(0.5f, mask.alpha, 2);
        Host.Run(60 / 30f);
        Assert.Equal(0f, mask.alpha);
    }

    [Fact]
    public void TheLoadingScreenLoadsTheTitleAsynchronously()
    {
        // Level 0 is still loaded before the first step.
        Host.LoadLevel(0);
        Loading loading = Find("Loading").GetComponent<Loading>();
        Assert.Equal(0, Application.loadedLevel);
        // A single step sets the loading visuals and finishes the asynchronous load of level 1.
        Host.Step();
        Assert.Equal(Vector3.one, loading.loadEnter[0].localScale);
        Assert.Equal(Vector3.zero, loading.loadEnter[1].localScale);
        Assert.Equal(new Vector3(0, 41, 0), loading.LoadBar.localScale);
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(Find("StartUI"));
    }
}
