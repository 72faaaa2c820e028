/*
 * Starts the run's music and track when the game scene starts, and drives the save-me offer that
 * PlayerCollision opens when the runner dies. OfferSaveMe shows the price and starts a countdown
 * of one text change per second. Paying diamonds, or a finished video from either ad source, leads
 * to Continue, which stops the countdown and resumes the runner and the track. Decline, or the
 * countdown's end, hands over to ResultUI instead. The static instance is set in Awake, and paid
 * and video save-mes are counted apart for GetSafeMeCount.
 */
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;
using ElnoLia.Player;
using ElnoLia.Track;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace ElnoLia
{
    [System.Serializable]
    public class GameSnapshots
    {
        public AudioMixerSnapshot Game;
    }

    /// <summary>
    /// Starts the run and, when the runner dies, offers the save-me: pay diamonds or watch a video to
    /// go on. Declining, or the countdown running out, shows the result.
    /// </summary>
    public class GameUI : MonoBehaviour
    {
        public static GameUI instance;

        public GameSnapshots snapshots = new GameSnapshots();

        [Header("SaveMe")]
        public GameObject SaveMePanel;
        public Text CountdownText;
        public Text PriceText;
        /// <summary>
        /// The price is in diamonds, read from and written back to Prefs.HardCurrency by PaySaveMe.
        /// </summary>
        public int SaveMePrice = 1;
        public int SaveMeSeconds = 5;

        private int paidSaveMe;
        private int videoSaveMe;
        /// <summary>
        /// Held so that Continue and Decline can stop the countdown that OfferSaveMe started.
        /// </summary>
        private Coroutine countdown;

        private void Awake()
        {
            instance = this;
            SaveMePanel.SetActive(false);
        }

        private void Start()
        {
            SoundManager.PlayMusic(Sounds.GameMusic);
            PlayerMovement.isAlive = true;
            TrackPart.StartMove();
        }

        public void OfferSaveMe()
        {
            PriceText.text = SaveMePrice.ToString();
            SaveMePanel.SetActive(true);
            countdown = StartCoroutine(Countdown());
        }

        private IEnumerator Countdown()
        {
            // With SaveMeSeconds at 5 the text reads 5, 4, 3, 2, 1, each shown for a second, and
            // then Decline runs; a value of zero or less goes straight to Decline.
            for (int left = SaveMeSeconds; left > 0; left--)
            {
                CountdownText.text = left.ToString();
                yield return new WaitForSeconds(1f);
            }
            Decline();
        }

        /// <summary>
        /// Refused when the diamonds are short of the price.
        /// </summary>
        public void PaySaveMe()
        {
            int diamonds = PlayerPrefsElite.GetInt(Prefs.HardCurrency);
            if (diamonds < SaveMePrice) return;
            // The reduced balance is saved before the HUD's diamond count is refreshed, so the
            // refresh shows the new total.
            PlayerPrefsElite.SetInt(Prefs.HardCurrency, diamonds - SaveMePrice);
            ScoreManager.UpdateDiamond();
            paidSaveMe++;
            Continue();
        }

        /// <summary>
        /// Unity Ads first, else the Chartboost video that the menu cached for the game screen.
        /// </summary>
        public void WatchSaveMeVideo()
        {
            if (Advertisement.IsReady(AdsVideoZone.SafeMe))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show(AdsVideoZone.SafeMe, options);
            }
            else if (Chartboost.hasRewardedVideo(CBLocation.GameScreen))
            {
                // The handler is added only for this showing and removed in its own callback, so a
                // later video does not call Continue again.
                Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
                Chartboost.showRewardedVideo(CBLocation.GameScreen);
            }
        }

        void HandleShowResult(ShowResult result)
        {
            if (result == ShowResult.Finished) VideoWatched(1);
        }

        void didCompleteRewardedVideo(CBLocation location, int count)
        {
            Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
            VideoWatched(0);
        }

        /// <summary>
        /// type is 1 from the Unity Ads callback and 0 from the other SDK's, as the two callers
        /// pass it.
        /// </summary>
        void VideoWatched(int type)
        {
            videoSaveMe++;
            Analytics.CustomEvent("SeeVideo", new Dictionary<string, object>
            {
                { "type", type },
                { "location", AdsVideoZone.SafeMeI }
            });
            Continue();
        }

        /// <summary>
        /// The first save-me ever unlocks its achievement.
        /// </summary>
        private void Continue()
        {
            StopCoroutine(countdown);
            SaveMePanel.SetActive(false);
            PlayerMovement.Instance.ContinueAfterSaveMe();
            TrackPart.StartMove();
            if (!PlayerPrefsElite.GetBoolean(Prefs.Ach_1safeme))
            {
                PlayerPrefsElite.SetBoolean(Prefs.Ach_1safeme, true);
                UM_GameServiceManager.Instance.UnlockAchievement(Achievments.SafeMe1);
            }
        }

        public void Decline()
        {
            StopCoroutine(countdown);
            SaveMePanel.SetActive(false);
            ResultUI.Instance.ShowResult();
        }

        public int GetSafeMeCount(bool paid)
        {
            return paid ? paidSaveMe : videoSaveMe;
        }
    }
}
