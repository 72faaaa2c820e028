/*
 * Shows the head-start offer for ShowTime seconds when the scene starts. If a Unity Ads video in
 * the head-start zone finishes, it hides the offer, starts turbo on the runner and logs the view.
 */
using System.Collections;
using System.Collections.Generic;
using ElnoLia.Player;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

namespace ElnoLia
{
    /// <summary>
    /// Offers a head start at the run's start: a finished video starts the turbo. The panel hides when
    /// used or after ShowTime seconds.
    /// </summary>
    public class HeadStartUI : MonoBehaviour
    {
        public static bool UsedHeadStart;

        public GameObject Panel;
        public float ShowTime = 4f;

        private IEnumerator Start()
        {
            // Reset at each scene start, so a head start from the last run does not carry over.
            UsedHeadStart = false;
            Panel.SetActive(true);
            yield return new WaitForSeconds(ShowTime);
            Panel.SetActive(false);
        }

        public void WatchVideo()
        {
            if (Advertisement.IsReady(AdsVideoZone.Headstart))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show(AdsVideoZone.Headstart, options);
            }
        }

        void HandleShowResult(ShowResult result)
        {
            // A skipped or failed video gives nothing and leaves the panel as it is.
            if (result != ShowResult.Finished) return;
            UsedHeadStart = true;
            Panel.SetActive(false);
            PlayerMovement.Instance.TurboPower();
            Analytics.CustomEvent("SeeVideo", new Dictionary<string, object>
            {
                { "type", 1 },
                { "location", AdsVideoZone.HeadstartI }
            });
        }
    }
}
