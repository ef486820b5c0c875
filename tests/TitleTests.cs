using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void TheTitleStartsOnlyAfterRestSwapsTheExitPanelAndReachesTheSdks()
    {
        StartUI start = null;
        Host.SetBuilder(1, () => start = Screens.Title());
        Host.LoadLevel(1);
        Host.Step();
        Assert.Contains("Adunion4Unity.showBannerAd 7", Host.Log);
        Assert.NotNull(Find("Move(Clone)"));
        UIStart title = Find("UIStart").GetComponent<UIStart>();

        Press(title.gameObject, "exit");
        Assert.True(title.exitUI.activeSelf);
        Assert.False(title.startUI.activeSelf);
        Press(title.gameObject, "noExit");
        Assert.False(title.exitUI.activeSelf);
        Assert.True(title.startUI.activeSelf);

        Press(start.gameObject, "more");
        Press(start.gameObject, "rate");
        Press(start.gameObject, "share");
        Assert.Contains("Adunion4Unity.linkTo moregame", Host.Log);
        Assert.Contains("Adunion4Unity.linkTo gamescore", Host.Log);
        Assert.Contains("PaymentSDK.startShare call of tank", Host.Log);

        Press(start.gameObject, "start");
        Host.Step();
        Assert.Equal(1, Application.loadedLevel);
        Press(start.gameObject, "rest");
        Press(start.gameObject, "start");
        Host.Step();
        Assert.Equal("UI", Application.loadedLevelName);
    }

    [Fact]
    public void ExitShowsTheExitAdAndQuitsAndTheShopButtonLoadsTheShop()
    {
        Host.SetBuilder(1, () => Screens.Title());
        Host.LoadLevel(1);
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
        Host.SetBuilder(1, () => Screens.Title());
        Host.LoadLevel(1);
        Host.Step();
        MainMenu menu = Find("MainMenu").GetComponent<MainMenu>();
        Assert.True(menu.scaleTrans[0].GetComponent<TweenScale>().enabled);
        Assert.True(menu.GetComponent<Animation>().isPlaying);

        UIManager.PlayIntroCinematic = false;
        Host.LoadLevel(1);
        Host.Step();
        menu = Find("MainMenu").GetComponent<MainMenu>();
        Assert.False(menu.scaleTrans[0].GetComponent<TweenScale>().enabled);
        Assert.Equal(Vector3.one, menu.scaleTrans[1].localScale);
    }

    [Fact]
    public void TheBannerClosesAtLevelZeroAndStaysOffInBattleAndTheMaskFadesOut()
    {
        Host.SetBuilder(0, () => Scenes.Make<JoyUnitySdkDemo>("ADManager"));
        Host.LoadLevel(0);
        Assert.Contains("Adunion4Unity.closeBannerAd", Host.Log);
        Host.LoadLevel(4);
        Host.Step();
        Assert.DoesNotContain("Adunion4Unity.showBannerAd 7", Host.Log);
        Assert.Equal(2, System.Linq.Enumerable.Count(Host.Log, line => line == "PaymentSDK.initPaymentSDK"));

        Host.SetBuilder(1, () => Screens.Title());
        Host.LoadLevel(1);
        UISprite mask = Find("MaskSprite").GetComponent<UISprite>();
        Host.Run(50 / 30f);
        Assert.Equal(0.5f, mask.alpha, 2);
        Host.Run(60 / 30f);
        Assert.Equal(0f, mask.alpha);
    }

    [Fact]
    public void TheLoadingScreenLoadsTheTitleAsynchronously()
    {
        Loading loading = null;
        Host.SetBuilder(0, () => loading = Screens.Splash());
        Host.SetBuilder(1, () => Screens.Title());
        Host.LoadLevel(0);
        Assert.Equal(0, Application.loadedLevel);
        Host.Step();
        Assert.Equal(Vector3.one, loading.loadEnter[0].localScale);
        Assert.Equal(Vector3.zero, loading.loadEnter[1].localScale);
        Assert.Equal(new Vector3(0, 41, 0), loading.LoadBar.localScale);
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(Find("StartUI"));
    }
}
