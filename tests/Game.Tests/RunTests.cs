/*
 * Plays whole runs in the game scene: track pieces, lane swipes, coin and power-up pickups,
 * scoring, death, the save-me and head-start offers, the result screen and the in-run settings.
 * Pieces and AssertEndToEnd inspect the live track, and Die hits a wall and requires the runner to
 * be dead, which later save-me and result clicks rely on. GameVariables flags and PlayerPrefs
 * carry over between steps, so values are often read before an action and compared after it.
 */
using System;
using System.Linq;
using ElnoLia;
using ElnoLia.Player;
using ElnoLia.Track;
using UnityEngine;
using VacuumShaders.CurvedWorld;
using Xunit;

public class RunTests : GameTest
{
    /// <summary>
    /// Collects every TrackPart in the scene, sorted by z, so neighbours in the array are
    /// neighbours on the track.
    /// </summary>
    private static TrackPart[] Pieces() =>
        Engine.SceneObjects.Select(g => g.GetComponent<TrackPart>()).Where(p => p != null).OrderBy(p => p.transform.position.z).ToArray();

    /// <summary>
    /// Each piece must start within 0.001 units of the previous piece's EndPoint, with no gap.
    /// Fewer than two pieces pass trivially.
    /// </summary>
    private static void AssertEndToEnd(TrackPart[] pieces)
    {
        for (int i = 1; i < pieces.Length; i++)
            Assert.True((pieces[i].transform.position - pieces[i - 1].EndPoint.position).magnitude < 0.001f);
    }

    private static ScoreManager Score => ScoreManager.Instance;

    /// <summary>
    /// Leaves the runner dead, which the save-me and result steps that follow need.
    /// </summary>
    private static void Die()
    {
        Meet<ElementPrefab>("Wall");
        Assert.False(PlayerMovement.isAlive);
    }

    [Fact]
    public void TrackMovesPiecesEndToEndReplacesPassedOnesSpeedsUpAndBends()
    {
        StartRun();
        TrackPart[] first = Pieces();
        // Six pieces exist at the start and again after 24 seconds, so passed pieces are replaced
        // one for one.
        Assert.Equal(6, first.Length);
        AssertEndToEnd(first);
        float bend = Host.Find<CurvedWorld_Controller>("CurvedWorld")._V_CW_Bend_Y;
        Do("swipe left", "wait 24");
        // Unity's overloaded == reports a destroyed object as null, so this shows the first piece
        // was destroyed.
        Assert.True(first[0] == null);
        Assert.Equal(6, Pieces().Length);
        AssertEndToEnd(Pieces());
        // Over the run, the speed must have grown past the base player speed.
        Assert.True(TrackPart.Speed > GameVariables.PlayerSpeed);
        Assert.NotEqual(bend, Host.Find<CurvedWorld_Controller>("CurvedWorld")._V_CW_Bend_Y);
    }

    [Fact]
    public void SwipesChangeLaneAndTrackWithTheCameraAndTheChosenSkinAndUpgrades()
    {
        // Skin 4 and upgrade levels 2, 3 and 5 for slots 0, 1 and 2 must be in effect once the run
        // starts.
        PlayerPrefs.SetInt(Prefs.UsedSkin, 4);
        PlayerPrefs.SetInt(Prefs.BoostUpPre + "0", 2);
        PlayerPrefs.SetInt(Prefs.BoostUpPre + "1", 3);
        PlayerPrefs.SetInt(Prefs.BoostUpPre + "2", 5);
        StartRun();
        // Skin 4 is expected to use mesh 1 but material 4, so the mesh and material indices
        // differ.
        Assert.Equal("SkinMesh1", PlayerMovement.PlayerPrefabSt.Mesh.sharedMesh.name);
        Assert.Equal("SkinMaterial4", PlayerMovement.PlayerPrefabSt.Mesh.material.name);
        // The stored upgrade levels must yield 5, 5 and 5.5 seconds for turbo, boost and magnet.
        Assert.Equal(new[] { 5f, 5f, 5.5f }, new[] { GameVariables.TurboTime, GameVariables.BoostTime, GameVariables.MagnetTime });
        Do("swipe left", "wait 0.2");
        // One left swipe moves the runner one lane, 0.25 to the left.
        Assert.Equal(-0.25f, Character.localPosition.x, 3);
        Do("swipe right", "swipe right", "swipe up", "wait 1");
        // Two right swipes move from -0.25 to 0.25, and the jump has reached height 0.45 within a
        // second.
        Assert.Equal(new Vector3(0.25f, 0.45f, 0), Character.localPosition);
        Assert.False(PlayerMovement.PlayerPrefabSt.Animator.GetBool(PlayerMovement.BottomBoolHash));
        Vector3 camera = PlayerMovement.Instance.CameraMovementTransform.localPosition;
        Assert.True(camera.x > 0 && camera.y > 0);
        // A down swipe drops the runner to -0.45 and sets the animator's bottom flag.
        Do("swipe down", "wait 0.3");
        Assert.Equal(-0.45f, Character.localPosition.y, 3);
        Assert.True(PlayerMovement.PlayerPrefabSt.Animator.GetBool(PlayerMovement.BottomBoolHash));
    }

    [Fact]
    public void CoinsAreCollectedCountedAndFillTheBonus()
    {
        StartRun();
        // A met coin must be parented under the pool. 0.4 seconds later it must be deactivated and
        // counted once.
        CoinPrefab coin = Meet<CoinPrefab>("Coin");
        Assert.Equal(MyPrefabPool.Transform, coin.transform.parent);
        Do("wait 0.4");
        Assert.False(coin.gameObject.activeSelf);
        Assert.Equal(1, Score.Coins);
        Do("swipe left", "wait 26");
        // At least 11 coins in 26 seconds give the 2x factor and the shield from a full bonus
        // radial.
        Assert.True(Score.Coins >= 11);
        Assert.Equal(Score.Coins.ToString(), Text("CoinCount"));
        Assert.Equal("2x", Text("ScoreFactor"));
        Assert.True(GameVariables.Shield);
    }

    [Fact]
    public void ScoreFollowsDistanceTimesTheMultiplierWithMilestonesAndAchievementsOnce()
    {
        UM_GameServiceManager.Instance.Connect();
        StartRun();
        float score = Score.Score, distance = Score.distance;
        Do("wait 1");
        // At 1x, the score grows by half the distance covered.
        Assert.Equal((Score.distance - distance) / 2, Score.Score - score, 3);
        for (int i = 0; i < 10; i++) ScoreManager.IncreaseFactor(ScoreItem.Coin);
        Assert.Equal("2x", Text("ScoreFactor"));
        score = Score.Score;
        distance = Score.distance;
        Do("wait 1");
        // At 2x, the score grows by the full distance covered.
        Assert.Equal(Score.distance - distance, Score.Score - score, 3);
        // Setting the distance to 501 triggers the 500 km milestone and unlocks the achievement
        // once.
        Score.distance = 501;
        Do("wait 0.2");
        Assert.Equal("500 km", Text("MileStone"));
        Assert.Equal(1, Printed("achievement " + Achievments.Dist500 + " unlocked"));
        Assert.True(PlayerPrefsElite.GetBoolean(Prefs.Ach_500km));
        Die();
        // In a fresh run the same distance must not unlock it again, since its flag stays stored.
        Do("click NoThanks", "click PlayAgain", "wait 0.5");
        Score.distance = 501;
        Do("wait 0.2");
        Assert.Equal(1, Printed("achievement " + Achievments.Dist500 + " unlocked"));
    }

    [Fact]
    public void PowerUpsTakeEffectAndEndWithTheirTimers()
    {
        StartRun();
        float speed = TrackPart.Speed;
        Meet<PowerUpPrefab>("BoostPowerUp");
        Assert.True(GameVariables.Boost);
        // Boost adds its speed to the current track speed, within 0.01.
        Assert.Equal(speed + GameVariables.BoostSpeed, TrackPart.Speed, 0.01f);
        Meet<PowerUpPrefab>("MagnetPowerUp");
        Assert.Equal(new[] { PowerUpType.Boost, PowerUpType.Magnet }, Score.PowerUpTimers.Select(t => t.PowerUpType));
        // A pooled coin is built from the first prefab of the first track and placed at a fixed
        // point. It must be collected within 0.4 seconds while the magnet runs.
        CoinPrefab coin = (CoinPrefab)MyPrefabPool.Take(Host.Find<TrackManager>("TrackManager").Groups[0].Tracks[0].prefabs[0].Prefab);
        coin.transform.position = new Vector3(0.5f, 0.4f, 0.5f);
        Do("wait 0.4");
        Assert.Equal(1, Score.Coins);
        Meet<PowerUpPrefab>("ShieldPowerUp");
        Assert.True(GameVariables.Shield);
        Meet<PowerUpPrefab>("TurboPowerUp");
        Assert.True(GameVariables.TurboMode);
        // Turbo takes over the Boost timer in slot zero.
        Assert.Equal(PowerUpType.Turbo, Score.PowerUpTimers[0].PowerUpType);
        Meet<PowerUpPrefab>("DiamondPowerUp");
        // The diamond is saved straight to PlayerPrefs and shown in the run UI.
        Assert.Equal(1, PlayerPrefs.GetInt(Prefs.HardCurrency));
        Assert.Equal("1", Text("DiamondCount"));
        Meet<PowerUpPrefab>("BouncePowerUp");
        Do("wait 0.3");
        // Bounce lifts the runner to the jump height of 0.45.
        Assert.Equal(0.45f, Character.localPosition.y, 3);
        // After 3.5 more seconds every timer has ended: turbo, shield and magnet are off, and the
        // speed is back within 0.1 of its start.
        Do("wait 3.5");
        Assert.False(GameVariables.TurboMode || GameVariables.Shield);
        Assert.False(Shown("Magnet"));
        Assert.True(TrackPart.Speed < speed + 0.1f);
        Assert.All(Score.PowerUpTimers, t => Assert.False(t.puTimerActive));
    }

    [Fact]
    public void AnObstacleKillsTheRunnerAndOffersTheSaveMe()
    {
        UM_GameServiceManager.Instance.Connect();
        StartRun();
        Die();
        // Death stops the track, counts one death, submits that total of 1 to the death
        // leaderboard, shows the death particles and offers the save-me.
        Assert.False(TrackPart.IsMoving);
        Assert.Equal(1, PlayerPrefs.GetInt(Prefs.TotalDeath));
        Assert.Equal(1, Printed("score 1 submitted to " + LeaderBoards.Death));
        Assert.True(PlayerMovement.PlayerPrefabSt.DeathParticles.activeSelf);
        Assert.True(Shown("SaveMePanel"));
    }

    [Fact]
    public void TurboOrAShieldDestroysTheObstacle()
    {
        StartRun();
        Meet<PowerUpPrefab>("ShieldPowerUp");
        ElementPrefab wall = Meet<ElementPrefab>("Wall");
        Assert.True(PlayerMovement.isAlive);
        // The shield is spent on the wall: the runner survives, the shield flag clears and the
        // wall is deactivated.
        Assert.False(GameVariables.Shield);
        Assert.False(wall.gameObject.activeSelf);
        Meet<PowerUpPrefab>("TurboPowerUp");
        wall = Meet<ElementPrefab>("Wall");
        // During turbo the runner survives the wall and the shield flag is set.
        Assert.True(PlayerMovement.isAlive && GameVariables.Shield);
        Assert.False(wall.gameObject.activeSelf);
        // Neither collision counts a death.
        Assert.Equal(0, PlayerPrefs.GetInt(Prefs.TotalDeath));
    }

    [Fact]
    public void SaveMeByVideoContinuesTheRunAndDecliningShowsTheResult()
    {
        StartRun();
        Do("swipe left", "wait 0.3");
        Die();
        // Watching the video revives the runner, counts one video save, and places the runner at x
        // 0 and y -0.45.
        Do("click WatchSaveMe", "wait 0.2");
        Assert.True(PlayerMovement.isAlive && TrackPart.IsMoving);
        Assert.Equal(1, GameUI.instance.GetSafeMeCount(false));
        Assert.Equal(new Vector3(0, -0.45f, 0), Character.localPosition);
        Die();
        Do("click NoThanks");
        Assert.True(Shown("ResultPanel"));
        // The declined result logs the one video save.
        Assert.Equal(1, Printed("videosafe=1"));
    }

    [Fact]
    public void SaveMeIsPaidWithDiamondsRefusedWhenShortAndTheFirstUnlocksOnce()
    {
        StartRun();
        Die();
        // With no diamonds, paying leaves the runner dead. With exactly one diamond it revives and
        // spends it, leaving 0.
        Do("click PaySaveMe");
        Assert.False(PlayerMovement.isAlive);
        PlayerPrefs.SetInt(Prefs.HardCurrency, 1);
        Do("click PaySaveMe");
        Assert.True(PlayerMovement.isAlive);
        Assert.Equal(0, PlayerPrefs.GetInt(Prefs.HardCurrency));
        Assert.Equal(1, GameUI.instance.GetSafeMeCount(true));
        Assert.Equal(1, Printed("achievement " + Achievments.SafeMe1 + " unlocked"));
        Do("wait 0.2");
        Die();
        // A later video save must not log the SafeMe1 unlock again.
        Do("click WatchSaveMe", "wait 0.2");
        Assert.Equal(1, Printed("achievement " + Achievments.SafeMe1 + " unlocked"));
        // If the offer is ignored, the result panel appears between 4.9 and 5.1 seconds after
        // death.
        Die();
        Do("wait 4.9");
        Assert.False(Shown("ResultPanel"));
        Do("wait 0.2");
        Assert.True(Shown("ResultPanel"));
    }

    [Fact]
    public void HeadStartForAVideoStartsTurboAndIsReported()
    {
        StartRun();
        // The head-start panel shows at run start. Taking it sets turbo and hides the panel.
        Assert.True(Shown("HeadStartPanel"));
        Do("click HeadStart");
        Assert.True(HeadStartUI.UsedHeadStart && GameVariables.TurboMode);
        Assert.False(Shown("HeadStartPanel"));
        Do("wait 4");
        Die();
        Do("click NoThanks");
        // After declining the save-me, the result reports the used head start once.
        Assert.Equal(1, Printed("headstart=True"));
    }

    [Fact]
    public void HeadStartPanelHidesUnused()
    {
        StartRun();
        // Left untouched for 4 seconds, the panel hides and no head start is counted.
        Do("wait 4");
        Assert.False(Shown("HeadStartPanel"));
        Assert.False(HeadStartUI.UsedHeadStart);
    }

    [Fact]
    public void ResultSavesTheRecordCoinsAndTotalsCountsUpAndPlaysAgain()
    {
        UM_GameServiceManager.Instance.Connect();
        PlayerPrefs.SetInt(Prefs.SoftCurrency, 50);
        PlayerPrefs.SetInt(Prefs.TotalCoins, 7);
        PlayerPrefs.SetInt(Prefs.TotalDistance, 10);
        PlayerPrefs.SetInt(Prefs.LongestRide, 1000);
        StartRun();
        for (int i = 0; i < 3; i++) ScoreManager.AddCoin();
        Do("wait 2");
        Die();
        Do("click NoThanks");
        // The expected result score is the truncated run score plus the three coins added, e.g.
        // 120.7 becomes 123.
        int score = (int)Score.Score + 3, distance = (int)Score.distance;
        Assert.Equal(score.ToString(), Text("ResultScore"));
        Assert.True(Shown("NewRecord"));
        Assert.Equal(score, PlayerPrefs.GetInt(Prefs.HighScore));
        Assert.Equal(1, Printed("score " + score + " submitted to " + LeaderBoards.HighScore));
        // Soft currency is 50 + 3 = 53 and total coins 7 + 3 = 10. Total distance is 10 plus this
        // run's distance. The longest ride stays 1000 because this short run is below it.
        Assert.Equal(new[] { 53, 10, 10 + distance, 1000 }, new[] { Prefs.SoftCurrency, Prefs.TotalCoins, Prefs.TotalDistance, Prefs.LongestRide }.Select(k => PlayerPrefs.GetInt(k)));
        Do("wait 2");
        // After the count-up, the coins, soft currency and high score labels show their final
        // values.
        Assert.Equal(new[] { "3", "53", Text("ResultScore") }, new[] { Text("ResultCoins"), Text("ResultSoftCurrency"), Text("ResultHighScore") });
        Do("click ShareScore", "click Leaderboard");
        Assert.Equal(1, Printed("Share to Facebook: I got " + score + " scores"));
        Assert.Equal(1, Printed("GameServices: leaderboards shown"));
        ScoreManager old = Score;
        Do("click PlayAgain", "wait 0.1");
        Assert.Equal(Scenes.Game, Scene);
        // The old manager reads as null once destroyed, and a new one exists for the new run.
        Assert.True(old == null && Score != null);
        Do("swipe left");
        // After the replay, exactly one audio source in the scene plays the swipe clip.
        Assert.Single(Engine.SceneObjects.SelectMany(g => g.GetComponents<AudioSource>()), s => s.isPlaying && s.clip.name == Sounds.SwipeLR);
    }

    [Fact]
    public void ResultKeepsAHigherRecordAndItsMenuAndLeaderboardSignIn()
    {
        PlayerPrefs.SetInt(Prefs.HighScore, 100000);
        PlayerPrefs.SetInt(Prefs.LongestRide, 1);
        StartRun();
        Do("wait 2");
        Die();
        Do("click NoThanks", "wait 2");
        Assert.False(Shown("NewRecord"));
        // A lower score keeps the stored 100000, while this run's distance replaces the stored
        // longest ride of 1.
        Assert.Equal(100000, PlayerPrefs.GetInt(Prefs.HighScore));
        Assert.Equal("100000", Text("ResultHighScore"));
        Assert.Equal((int)Score.distance, PlayerPrefs.GetInt(Prefs.LongestRide));
        // While disconnected, the leaderboard button must still end with the leaderboards shown.
        UM_GameServiceManager.Instance.Disconnect();
        Do("click Leaderboard");
        Assert.Equal(1, Printed("GameServices: leaderboards shown"));
        Do("click Menu", "wait 0.6");
        Assert.Equal(Scenes.Menu, Scene);
    }

    [Fact]
    public void SettingsPanelPausesAndItsSlidersSetTheSpeeds()
    {
        // The sliders change these static speeds, so they are restored in finally for the tests
        // that follow.
        float[] saved = { GameVariables.BoostSpeed, GameVariables.TurboSpeed };
        try
        {
            StartRun();
            Do("click Settings");
            // The panel sets timeScale to 0, so a second of waiting adds no score.
            Assert.Equal(0f, Time.timeScale);
            float score = Score.Score;
            Do("wait 1");
            Assert.Equal(score, Score.Score);
            Do("slide PlayerSpeed 0.5", "slide BoostSpeed 1", "slide BoostTime 0.5", "slide TurboSpeed 0.5", "slide TurboTime 1");
            // The asserted slider mapping is: player speed 0.5 gives 2.25 (also applied to the
            // track), boost speed 1 gives 9, boost time 0.5 gives 10, turbo speed 0.5 gives 4.5,
            // and turbo time 1 gives 9.
            Assert.Equal(2.25f, TrackPart.Speed, 3);
            Assert.Equal("2.25", Text("PlayerSpeedValue"));
            Assert.Equal(new[] { 2.25f, 9f, 10f, 4.5f, 9f }, new[] { GameVariables.PlayerSpeed, GameVariables.BoostSpeed, GameVariables.BoostTime, GameVariables.TurboSpeed, GameVariables.TurboTime });
            Do("click CloseSettings");
            // Closing the panel sets timeScale back to 1.
            Assert.Equal(1f, Time.timeScale);
        }
        finally
        {
            GameVariables.BoostSpeed = saved[0];
            GameVariables.TurboSpeed = saved[1];
        }
    }
}
