/*
 * Drives the main menu scene through simulated time with Engine.Run and asserts on the "Cash"
 * PlayerPrefs value and on which panels are active. Each test fakes elapsed real time by writing
 * past timestamps into PlayerPrefs rather than waiting, then advances the engine so the scene
 * rereads them. The host records requests such as ad or banner calls for the tests to check.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The MainMenu scene of the example.</summary>
public class MenuTests
{
    MainMenuScene menu;

    public MenuTests()
    {
        // The host is reset before the scene is built, and xUnit builds a new instance per test,
        // so no test sees another's prefs or recorded requests.
        Host.Reset();
        menu = Scenes.MainMenu();
    }

    static int Cash { get { return PlayerPrefs.GetInt("Cash"); } }

    [Fact]
    public void Daily_bonus_pays_the_days_coins_into_cash_once_a_day()
    {
        // The 0.9 and 0.2 second steps bracket the moment the daily popup appears, somewhere
        // between them.
        Engine.Run(0.9f);
        Assert.False(menu.Popup.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.True(menu.Popup.gameObject.activeSelf && menu.Popup.RewardImages[0].activeSelf);
        menu.Popup.CollectBtn();
        Assert.Equal(50, Cash);
        Assert.False(menu.Popup.gameObject.activeSelf);

        // Moving the last login 25 hours back and rebuilding the scene makes it treat this as the
        // next day, so the second gift adds 100, giving 150.
        PlayerPrefs.SetString("LoginDayTime", DateTime.Now.AddHours(-25).ToString());
        menu = Scenes.MainMenu();
        Engine.Run(1.1f);
        Assert.True(menu.Popup.gameObject.activeSelf && menu.Popup.RewardImages[1].activeSelf);
        menu.Popup.CollectBtn();
        Assert.Equal(150, Cash);
    }

    [Fact]
    public void Daily_bonus_waits_24_hours_and_wraps_after_the_seventh_gift()
    {
        PlayerPrefs.SetInt("HasLogin", 0);
        PlayerPrefs.SetInt("CurrentGiftCollected", 6);
        // At 23 hours, less than a day has passed, so the popup stays hidden, yet collecting the
        // seventh gift directly raises Cash to 350 and wraps the gift status to 0.
        PlayerPrefs.SetString("LoginDayTime", DateTime.Now.AddHours(-23).ToString());
        Engine.Run(1.1f);
        Assert.False(menu.Popup.gameObject.activeSelf);
        menu.Popup.CollectBtn();
        Assert.Equal(350, Cash);
        Assert.Equal(0, menu.DailyBonus.CurrentGiftStatus());
    }

    [Fact]
    public void Basic_pack_pays_50_then_counts_down_and_opens_again_after_two_hours()
    {
        CoinsOffersPanel coins = menu.CoinsOffers;
        Engine.Run(0.1f);
        coins.BtnClicked(0);
        Engine.Run(0.2f);
        Assert.Equal(50, Cash);
        Assert.True(coins.ref_congratesPanel.activeSelf);
        Assert.Equal("You have been awarded with 50 coins.", coins.ref_congratesPanel.GetComponent<CongratsPanel>().ref_message.text);
        coins.disableCongratsPanel();
        Engine.Run(0.1f);
        // The two-hour countdown has only just started, so it reads 119 minutes.
        Assert.StartsWith("Collect in \n119m:", coins.ref_timeRemaining.text);

        // A second click during the countdown pays nothing and opens the mini panel instead.
        coins.BtnClicked(0);
        Engine.Run(0.2f);
        Assert.Equal(50, Cash);
        Assert.True(coins.ref_MiniPanel.activeSelf);
        Assert.StartsWith("Come back in 119m:", coins.ref_MiniPanel.GetComponent<MiniPanel>().ref_message.text);

        // NowDate is stored as a DateTime.ToBinary string; 90 minutes back leaves just under 30
        // minutes, shown as 29m.
        PlayerPrefs.SetString("NowDate", DateTime.Now.AddMinutes(-90).ToBinary().ToString());
        Engine.Run(0.1f);
        Assert.StartsWith("Collect in \n29m:", coins.ref_timeRemaining.text);
        PlayerPrefs.SetString("NowDate", DateTime.Now.AddHours(-25).ToBinary().ToString());
        Engine.Run(0.1f);
        Assert.Equal("50 Coins", coins.ref_timeRemaining.text);
        coins.BtnClicked(0);
        Engine.Run(0.2f);
        Assert.Equal(100, Cash);
    }

    [Fact]
    public void Video_pays_100_only_when_an_ad_is_ready()
    {
        CoinsOffersPanel coins = menu.CoinsOffers;
        // With no ad ready, the video button turns grey and button 1 pays nothing.
        Advertisement.Ready = false;
        Engine.Run(0.1f);
        Assert.Equal(Color.grey, coins.videoBtn.color);
        coins.BtnClicked(1);
        Engine.Run(0.2f);
        Assert.Equal(0, Cash);

        Advertisement.Ready = true;
        coins.BtnClicked(1);
        Engine.Run(0.2f);
        Assert.Equal(100, Cash);
        coins.BtnClicked(2);
        Engine.Run(0.2f);
        Assert.True(Host.Asked("ShowVideoAds Tapjoy"));
        coins.disableMe();
        Assert.False(coins.gameObject.activeSelf);
        Assert.Contains(SoundController.instance.ButtonClick, Host.Played(SoundController.instance));
    }

    [Fact]
    public void Loading_screen_loads_by_itself_with_one_ad_past_half_way()
    {
        LaodingScene loading = menu.Loading;
        Engine.Run(0.1f);
        // This chained assignment sets all three flags to true.
        loading.OnStart = loading.isLoading = loading.isAddShowing = true;
        loading.LoadSceneName = "Gameplay";
        loading.SelectAd = LaodingScene.MyAds.AdmobInterstitial;
        loading.gameObject.SetActive(true);
        Assert.True(Host.Asked("HideBanner"));
        Engine.Run(0.1f);
        // After 0.1 seconds the bar is at 0.4, checked to three decimal places, and no ad has been
        // shown yet.
        Assert.Equal(0.4f, loading.LoadingBar.fillAmount, 3);
        Assert.False(Host.Asked("ShowStaticAd Admob"));
        Engine.Run(0.2f);
        // Exactly one Admob ad has been requested once loading passes halfway, and Gameplay is
        // loaded.
        Assert.Single(IntegrationManager.Instance.Asked, "ShowStaticAd Admob");
        Assert.Equal("Gameplay", Application.loadedLevelName);

        loading.startScene("MainMenu", true, false);
        Engine.Run(0.3f);
        Assert.True(Host.Asked("ShowBanner"));
        // Loading back to MainMenu restores the banner without a second ad.
        Assert.Single(IntegrationManager.Instance.Asked, "ShowStaticAd Admob");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
