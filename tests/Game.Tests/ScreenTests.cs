/*
 * Checks the options and stats screens reached from the menu. The sound toggle is applied and
 * saved, stored stats are shown with their units, and the achievements and leaderboards buttons
 * connect to game services first when disconnected.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : GameTest
{
    [Fact]
    public void OptionsApplyToggleAndSaveTheSound()
    {
        // A stored 0 must open the options screen with sound off, and one click turns it on and
        // saves 1.
        PlayerPrefs.SetInt(Prefs.Sound, 0);
        Do("click Options");
        Assert.False(GameVariables.SoundOn);
        Assert.Equal("SoundOff", Host.Find<Image>("SoundImage").sprite.name);
        Do("click Sound");
        Assert.True(GameVariables.SoundOn);
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt(Prefs.Sound));
        Do("click Back");
        Assert.Equal(Scenes.Menu, Scene);
    }

    [Fact]
    public void StatsShowTheStoredValues()
    {
        PlayerPrefs.SetInt(Prefs.HighScore, 55);
        PlayerPrefs.SetInt(Prefs.LongestRide, 47);
        PlayerPrefs.SetInt(Prefs.TotalDeath, 2);
        PlayerPrefs.SetInt(Prefs.TotalDistance, 94);
        PlayerPrefs.SetInt(Prefs.TotalCoins, 13);
        Do("click Stats");
        Assert.Equal(new[] { "55 points", "47 km", "2", "94 km", "13" },
            new[] { Text("HighScore"), Text("LongestRide"), Text("TotalDeaths"), Text("TotalDistance"), Text("TotalCoins") });
        Do("click Back");
        Assert.Equal(Scenes.Menu, Scene);
    }

    [Fact]
    public void AchievementsAndLeaderboardsSignInFirstWhenNeeded()
    {
        Do("click Stats");
        UM_GameServiceManager.Instance.Disconnect();
        Do("click Achievements");
        Assert.Equal(1, Printed("GameServices: achievements shown"));
        // The connected line must be printed before the achievements line, so sign-in completes
        // first.
        Assert.True(Engine.Printed.IndexOf("GameServices: connected") < Engine.Printed.IndexOf("GameServices: achievements shown"));
        Do("click Leaderboards");
        Assert.Equal(1, Printed("GameServices: leaderboards shown"));
        // After a second disconnect, a leaderboard click shows the leaderboards again without
        // showing achievements a second time.
        UM_GameServiceManager.Instance.Disconnect();
        Do("click Leaderboards");
        Assert.Equal(2, Printed("GameServices: leaderboards shown"));
        Assert.Equal(1, Printed("GameServices: achievements shown"));
    }
}
