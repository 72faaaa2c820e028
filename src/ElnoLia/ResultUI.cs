/*
 * Builds the game-over screen from the running ScoreManager. The shown score is the run score plus
 * the coins. The highscore, currencies and lifetime totals are saved through PlayerPrefsElite, and
 * the Counting coroutine then counts the coin part up on screen. Each ShowResult call adds the
 * run's coins to the saved soft currency and totals, submits leaderboard scores when the game
 * service is connected and sends a GameOver analytics event. The leaderboard button connects on
 * demand and opens the board from the connection callback. GoToTheMenu loads the menu
 * asynchronously and holds activation until the game scene is unloaded.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.Analytics;
using VacuumShaders.CurvedWorld;

namespace ElnoLia
{
    public class ResultUI : MonoBehaviour
    {
        /// <summary>
        /// Set by Awake, so it points to the ResultUI that woke most recently.
        /// </summary>
        public static ResultUI Instance;

        public GameObject UIPanel;

        public Text ResultLabel;

        public GameObject NewRecord;

        [Header("Score")]
        public Text CurrentScore;
        public Text CurrentCoins;
        public Text CurrentHighscore;

        [Header("Currency")]
        public Text HardCurrencyText;
        public Text SoftCurrencyText;
        /// <summary>
        /// Saved soft currency read at ShowResult, before this run's coins are added; Counting
        /// animates from it.
        /// </summary>
        private int softCurrency;

        private int score;
        private int coins;
        private bool newHighScore;

        /// <summary>
        /// Progress of the count-up; starts at 0 and rises by CountingSpeed per second until it
        /// passes 1.
        /// </summary>
        private float t;
        private int scoreBeforeCoins;

        /// <summary>
        /// Rate of t per second: the default 2 makes the count-up take about half a second after
        /// its one-second delay.
        /// </summary>
        public float CountingSpeed = 2f;

        /// <summary>
        /// Set when the leaderboard is requested while disconnected, so that the connection
        /// callback opens it later.
        /// </summary>
        private bool taskOpenLeaderBoard = false;

        void Awake ()
        {
            Instance = this;
            // The result panel and record badge stay hidden until ShowResult runs.
            UIPanel.SetActive(false);
            NewRecord.SetActive(false);
        }

        public void PlayAgain ()
        {
            // Restarts the run by reloading the active scene by its build index.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        private Coroutine _loadMenu;
        public void GoToTheMenu ()
        {
            // Only the first tap starts LoadMenu; the handle is not cleared here, so later taps do
            // nothing.
            if(_loadMenu==null)
            {
                _loadMenu=StartCoroutine(LoadMenu());
            }
        }

        public void ShowResult ()
        {
            newHighScore = false;
            // Without a ScoreManager there is nothing to show, and the panel stays hidden.
            if (ScoreManager.Instance == null) return;
            softCurrency = PlayerPrefsElite.GetInt(Prefs.SoftCurrency);
            HardCurrencyText.text = PlayerPrefsElite.GetInt(Prefs.HardCurrency).ToString();
            CurrentHighscore.text = PlayerPrefsElite.GetInt(Prefs.HighScore).ToString();

            UIPanel.SetActive(true);

            // The shown score is the run score plus one point per coin. scoreBeforeCoins keeps the
            // value before coins so Counting can animate the coin part.
            score = (int)ScoreManager.Instance.Score;
            scoreBeforeCoins = score;
            coins = ScoreManager.Instance.Coins;
            score += coins;

            CurrentScore.text = score.ToString();
            // The coin count is shown as 0 and counts up in Counting.
            CurrentCoins.text = "0";
            SoftCurrencyText.text = softCurrency.ToString();

            // Compared before the record is overwritten; a score equal to the record does not
            // count as a new one.
            newHighScore = PlayerPrefsElite.GetInt(Prefs.HighScore) < score;
            if(newHighScore)
            {
                NewRecord.SetActive(true);
                SoundManager.PlaySound(Sounds.NewRecord, true, false);

                // The saved record becomes the run total including coins.
                PlayerPrefsElite.SetInt(Prefs.HighScore, score);
            }

            // Report HighScore. The saved record goes out with each connected run, so one set
            // offline reaches the leaderboard with the next connected run.
            if(UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
            {
                UM_GameServiceManager.Instance.SubmitScore(LeaderBoards.HighScore, PlayerPrefsElite.GetInt(Prefs.HighScore));
            }

            // The coins are stored at once; Counting only animates the text from the old balance.
            PlayerPrefsElite.SetInt(Prefs.SoftCurrency, softCurrency + coins);

            // newHighScore is passed so that the record label changes only after the count-up
            // ends.
            StartCoroutine(Counting(newHighScore));

            SetStats();

            // Report to analytics
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            
            parameters.Add("coins", coins);
            parameters.Add("score", score);
            parameters.Add("distance", (int)ScoreManager.Instance.distance);
            parameters.Add("paidsafe", GameUI.instance.GetSafeMeCount(true));
            parameters.Add("videosafe", GameUI.instance.GetSafeMeCount(false));
            parameters.Add("headstart", HeadStartUI.UsedHeadStart);
            parameters.Add("usedSkin", PlayerPrefsElite.GetInt(Prefs.UsedSkin));

            Analytics.CustomEvent("GameOver", parameters);
            
        }

        /// <summary>
        /// Adds this run to the lifetime totals: coins and truncated distance are summed into saved
        /// values, and the longest ride is kept as a maximum. With a saved distance of 3000 and a
        /// run of 412.7, it stores 3412 and, if connected, submits 3412.
        /// </summary>
        private void SetStats()
        {
            // Total STARS
            int totalCoins = PlayerPrefsElite.GetInt (Prefs.TotalCoins);
            totalCoins += coins;
            PlayerPrefsElite.SetInt (Prefs.TotalCoins, totalCoins);
            // Report coins
            if(UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
            {
                UM_GameServiceManager.Instance.SubmitScore(LeaderBoards.TotalCoins, totalCoins);
            }
            // Total DISTANCE
            int totalDistance = PlayerPrefsElite.GetInt (Prefs.TotalDistance);
            PlayerPrefsElite.SetInt (Prefs.TotalDistance, totalDistance + (int)ScoreManager.Instance.distance);
            // Report distance
            if(UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
            {
                UM_GameServiceManager.Instance.SubmitScore(LeaderBoards.TotalDistance, totalDistance + (int)ScoreManager.Instance.distance);
            }
            // LONGEST RIDE
            if(PlayerPrefsElite.GetInt(Prefs.LongestRide) < (int)ScoreManager.Instance.distance)
            {
                PlayerPrefsElite.SetInt(Prefs.LongestRide, (int)ScoreManager.Instance.distance);
            }

        }

        /// <summary>
        /// Waits one second, then eases the three texts from their start values to their totals.
        /// Mathf.Lerp clamps t, so the frame where t passes 1 shows the exact totals before the
        /// loop stops. With 1200 before coins, 30 coins and t = 0.5, the score shows 1,215 and the
        /// coins show 15.
        /// </summary>
        private IEnumerator Counting(bool newRecord)
        {
            yield return new WaitForSeconds(1f);
            while (t <= 1f)
            {
                t += CountingSpeed * Time.deltaTime;

                SoundManager.PlaySound(Sounds.Counting, true);

                CurrentScore.text = Mathf.Lerp(scoreBeforeCoins, scoreBeforeCoins + coins, t).ToString("N0");
                CurrentCoins.text = Mathf.Lerp(0f, coins, t).ToString("N0");
                SoftCurrencyText.text = Mathf.Lerp(softCurrency, softCurrency + coins, t).ToString("N0");
                yield return null;
            }

            if(newRecord)
            {
                // Copies the final formatted score, so the record label matches what the score
                // shows.
                CurrentHighscore.text = CurrentScore.text;
            }

        }

        #region share

        public void FBSharing ()
        {
            UM_ShareUtility.FacebookShare ("I got " + score + " scores in ElnoLia! https://play.google.com/store/apps/details?id=com.zalvatec.elnolia");

            // report to analytics
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            parameters.Add ("method", "fb");
            // Location 1 marks shares from the result screen; the press-me window reports location
            // 0.
            parameters.Add ("location", 1);
            Analytics.CustomEvent ("Share", parameters);
        }

        #endregion share

        #region leaderBoard

        public void ShowLeaderBoard()
        {
            // Report to analytics
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            parameters.Add ("location", 1);
            Analytics.CustomEvent("ShowLB", parameters);

            if(UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
            {
                UM_GameServiceManager.Instance.ShowLeaderBoardsUI();
            }
            else
            {
                // The request is kept so that OnConnectionStateChnaged can open the board once the
                // connection completes.
                taskOpenLeaderBoard = true;

                if(UM_GameServiceManager.Instance.ConnectionSate != UM_ConnectionState.CONNECTED)
                {
                    UM_GameServiceManager.Instance.Connect();
                }
            }
        }

        void OnConnectionStateChnaged (UM_ConnectionState state)
        {
            // Opens the board only for a pending request, then clears the request so later
            // reconnects do not open it again.
            if(state == UM_ConnectionState.CONNECTED && taskOpenLeaderBoard)
            {
                UM_GameServiceManager.Instance.ShowLeaderBoardsUI();
                taskOpenLeaderBoard = false;
            }
        }

        void OnEnable ()
        {
            // A request left over from before the object was disabled is dropped.
            taskOpenLeaderBoard = false;
            UM_GameServiceManager.OnConnectionStateChnaged += OnConnectionStateChnaged;
        }

        void OnDisable ()
        {
            // Unsubscribing keeps the static event from calling back into a disabled object.
            UM_GameServiceManager.OnConnectionStateChnaged -= OnConnectionStateChnaged;
        }

        #endregion leaderBoard

        #region LoadAsync

        private AsyncOperation _asyncOperation;
        /// <summary>
        /// Loads the menu in the background with activation held back. It first waits at least half
        /// a second of real time, which keeps running when Time.timeScale is 0. It then waits until
        /// progress reaches 0.9, where Unity pauses a load whose activation is disabled. Finally it
        /// switches to the Game snapshot instantly, unloads the game scene and lets the menu
        /// activate.
        /// </summary>
        private IEnumerator LoadMenu()
        {
            SoundManager.StopMusic();

            _asyncOperation = SceneManager.LoadSceneAsync(Scenes.Menu);
            _asyncOperation.allowSceneActivation=false;

            float start=Time.realtimeSinceStartup;
            while(Time.realtimeSinceStartup<start+0.5f)
            {
                yield return null;
            }
            while(_asyncOperation.progress < 0.9f)
            {
                yield return null;
            }
            if(GameUI.instance != null) GameUI.instance.snapshots.Game.TransitionTo(0f);
            SceneManager.UnloadScene(Scenes.Game);

            _asyncOperation.allowSceneActivation = true;
        }

        #endregion LoadAsync
    }
}
