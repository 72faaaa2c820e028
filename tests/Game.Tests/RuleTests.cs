/*
 * Checks scoring and movement rules branch by branch: multiplier thresholds, distance milestones,
 * power-up timer slots, the coin bonus radial, speed capping and the curved-world turn. Most tests
 * start a run first, so ScoreManager.Instance and its UI exist. The speed test calls the TrackPart
 * statics directly.
 */
using System.Linq;
using ElnoLia;
using ElnoLia.Track;
using UnityEngine;
using VacuumShaders.CurvedWorld;
using Xunit;

/// <summary>
/// The rules the run rests on, each taken through its branches.
/// </summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// This refers to the singleton created by the current run, so it is only read after StartRun.
    /// </summary>
    private static ScoreManager Score => ScoreManager.Instance;

    [Fact]
    public void MultiplierRisesAtFivePointsThenThirtyThenFifty()
    {
        // Each loop stops one item short of the next threshold, so the single call after it proves
        // that this call alone crosses the threshold.
        StartRun();
        for (int i = 0; i < 9; i++) ScoreManager.IncreaseFactor(ScoreItem.Coin);
        Assert.Equal("1x", Text("ScoreFactor"));
        ScoreManager.IncreaseFactor(ScoreItem.Coin);
        Assert.Equal("2x", Text("ScoreFactor"));
        for (int i = 0; i < 14; i++) ScoreManager.IncreaseFactor(ScoreItem.PowerUp);
        Assert.Equal("2x", Text("ScoreFactor"));
        ScoreManager.IncreaseFactor(ScoreItem.PowerUp);
        Assert.Equal("3x", Text("ScoreFactor"));
        for (int i = 0; i < 9; i++) ScoreManager.IncreaseFactor(ScoreItem.Destruction);
        Assert.Equal("3x", Text("ScoreFactor"));
        ScoreManager.IncreaseFactor(ScoreItem.Destruction);
        Assert.Equal("4x", Text("ScoreFactor"));
        // The animated label must show the same factor as the static one.
        Assert.Equal("4x", Text("ScoreFactorAnimText"));
    }

    [Fact]
    public void MilestonesGoInOrderThenEveryFiveHundredAfterTheLast()
    {
        StartRun();
        // Distance 1001 shows the 1000 km milestone. Further frames at the same distance must not
        // advance to another milestone.
        Score.distance = 1001;
        Engine.Step(5);
        Assert.Equal("1000 km", Text("MileStone"));
        Engine.Step(5);
        Assert.Equal("1000 km", Text("MileStone"));
        // After 1000, milestones follow in steps of 500: 1500 and then 2000.
        Score.distance = 1501;
        Engine.Step(1);
        Assert.Equal("1500 km", Text("MileStone"));
        Score.distance = 2001;
        Engine.Step(1);
        Assert.Equal("2000 km", Text("MileStone"));
    }

    [Fact]
    public void PowerUpTimersRestartTheSameTypeLetTurboTakeOverBoostElseFillSlotZeroThenOne()
    {
        StartRun();
        // Two different types fill slot zero and then slot one. Turbo then replaces Boost in its
        // slot instead of taking a new one.
        Score.StartNewPowerUpTimer(PowerUpType.Magnet, 5);
        Score.StartNewPowerUpTimer(PowerUpType.Boost, 5);
        Assert.Equal(new[] { PowerUpType.Magnet, PowerUpType.Boost }, Score.PowerUpTimers.Select(t => t.PowerUpType));
        Score.StartNewPowerUpTimer(PowerUpType.Turbo, 5);
        Assert.Equal(new[] { PowerUpType.Magnet, PowerUpType.Turbo }, Score.PowerUpTimers.Select(t => t.PowerUpType));
        Do("wait 1");
        // Restarting Magnet after a second zeroes its timer in place. The Turbo timer in slot one
        // keeps its elapsed time above 0.9.
        Score.StartNewPowerUpTimer(PowerUpType.Magnet, 5);
        Assert.Equal(0f, Score.PowerUpTimers[0].puTimer);
        Assert.True(Score.PowerUpTimers[1].puTimer > 0.9f);
        // Boost now lands in slot one, replacing Turbo.
        Score.StartNewPowerUpTimer(PowerUpType.Boost, 2);
        Assert.Equal(new[] { PowerUpType.Magnet, PowerUpType.Boost }, Score.PowerUpTimers.Select(t => t.PowerUpType));
        // After 2.1 seconds the two-second Boost timer has stopped, while the five-second Magnet
        // timer still runs.
        Do("wait 2.1");
        Assert.Equal(new[] { true, false }, Score.PowerUpTimers.Select(t => t.puTimerActive));
    }

    [Fact]
    public void CoinBonusFiresOnTheCoinAfterAFullRadial()
    {
        StartRun();
        // Ten coins fill the radial to 1. The eleventh fires the bonus (a shield here) and empties
        // it. The twelfth restarts the fill at 0.1, one tenth per coin.
        for (int i = 0; i < 10; i++) ScoreManager.AddCoin();
        Assert.Equal(1f, Score.PowerUpBonusRadial.fillAmount);
        Assert.False(GameVariables.Shield);
        ScoreManager.AddCoin();
        Assert.True(GameVariables.Shield);
        Assert.Equal(0f, Score.PowerUpBonusRadial.fillAmount);
        ScoreManager.AddCoin();
        Assert.Equal(0.1f, Score.PowerUpBonusRadial.fillAmount, 3);
    }

    [Fact]
    public void TheFourthBonusOnlyResetsTheCount()
    {
        // With the stored bonus choice set to None, the eleventh coin grants nothing and only
        // resets the radial.
        PlayerPrefs.SetInt(Prefs.BoostBUsed, (int)BoostBonusEnum.None);
        StartRun();
        for (int i = 0; i < 11; i++) ScoreManager.AddCoin();
        Assert.False(GameVariables.Shield || GameVariables.Boost || GameVariables.TurboMode);
        Assert.Equal(0f, Score.PowerUpBonusRadial.fillAmount);
    }

    [Fact]
    public void SpeedPassesItsCapByOneStepAtMostAndAdditionalSpeedAddsUntilRestored()
    {
        // Starting 0.1 below the cap, one 0.3 step lands at cap + 0.2, so a step may cross the cap
        // once. A second step made while above the cap has no effect.
        TrackPart.Speed = GameVariables.MaxPlayerSpeed - 0.1f;
        TrackPart.RestoreSpeed();
        TrackPart.AddToSpeed(0.3f);
        Assert.Equal(GameVariables.MaxPlayerSpeed + 0.2f, TrackPart.Speed, 3);
        TrackPart.AddToSpeed(0.3f);
        Assert.Equal(GameVariables.MaxPlayerSpeed + 0.2f, TrackPart.Speed, 3);
        // AdditionalSpeed adds on top of the speed: 3 gives cap + 3.2. RestoreSpeed then returns
        // to cap + 0.2.
        TrackPart.AdditionalSpeed = 3f;
        Assert.Equal(GameVariables.MaxPlayerSpeed + 3.2f, TrackPart.Speed, 3);
        TrackPart.RestoreSpeed();
        Assert.Equal(GameVariables.MaxPlayerSpeed + 0.2f, TrackPart.Speed, 3);
    }

    [Fact]
    public void TurnFlattensTheBendThenBendsTheOtherWayAndEasesTheBiasBack()
    {
        StartRun();
        GameObject g = new GameObject("Turn");
        CurvedRandomTurn turn = g.AddComponent<CurvedRandomTurn>();
        // Equal idle bounds and very high change speeds keep the turn's phases short and fixed
        // within the stepped frames.
        turn.MinIdleTime = turn.MaxIdleTime = 0.5f;
        turn.ChangeBendSpeed = turn.ChangeBiasSpeed = 50f;
        CurvedWorld_Controller curved = g.GetComponent<CurvedWorld_Controller>();
        Engine.Step(1);
        float first = curved._V_CW_Bend_Y;
        // After one step the first bend has a magnitude between 10 and 20.
        Assert.InRange(System.Math.Abs(first), 10f, 20f);
        bool flat = false, biasMax = false;
        // Over 150 steps the bend must pass exactly through zero, and the bias must reach its
        // maximum at least once.
        for (int i = 0; i < 150; i++)
        {
            Engine.Step(1);
            flat |= curved._V_CW_Bend_Y == 0f;
            biasMax |= curved._V_CW_Bias_Y == turn.BiasMaxValue;
        }
        Assert.True(flat && biasMax);
        // At the end the bend has flipped sign, stays within 10 to 20, and the bias is back at its
        // minimum.
        Assert.True(first * curved._V_CW_Bend_Y < 0);
        Assert.InRange(System.Math.Abs(curved._V_CW_Bend_Y), 10f, 20f);
        Assert.Equal(turn.BiasMinValue, curved._V_CW_Bias_Y);
    }
}
