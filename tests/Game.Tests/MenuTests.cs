/*
 * Exercises the main menu scene. Each test seeds PlayerPrefs or static game fields, opens the menu
 * through Host, runs clicks and waits, then checks scene changes, UI text and sprites, printed log
 * lines and saved prefs. PlayerPrefs and static fields carry state between steps, so several tests
 * set that state before Host.Open, where the menu is expected to read it.
 */
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuOpensWithStoredSoundBalancesAndSignIn()
    {
        PlayerPrefs.SetInt(Prefs.Sound, 0);
        PlayerPrefs.SetInt(Prefs.SoftCurrency, 120);
        PlayerPrefs.SetInt(Prefs.HardCurrency, 3);
        PlayerPrefs.SetInt(Prefs.HighScore, 55);
        // Opening twice is deliberate. The connect-log assertion below allows at most one
        // "connected" line across both opens.
        Host.Open();
        Host.Open();

        Assert.False(GameVariables.SoundOn);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal("SoundOff", Host.Find<Image>("SoundImage").sprite.name);
        Assert.True(Playing(Sounds.MenuMusic));
        Assert.Equal(UM_ConnectionState.CONNECTED, UM_GameServiceManager.Instance.ConnectionSate);
        Assert.True(Printed("GameServices: connected") <= 1);
        Transform places = Host.Find<RectTransform>("PlacesForPressMe").transform;
        Vector3 pressMe = Host.Find<Button>("PressMe").transform.localPosition;
        // PressMe must sit exactly at one of the PlacesForPressMe children. Which child is not
        // fixed, so the test only checks membership.
        Assert.Contains(Enumerable.Range(0, places.childCount), i => places.GetChild(i).localPosition == pressMe);
        Assert.Equal(new[] { "120", "3", "55" }, new[] { Text("Coins"), Text("Diamonds"), Text("HighScore") });
    }

    [Fact]
    public void PlayFadesOutCachesTheVideoAndLoadsTheRunAfterADelay()
    {
        Do("click Play");
        Assert.True(Playing(Sounds.StartButton));
        Assert.True(Host.Find<Animation>("ButtonsFade").isPlaying);
        // The rewarded video for the game screen must already be cached right after Play is
        // clicked, before any scene load.
        Assert.True(Chartboost.hasRewardedVideo(CBLocation.GameScreen));
        // The two waits bracket the scene switch: the scene is still Menu at 0.6 seconds and is
        // Game by 0.8.
        Do("wait 0.6");
        Assert.Equal(Scenes.Menu, Scene);
        Do("wait 0.2");
        Assert.Equal(Scenes.Game, Scene);
        Do("wait 0.5");
        Assert.True(ElnoLia.Track.TrackPart.IsMoving);
    }

    [Fact]
    public void SoundToggleIsSavedAcrossStarts()
    {
        bool before = GameVariables.SoundOn;
        Do("click Sound");
        Assert.Equal(!before, GameVariables.SoundOn);
        Assert.Equal(before ? 0f : 1f, AudioListener.volume);
        Assert.Equal(before ? "SoundOff" : "SoundOn", Host.Find<Image>("SoundImage").sprite.name);
        // The static field is reverted before reopening, so the toggled value has to come back
        // from PlayerPrefs. For example, before = true gives SoundOn false and a stored 0.
        GameVariables.SoundOn = before;
        Host.Open();
        Assert.Equal(!before, GameVariables.SoundOn);
        Assert.Equal(before ? 0 : 1, PlayerPrefs.GetInt(Prefs.Sound));
    }

    [Fact]
    public void ShopOptionsAndStatsButtonsOpenTheirScenes()
    {
        foreach (string scene in new[] { Scenes.Shop, Scenes.Options, Scenes.Stats })
        {
            // The menu is reopened on each pass, so every button is clicked from a fresh menu and
            // not from the scene the last pass reached.
            Host.Open();
            Do("click " + scene, "wait 0.1");
            Assert.Equal(scene, Scene);
        }
    }

    [Fact]
    public void PressMeWindowFillsRowsOpensLinksSharesAndRates()
    {
        Do("click PressMe");
        PressMeWindow window = Host.Find<PressMeWindow>("PressMeWindow");
        PositonNameitem[] rows = Enumerable.Range(0, window.NamesParent.childCount).Select(i => window.NamesParent.GetChild(i).GetComponent<PositonNameitem>()).ToArray();
        // Exactly four rows are expected. Each row's name and position must come from the window's
        // own lists, in any order.
        Assert.Equal(4, rows.Length);
        Assert.All(rows, r => Assert.Contains(r.NameText.text, window.Names));
        Assert.All(rows, r => Assert.Contains(r.PositionText.text, window.Positions));
        Do("click Link 3", "click ShareFB", "click ShareTwitter", "click RateApp");
        // "Link 3" maps to the third row, so its URL is rows[2].link.
        Assert.Equal(1, Printed("OpenURL: " + rows[2].link));
        Assert.Equal(1, Printed("Share to Facebook: I like"));
        Assert.Equal(1, Printed("Share to Twitter: I like"));
        Assert.Equal(1, Printed("OpenURL: " + Links.GooglePlayApp));
        // There are four clicks, but only three Share analytics events are expected.
        Assert.Equal(3, Printed("Analytics: Share method="));
    }

    [Fact]
    public void StoryShowsContinueAfterTwoSecondsAndGoesOnClose()
    {
        // Clearing the static flag lets the story show again on this open.
        StoryController.Showed = false;
        Host.Open();
        // The Continue button must appear between 1.9 and 2.1 seconds after opening.
        Do("wait 1.9");
        Assert.False(Shown("Continue"));
        Do("wait 0.2");
        Assert.True(Shown("Continue"));
        Do("click Continue", "wait 1.6");
        Assert.False(Shown("Story"));
        // A second open in the same process must not bring the story back once it has been shown.
        Host.Open();
        Do("wait 0.1");
        Assert.False(Shown("Story"));
    }
}
