/*
 * Checks audio settings, popups, outgoing links, ads, the shop and small UI components. Components
 * that set themselves up when enabled are added to inactive objects, configured through fields or
 * Scenes.Set, then activated, usually followed by an Engine.Frame. Restart starts a run in which
 * saved audio settings and the launch count are read back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : GameTest
{
    static MuteButton MuteButton(AudioSource source, bool isMusic)
    {
        // The button is created inactive so the private fields set through Scenes.Set are in place
        // before activation runs its enable-time code.
        var mute = Scenes.Object("Mute " + source.name, null, false).AddComponent<MuteButton>();
        Scenes.Set(mute, "_muteImage", Scenes.Object("Muted", null, false));
        Scenes.Set(mute, "_audioSources", new[] { source });
        Scenes.Set(mute, "_isMusic", isMusic);
        mute.gameObject.SetActive(true);
        return mute;
    }

    [Fact]
    public void AudioSettingsAreSavedAndAppliedAtStart()
    {
        var music = Scenes.Add<AudioSource>("Music");
        var sound = Scenes.Add<AudioSource>("Sound");
        var mute = MuteButton(music, true);
        Assert.False(music.mute);
        // Muting the music mutes its source and shows the muted image but leaves the saved sound
        // mute false, because sound and music are kept apart.
        mute.OnClick();
        Assert.True(music.mute);
        Assert.True(GameObject.Find("Muted").activeSelf);
        Assert.False(PlayerPrefsHelper.GetSoundMute());
        MuteButton(sound, false).OnClick();
        var slider = Scenes.Add<Slider>("Sound slider").gameObject.AddComponent<VolumeSlider>();
        Scenes.Set(slider, "_audioSources", new[] { sound });
        Engine.Frame();
        // The slider starts the sound at full volume, and a change to 0.3 is applied straight to
        // the source.
        Assert.Equal(1, sound.volume);
        slider.OnValueChanged(0.3f);
        Assert.Equal(0.3f, sound.volume);

        Restart();
        // After Restart the saved settings come back through the loaders: music and sound muted,
        // sound at 0.3, music at its unchanged 0.5, and each slider showing its saved value.
        var load = Scenes.Add<MuteLoad>("Music load");
        load._audioSouce = Scenes.Add<AudioSource>("Music");
        load._muteImage = Scenes.Object("Muted", null, false);
        var initialized = Scenes.Object("Sound", null, false).AddComponent<AudioInitializer>();
        var volume = Scenes.Add<Slider>("Sound slider").gameObject.AddComponent<VolumeLoad>();
        var musicVolume = Scenes.Add<Slider>("Music slider").gameObject.AddComponent<VolumeLoad>();
        var soundLoad = Scenes.Add<MuteLoad>("Sound load");
        soundLoad._audioSouce = initialized.GetComponent<AudioSource>();
        soundLoad._muteImage = Scenes.Object("Sound muted", null, false);
        // Both initializers are activated only after their fields are set, and one frame runs
        // before the checks.
        var music2 = Scenes.Object("Music player", null, false).AddComponent<AudioInitializer>();
        Scenes.Set(music2, "_isMusic", true);
        music2.gameObject.SetActive(true);
        initialized.gameObject.SetActive(true);
        Engine.Frame();
        Assert.True(load._audioSouce.mute);
        Assert.True(load._muteImage.activeSelf);
        Assert.Equal(0.3f, initialized.GetComponent<AudioSource>().volume);
        Assert.True(initialized.GetComponent<AudioSource>().mute);
        Assert.True(music2.GetComponent<AudioSource>().mute);
        Assert.Equal(0.5f, music2.GetComponent<AudioSource>().volume);
        Assert.Equal(0.3f, volume.GetComponent<Slider>().value);
        Assert.Equal(0.5f, musicVolume.GetComponent<Slider>().value);
        // Clicking mute on the already muted sound unmutes it and leaves its object active.
        MuteButton(soundLoad._audioSouce, false).OnClick();
        Assert.True(initialized.gameObject.activeSelf);
        Assert.False(initialized.GetComponent<AudioSource>().mute);
    }

    static PopupActivator Popups()
    {
        // Each call builds a fresh inactive popup activator, sets its two screens, then activates
        // it and runs a frame.
        var popups = Scenes.Object("Popups", null, false).AddComponent<PopupActivator>();
        popups._rateUsScreen = Scenes.Object("Rate us", null, false);
        popups._videoPopup = Scenes.Object("Video", null, false);
        popups.gameObject.SetActive(true);
        Engine.Frame();
        return popups;
    }

    [Fact]
    public void PopupsFollowLaunchParityVictoriesAndShowOncePerRun()
    {
        // A launch count of 2 shows the rate popup and not the video one. A second activator in
        // the same run shows nothing, because each popup shows once per run.
        PlayerPrefsHelper.SetExecutionCount(2);
        Load("Menu");
        var popups = Popups();
        Assert.True(popups._rateUsScreen.activeSelf);
        Assert.False(popups._videoPopup.activeSelf);
        popups = Popups();
        Assert.False(popups._rateUsScreen.activeSelf);

        // Every third victory shows it anyway and starts the count again.
        Manager.Victories = 3;
        // Three victories force the rate popup and reset victories to 0.
        popups = Popups();
        Assert.True(popups._rateUsScreen.activeSelf);
        Assert.Equal(0, Manager.Victories);

        var rate = Scenes.Object("Rate screen", null, false).AddComponent<RateUsScreen>();
        rate._rateUsScreen = Scenes.Object("Rate us", null, false);
        rate.gameObject.SetActive(true);
        Engine.Frame();
        Assert.True(rate._rateUsScreen.activeSelf);

        Restart();
        PlayerPrefsHelper.SetExecutionCount(3);
        Load("Menu");
        // A count of 3 shows the video popup instead, and a VideoPopup shows its screen on its
        // first activation only.
        popups = Popups();
        Assert.False(popups._rateUsScreen.activeSelf);
        Assert.True(popups._videoPopup.activeSelf);
        for (int i = 0; i < 2; i++)
        {
            var video = Scenes.Object("Video popup", null, false).AddComponent<VideoPopup>();
            video._videoPopup = Scenes.Object("Video", null, false);
            video.gameObject.SetActive(true);
            Engine.Frame();
            Assert.Equal(i == 0, video._videoPopup.activeSelf);
        }

        // Forced by victories on an odd launch, the rate popup comes alone.
        Restart();
        Load("Menu");
        Manager.Victories = 3;
        popups = Popups();
        Assert.True(popups._rateUsScreen.activeSelf);
        Assert.False(popups._videoPopup.activeSelf);

        // Once rated, no rate popup.
        Scenes.Add<RateUsButton>("Rate").RateGame();
        // Rating opens the store page built from the bundle identifier and sends the analytics
        // event, and after that even three victories do not bring the rate popup back.
        Assert.Equal("market://details?id=" + Application.bundleIdentifier, Application.OpenedURLs[^1]);
        Assert.Contains("ClickedOnRateGame", AnalyticEvents.Sent);
        Manager.Victories = 3;
        Assert.False(Popups()._rateUsScreen.activeSelf);
    }

    [Fact]
    public void SocialButtonsOpenTheirPagesOrTheAchievements()
    {
        var button = Scenes.Add<SocialButton>("Social");
        button.AndroidGameID = "game";
        button.AndroidPublisherID = "publisher";
        // Each social type opens a page whose address contains its lower-case name. RateMe uses
        // the game id, Website uses the publisher id, and Achievements opens the achievements UI
        // once.
        foreach (var type in new[] { SocialButton.SocalType.Facebook, SocialButton.SocalType.Instagram, SocialButton.SocalType.Twitter })
        {
            button.socalType = type;
            button.OnPointerClick(null);
            Assert.Contains(type.ToString().ToLower(), Application.OpenedURLs[^1]);
        }
        button.socalType = SocialButton.SocalType.RateMe;
        button.OnPointerClick(null);
        Assert.EndsWith("details?id=game", Application.OpenedURLs[^1]);
        button.socalType = SocialButton.SocalType.Website;
        button.OnPointerClick(null);
        Assert.Equal("market://search?q=pub:publisher", Application.OpenedURLs[^1]);
        int shown = Social.AchievementsUIShown;
        button.socalType = SocialButton.SocalType.Achievements;
        button.OnPointerClick(null);
        Assert.Equal(shown + 1, Social.AchievementsUIShown);
    }

    [Fact]
    public void VideoAdsRewardOrRestartAndAdsCanBeDisabled()
    {
        var missions = PlayMission(1);
        var reward = Scenes.Add<VideoAdRewardButton>("Reward");
        // Before the win, the reward button hides itself without requesting an ad.
        reward.OnPointerClick(null);
        Assert.False(reward.gameObject.activeSelf);
        Assert.Equal(0, WelbeVel.Singleton<VideoAdHandler>.instance.Requested);
        PassWaypoints();
        reward.gameObject.SetActive(true);
        reward.missionInfoScreen = missions._winScreen;
        // After the win, with the win screen attached, one ad is requested, the gold becomes 360
        // and the win screen counts up to it.
        reward.OnPointerClick(null);
        Assert.Equal(1, WelbeVel.Singleton<VideoAdHandler>.instance.Requested);
        Assert.Equal(360, Gold.Amount);
        Assert.False(reward.gameObject.activeSelf);
        Engine.Run(1.1f);
        Assert.Equal("360", missions._winScreen._totalPrize.text);

        // The restart ad clears DidRestart, sets time back to 1 and reloads mission 1.
        Manager.DidRestart = true;
        Scenes.Add<RestartVideoAdButton>("Restart").OnPointerClick(null);
        Engine.Run(0.1f);
        Assert.False(Manager.DidRestart);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Find<MissionManager>()._missions[1].activeSelf);

        Scenes.Add<vg_interstitial>("Interstitial");
        Scenes.Add<AdKiller>("Ad killer");
        var banner = Scenes.Object("Banner", null, false);
        // The banner stays active until ads are disabled, and the next time it is enabled it hides
        // itself.
        banner.AddComponent<AdsDisabler>();
        banner.SetActive(true);
        Assert.True(banner.activeSelf);
        Manager.GetProgress().DisableAds();
        banner.SetActive(false);
        banner.SetActive(true);
        Assert.False(banner.activeSelf);
        // The remove-ads object is still expected active after ads are disabled, and a frame runs
        // with it present.
        var remove = Scenes.Add<RemoveAds>("Remove ads");
        Assert.True(remove.gameObject.activeSelf);
        Engine.Frame();
    }

    [Fact]
    public void TheShopShowsItsPacksAndHidesTheNoticeOnClose()
    {
        var shop = Scenes.Object("Shop", null, false).AddComponent<ShopScreen>();
        var packs = shop._IAPManager = Scenes.Add<IAPManager>("IAP");
        packs.SmallGold = 10000;
        packs.MediumGold = 60000;
        packs.BigGold = 150000;
        packs.SmallRealMoney = 0.99f;
        packs.MediumRealMoney = 4.99f;
        packs.BigRealMoney = 10;
        shop._smallGoldLabel = Scenes.Add<Text>("Small gold");
        shop._mediumGoldLabel = Scenes.Add<Text>("Medium gold");
        shop._bigGoldLabel = Scenes.Add<Text>("Big gold");
        shop._smallMoneyLabel = Scenes.Add<Text>("Small price");
        shop._mediumMoneyLabel = Scenes.Add<Text>("Medium price");
        shop._bigMoneyLabel = Scenes.Add<Text>("Big price");
        shop._notEnoughGold = Scenes.Object("Not enough gold");
        shop.gameObject.SetActive(true);
        Engine.Frame();
        // Gold amounts get thousands separators and prices a dollar sign with two decimals, so 10
        // shows as $10.00.
        Assert.Equal("10,000", shop._smallGoldLabel.text);
        Assert.Equal("150,000", shop._bigGoldLabel.text);
        Assert.Equal("$0.99", shop._smallMoneyLabel.text);
        Assert.Equal("$4.99", shop._mediumMoneyLabel.text);
        Assert.Equal("$10.00", shop._bigMoneyLabel.text);
        // Closing the shop hides the not-enough-gold notice.
        shop.gameObject.SetActive(false);
        Assert.False(shop._notEnoughGold.activeSelf);
    }

    [Fact]
    public void SmallUiParts()
    {
        var button = Scenes.Add<Button>("Button");
        // When enabled, the highlight gives the text the button's pressed colour, and when
        // disabled, the normal colour.
        var highlight = Scenes.Object("Highlight", null, false).AddComponent<ButtonHighlight>();
        highlight._button = button;
        highlight._text = Scenes.Add<Text>("Label");
        highlight.gameObject.SetActive(true);
        Assert.Equal(button.colors.pressedColor, highlight._text.color);
        highlight.gameObject.SetActive(false);
        Assert.Equal(button.colors.normalColor, highlight._text.color);

        PlayMission(1);
        // The objective label shows the current mission's description.
        Assert.Equal(Info(1)._description, GameObject.Find("Objective").GetComponent<Text>().text);

        var temporary = Scenes.Add<SelfDestruct>("Temporary");
        // SelfDestruct removes its object between 2.9 and 3.1 seconds.
        Engine.Run(2.9f);
        Assert.NotNull(GameObject.Find("Temporary"));
        Engine.Run(0.2f);
        Assert.Null(GameObject.Find("Temporary"));

        var charges = Scenes.Add<ChargesCondition>("Charges");
        charges.OnHit();
        charges.OnMiss();
        charges.OnMiss();
        // One hit and two misses are counted in private fields, which are read by reflection.
        Assert.Equal(1, typeof(ChargesCondition).GetField("_hits", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(charges));
        Assert.Equal(2, typeof(ChargesCondition).GetField("_misses", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(charges));
    }
}
