/*
 * Shows saved player totals on the stats screen and opens the game-service achievements or
 * leaderboard views. Start reads each stat from PlayerPrefsElite once and adds its unit. When the
 * service is not connected, the requested view is stored in a flag and a connection is started.
 * The connection-state handler then opens that view once the state reaches CONNECTED.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class StatsUI : MonoBehaviour {

    public Text HihgScoreText;
    public Text LongRideText;
    public Text TotalDeathText;
    public Text TotalDistanceText;
    public Text TotalCoinsText;

    /// <summary>
    /// Pending view requests set while the service is disconnected; the next CONNECTED event uses
    /// them and clears both.
    /// </summary>
    bool taskOpenAchievements;
    bool taskOpenLeaderBoard;
    public void Start()
    {
        Analytics.CustomEvent("VisitStats", null);

        int value = PlayerPrefsElite.GetInt(Prefs.HighScore);
        HihgScoreText.text = value.ToString() + " points";

        value = PlayerPrefsElite.GetInt(Prefs.LongestRide);
        LongRideText.text = value.ToString() + " km";

        value = PlayerPrefsElite.GetInt(Prefs.TotalDeath);
        TotalDeathText.text = value.ToString();

        value = PlayerPrefsElite.GetInt(Prefs.TotalDistance);
        TotalDistanceText.text = value.ToString() + " km";

        value = PlayerPrefsElite.GetInt(Prefs.TotalCoins);
        TotalCoinsText.text = value.ToString();
    }

    public void SwitchMenu()
    {
        PlayButtonSound();
        SceneManager.LoadScene(Scenes.Menu);
    }

    public void OpenAchievmentsUI()
    {
        PlayButtonSound();
        if (SA_Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
        {
            SA_Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI();
            // The achievements view logs ShowLB with location 0; opening the leaderboard logs
            // nothing.
            Analytics.CustomEvent("ShowLB", new Dictionary<string, object>
            {
                { "location", 0 }
            });
        }
        else
        {
            taskOpenAchievements = true;
            LoginGameSevices();
        }
    }

    public void OpenLeaderBoardUI()
    {
        PlayButtonSound();
        if (SA_Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
        {
            SA_Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardsUI();
        }
        else
        {
            taskOpenLeaderBoard = true;
            LoginGameSevices();
        }
    }

    public void LoginGameSevices()
    {
        if (SA_Singleton<UM_GameServiceManager>.Instance.ConnectionSate != UM_ConnectionState.CONNECTED)
            SA_Singleton<UM_GameServiceManager>.Instance.Connect();
    }

    private void OnConnectionStateChnaged(UM_ConnectionState state)
    {
        if (state == UM_ConnectionState.CONNECTED)
        {
            // If both requests are pending, only the leaderboard opens because it is checked
            // first. Both flags are cleared either way.
            if (taskOpenLeaderBoard)
                SA_Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardsUI();
            else if (taskOpenAchievements)
                SA_Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI();
            taskOpenLeaderBoard = taskOpenAchievements = false;
        }
    }

    public void PlayButtonSound()
    {
        SoundManager.PlaySound(Sounds.Buttons);
    }

    /// <summary>
    /// The handler is attached only while enabled. A connection that completes after the object is
    /// disabled leaves the flags set until a later CONNECTED event arrives while it is enabled.
    /// </summary>
    void OnEnable()
    {
        UM_GameServiceManager.OnConnectionStateChnaged += OnConnectionStateChnaged;
    }

    void OnDisable()
    {
        UM_GameServiceManager.OnConnectionStateChnaged -= OnConnectionStateChnaged;
    }
}
