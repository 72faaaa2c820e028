/*
 * Runs the in-game score. Each frame while the track moves, it adds distance and score; score
 * grows by the track travel times a multiplier, which steps up as picked-up items fill a counter.
 * Pickups arrive through IncreaseFactor, AddAdditionalScore and AddCoin, which do nothing when no
 * Instance exists. Coins also fill a bonus meter that fires a shield, boost or turbo when full,
 * and they drive a rising pickup pitch. Two timer slots show active power-ups and call an optional
 * callback on expiry, while achievements and distance milestones are checked each moving frame.
 */
using System.Collections.Generic;
using System.Collections;
using ElnoLia.Track;
using UnityEngine;
using UnityEngine.UI;
using ElnoLia.Player;

namespace ElnoLia
{
    [RequireComponent(typeof(AudioSource))]
    public class ScoreManager : MonoBehaviour
    {

        /// <summary>
        /// Set in Awake; the static entry points read it.
        /// </summary>
        public static ScoreManager Instance;

        public Text ScoreFactorAnimText;
        public Animation ScoreFactorAnimation;

        [Header("Score")]
        public Text ScoreText;
        /// <summary>
        /// Run score as a float; it gains fractional track travel each frame and is shown rounded.
        /// </summary>
        public float Score;

        public Text DistanceMailStoneText;
        public Animation DistanceMailStoneAnim;
        /// <summary>
        /// Index of the next milestone in Mailstones.
        /// </summary>
        private int MailStoneIndex=0;
        /// <summary>
        /// Distance milestones. Once the last one is passed, its value is raised by 500 each time,
        /// so after 1000 come 1500, 2000 and so on.
        /// </summary>
        private int[] Mailstones=new int[]{100,250,500,750,1000};
        [HideInInspector]
        public float distance;

        [Header("ScoreFactor")]
        public Text ScoreFactorText;
        public Image FactorRadialImage;
        public float UpdateFactorSpeed = 2f;
        /// <summary>
        /// Fill value that FactorRadialImage eases toward in Update.
        /// </summary>
        private float toFactorRadial;
        private bool updateFactorRadial;
        private float updateFactorTime;

        [Header("Currency")]
        public Text CoinsText;
        public int Coins;
        public Text DiamondText;

        [Header("PowerUpTimer")]
        public PowerUpTimerUI[] PowerUpTimers;
        public Sprite[] PowersSprites;

        [Header("PoweUpBonus")]
        public Image PowerUpBonusRadial;
        public Image PowerUpBonusIcon;
        public Sprite[] PowerUpBonusSprites;
        /// <summary>
        /// Coins needed to fire each bonus, indexed by UseBonus like PowerUpBonusSprites.
        /// </summary>
        public int[] PowerUpBonusValues;

        [Header("Audio")]
        public AudioSource CoinPickUpAudio;
        public AudioSource DestroyObstalesAudio;
        [Header("CoinPitch")]
        public float deltaTimeForPitch = 0.2f;
        /// <summary>
        /// Shortest gap between coin sounds within a fast streak.
        /// </summary>
        public float MinTimeToPlayeCoinPickUp = 0.12f;
        public float MaxPitch = 2f;
        public float PitchStep = 0.2f;

        /// <summary>
        /// Filled in InitPowerUpTimers; holds only Turbo, Boost and Magnet.
        /// </summary>
        private Dictionary<PowerUpType, Sprite> PowersSpritesDict = new Dictionary<PowerUpType, Sprite>();

        /// <summary>
        /// Entry [factor - 1] is the counter total needed to move from that factor to the next. At
        /// 1x it takes 5 points, which is ten coins at 0.5 each; at 2x it takes 30. The 1e+6
        /// entries make the last steps need a million points.
        /// </summary>
        private float[] _pointsBeforeFactor = new float[]{5f,30f,50f,100f,150f,200f,
                                                            200f,200f,200f,200f,200f,200f,200f,200f,200f,200f,
                                                            500f,750f,1000f,1500f,2000f,
                                                            1e+6f,1e+6f,1e+6f};
        /// <summary>
        /// Points toward the next factor; set back to 0 at each step.
        /// </summary>
        private float _counterFactor = 0f;
        private int _currentScoreFactor = 1;

        /// <summary>
        /// Cached achievement flags, loaded from saved values in Start, so an achievement already
        /// earned is not unlocked again.
        /// </summary>
        bool dist1 = false;
        bool dist2 = false;
        bool dist3 = false;
        bool dist4 = false;
        bool ach_coins = false;
        bool ach_points = false;

        void Awake ()
        {
            Instance = this;
            ScoreText.text = "0";
            CoinsText.text = "0";
            // Diamonds are shown straight from the saved hard currency.
            DiamondText.text = PlayerPrefsElite.GetInt (Prefs.HardCurrency).ToString ();
            InitPowerUpTimers ();
            InitPowerBonus ();
        }

        void Start()
        {
            CheckPrefsAchievments();
        }

        void CheckPrefsAchievments ()
        {
            dist1 = PlayerPrefsElite.GetBoolean(Prefs.Ach_500km);
            dist2 = PlayerPrefsElite.GetBoolean(Prefs.Ach_1kkm);
            dist3 = PlayerPrefsElite.GetBoolean(Prefs.Ach_10kkm);
            dist4 = PlayerPrefsElite.GetBoolean(Prefs.Ach_1mkm);
            ach_coins = PlayerPrefsElite.GetBoolean(Prefs.Ach_500stars);
            ach_points = PlayerPrefsElite.GetBoolean(Prefs.Ach_10kpoints);
        }

        /// <summary>
        /// Points and coins are checked independently. The distance achievements form an else-if
        /// chain: only the first one not yet earned is tested, so they unlock in order, at most one
        /// per call.
        /// </summary>
        void CheckAchievments ()
        {
            // Achievments of points
            if(ach_points == false)
            {
                if(Score > 10000f)
                {
                    ach_points = true;
                    PlayerPrefsElite.SetBoolean(Prefs.Ach_10kpoints, true);
                    UM_GameServiceManager.Instance.UnlockAchievement(Achievments.Points10k);
                }
            }

            // Achievments of coins
            if(ach_coins == false)
            {
                if(Coins > 500)
                {
                    ach_coins = true;
                    PlayerPrefsElite.SetBoolean(Prefs.Ach_500stars, true);
                    UM_GameServiceManager.Instance.UnlockAchievement(Achievments.Stars500);
                }
            }

            // Achievments of distances
            if(dist1 == false)
            {
                if(distance > 500f)
                {
                    dist1 = true;
                    PlayerPrefsElite.SetBoolean(Prefs.Ach_500km, true);
                    UM_GameServiceManager.Instance.UnlockAchievement(Achievments.Dist500);
                }
            }
            else if(dist2 == false)
            {
                if(distance > 1000f)
                {
                    dist2 = true;
                    PlayerPrefsElite.SetBoolean(Prefs.Ach_1kkm, true);
                    UM_GameServiceManager.Instance.UnlockAchievement(Achievments.Dist1000);
                }
            }
            else if(dist3 == false)
            {
                if(distance > 10000f)
                {
                    dist3 = true;
                    PlayerPrefsElite.SetBoolean(Prefs.Ach_10kkm, true);
                    UM_GameServiceManager.Instance.UnlockAchievement(Achievments.Dist10k);
                }
            }
            else if(dist4 == false)
            {
                if(distance > 1000000f)
                {
                    dist4 = true;
                    PlayerPrefsElite.SetBoolean(Prefs.Ach_1mkm, true);
                    UM_GameServiceManager.Instance.UnlockAchievement(Achievments.Dist1m);
                }
            }
        }
        /// <summary>
        /// Shows at most one milestone per frame. The format prints the digits followed by ' km',
        /// so 250 is shown as 250 km.
        /// </summary>
        void CheckMailStone ()
        {
            if(distance>Mailstones[MailStoneIndex])
            {
                DistanceMailStoneText.text=Mailstones[MailStoneIndex].ToString("########### 'km'");
                DistanceMailStoneText.gameObject.SetActive(true);
                DistanceMailStoneAnim.Play();
                StartCoroutine(HideMailStoneText());
                MailStoneIndex++;
                if(MailStoneIndex>=Mailstones.Length)
                {
                    MailStoneIndex=Mailstones.Length-1;
                    Mailstones[MailStoneIndex]+=500;
                }
            }
        }
        IEnumerator HideMailStoneText()
        {
            yield return new WaitForSeconds(1.0f);
            DistanceMailStoneText.gameObject.SetActive(false);
        }
        /// <summary>
        /// Does nothing while the track is stopped, so distance, score and power-up timers all
        /// freeze. Otherwise d is the track travel for this frame: with speed 10 and a 0.02 s
        /// frame, d is 0.2, distance gains 0.4 and score at 3x gains 0.6.
        /// </summary>
        void  Update ()
        {
            if(!TrackPart.IsMoving)
            {
                temptime=Time.time;
                return;
            }
            float d = TrackPart.Speed*Time.deltaTime;
            distance+=(d*2);
            CheckAchievments();
            CheckMailStone();
            Score += d * _currentScoreFactor;
            ScoreText.text = Score.ToString("N0");
            
            // updating radial image, radial image - how much need to get before next multiplier
            if(updateFactorRadial)
            {
                // Lerping by speed times frame time each frame eases the fill toward its target
                // instead of jumping.
                updateFactorTime = UpdateFactorSpeed*Time.deltaTime;
                FactorRadialImage.fillAmount = Mathf.Lerp (FactorRadialImage.fillAmount, toFactorRadial, updateFactorTime);
            }

            // updating power up timers
            for(int i = 0; i < 2; i++)
            {
                if(PowerUpTimers[i].puTimerActive)
                {
                    // The compound assignment stores the new elapsed time in the slot and also
                    // uses it here.
                    float _time = PowerUpTimers[i].puTimer += Time.deltaTime;
                    float _totalTime = PowerUpTimers[i].puTime;
                    PowerUpTimers[i].PuTimerRadialImage.fillAmount = _time/_totalTime;

                    if(_time >= _totalTime)
                    {
                        PowerUpTimers[i].puTimerActive = false;
                        PowerUpTimers[i].PowerUpPanel.SetActive(false);
                        // The callback runs after the panel is hidden and the slot is marked
                        // inactive, so it can start a new timer in that slot.
                        if(PowerUpTimers[i].callback!=null) PowerUpTimers[i].callback();
                    }
                }
            }
        }

        public delegate void PowerUpFinishCallback();
        #region PowerUpBonuses
        /// <summary>
        /// Selected bonus type, clamped to 0..3 from the saved value; it indexes the bonus sprites
        /// and values.
        /// </summary>
        private int UseBonus;
        private int currentProgressBonus = 0;
        private void InitPowerBonus ()
        {
            PowerUpBonusRadial.fillAmount = 0f;
            UseBonus = Mathf.Clamp (PlayerPrefsElite.GetInt (Prefs.BoostBUsed), 0, 3);
            PowerUpBonusIcon.sprite = PowerUpBonusSprites [UseBonus]; 
        }
        /// <summary>
        /// Called for each coin. The fill is coins so far divided by the needed count; it is full
        /// at exactly that count, and the bonus fires on the next coin, when the ratio passes 1.
        /// With 20 needed, the 21st coin fires it and the meter starts over.
        /// </summary>
        private void BonusProgress ()
        {
            currentProgressBonus++;
            float _f = (float)currentProgressBonus/PowerUpBonusValues[UseBonus];
            if(_f <= 1f)
            {
                PowerUpBonusRadial.fillAmount = _f;
            }
            else
            {
                // A value that matches no case fires nothing but still resets the meter.
                switch((BoostBonusEnum)UseBonus)
                {
                    case BoostBonusEnum.Shield:
                        PlayerMovement.SetActiveShield(true);
                        break;
                    case BoostBonusEnum.Boost:
                        PlayerMovement.Instance.BoostPower();
                        break;
                    case BoostBonusEnum.Turbo:
                        PlayerMovement.Instance.TurboPower();
                        break;
                }
                PowerUpBonusRadial.fillAmount = 0f;
                currentProgressBonus = 0;
            }
        }
        #endregion PowerUpBonuses
        #region PowerUpTimers
        /// <summary>
        /// The sprite order in PowersSprites is Turbo, Boost, Magnet. Called once from Awake, since
        /// Add throws on a repeated key.
        /// </summary>
        private void InitPowerUpTimers ()
        {
            PowerUpTimers[0].PowerUpPanel.SetActive (false);
            PowerUpTimers[1].PowerUpPanel.SetActive (false);
            PowersSpritesDict.Add(PowerUpType.Turbo, PowersSprites[0]);
            PowersSpritesDict.Add(PowerUpType.Boost, PowersSprites[1]);
            PowersSpritesDict.Add(PowerUpType.Magnet, PowersSprites[2]);
        }

        /// <summary>
        /// Picks a slot. An active slot with the same type is restarted in place, as is a Boost
        /// slot when Turbo starts. Otherwise it takes slot 0 if free, else slot 1, which is
        /// overwritten even when busy. The chosen slot's clock restarts at 0 with the new duration.
        /// pu must be a key of PowersSpritesDict, or the sprite lookup throws after the slot is
        /// already set.
        /// </summary>
        public void StartNewPowerUpTimer (PowerUpType pu, float time, PowerUpFinishCallback callback = null)
        {
            int clock = 0;
            bool newId = true;
            for(clock = 0; clock < 2; clock++)
            {
                if(PowerUpTimers[clock].puTimerActive)
                {
                    if(PowerUpTimers[clock].PowerUpType == pu ||
                        (pu == PowerUpType.Turbo && PowerUpTimers[clock].PowerUpType == PowerUpType.Boost))
                    {
                        newId = false;
                        break;
                    }
                }
            }
            if(newId)
            {
                // When no match was found, the loop left clock at 2, so the slot is chosen again
                // here.
                clock = PowerUpTimers[0].puTimerActive ? 1 : 0;
            }

            PowerUpTimers[clock].puTimer = 0f;
            PowerUpTimers[clock].puTime = time;
            PowerUpTimers[clock].puTimerActive = true;
            PowerUpTimers[clock].PowerUpPanel.SetActive(true);
            PowerUpTimers[clock].PowerUpType = pu;
            PowerUpTimers[clock].callback = callback;
            PowerUpTimers[clock].PowerUpImage.sprite = PowersSpritesDict[pu];
        }

        public void StopPowerUp (PowerUpType pu)
        {
            int clock = 0;
            // Slot 1 is stopped only if it holds this type; otherwise slot 0 is stopped whatever
            // it holds.
            if(PowerUpTimers[1].PowerUpType == pu) clock = 1;

            PowerUpTimers[clock].puTimerActive = false;
            PowerUpTimers[clock].PowerUpPanel.SetActive (false);
        }

        #endregion PowerUpTimers
        #region Score_Increasing
        /// <summary>
        /// Adds the item's weight to the factor counter and one point to the score.
        /// </summary>
        public static void  IncreaseFactor (ScoreItem item)
        {
            if (Instance != null) {
                Instance.IncreaseFactorMember (item);
                AddAdditionalScore (item);
            }
        }

        /// <summary>
        /// Weights: coin 0.5, power-up 2, destruction 5 with its sound, anything else 1.
        /// </summary>
        private void  IncreaseFactorMember (ScoreItem item)
        {
            float f = 0f;
            switch (item)
            {
                case ScoreItem.Coin:
                    f = 0.5f;
                    break;
                case ScoreItem.PowerUp:
                    f = 2f;
                    break;
                case ScoreItem.Destruction:
                    f = 5f;
                    DestroyObstalesAudio.Play();
                    break;
                default:
                    f = 1f;
                    break;
            }

            // add point
            _counterFactor += f;

            // check for next factor
            if (_counterFactor >= _pointsBeforeFactor [_currentScoreFactor - 1]) 
            {
                _currentScoreFactor++;

                // The format puts an x after the digits, so 3 shows as 3x.
                ScoreFactorText.text = _currentScoreFactor.ToString ("#'x'");
                ScoreFactorAnimText.text = ScoreFactorText.text;
                ScoreFactorAnimation.gameObject.SetActive (true);
                ScoreFactorAnimation.Play ();
                // Hides the pop-up one second later.
                StartCoroutine (HideScoreFactorAnim ());

                _counterFactor = Mathf.Clamp (_counterFactor - _pointsBeforeFactor [_currentScoreFactor - 1], 0f, 100f);
                // Any points above the threshold are discarded; the next factor counts from zero.
                _counterFactor = 0f;

                // Reaching a new factor adds one more point of score.
                AddAdditionalScore (ScoreItem.MultiplierEffect);
            }
            else
            {
                // On the first add after a reset, the counter was near zero before this add, so
                // the ring snaps to empty rather than easing down from full.
                if(_counterFactor - f < 0.01f)
                {
                    FactorRadialImage.fillAmount = 0f;
                    toFactorRadial = 0f;
                }

                // And radial image
                toFactorRadial = Mathf.Clamp(_counterFactor / _pointsBeforeFactor [_currentScoreFactor - 1], 0f, 1f);

                updateFactorRadial = true;
            }

            if(updateFactorTime >= 1f) updateFactorTime = 0f;

        }

        private IEnumerator HideScoreFactorAnim()
        {
            yield return new WaitForSeconds(1f);
            ScoreFactorAnimation.gameObject.SetActive(false);
        }

        /// <summary>
        /// Adds one point whatever the item.
        /// </summary>
        public static void AddAdditionalScore (ScoreItem item)
        {
            if (Instance != null) {
                Instance.Score += 1f;
            }
        }

        public static void AddCoin ()
        {
            if (Instance != null) 
                Instance.AddCoinMember ();
        }

        /// <summary>
        /// Each coin feeds the bonus meter, raises Coins and plays the pickup sound.
        /// </summary>
        private void AddCoinMember ()
        {
            BonusProgress ();
            CoinsText.text = (++Coins).ToString ();
            if(CoinPickUpAudio != null)
            {
                // Coins within deltaTimeForPitch of the previous one form a streak. Pitch rises by
                // PitchStep while below MaxPitch, and the sound plays only if
                // MinTimeToPlayeCoinPickUp has passed since the last streak sound. With the
                // defaults, a first coin followed by three quick ones takes the pitch from 1 to
                // 1.6.
                if(Time.time - lastCoinPickUp < deltaTimeForPitch)
                {
                    if(CoinPickUpAudio.pitch < MaxPitch) CoinPickUpAudio.pitch += PitchStep;
                    if(Time.time - lastCoinPickUpSound >= MinTimeToPlayeCoinPickUp)
                    {
                        CoinPickUpAudio.Play();
                        lastCoinPickUpSound = Time.time;
                    }
                }
                else
                {
                    // A gap ends the streak: the pitch goes back to 1 and the sound always plays.
                    CoinPickUpAudio.pitch = 1f;
                    CoinPickUpAudio.Play();
                }
                // Updated on every coin, so a streak lasts while the gaps stay short.
                lastCoinPickUp = Time.time;
            }
        }

        private float lastCoinPickUp;
        private float lastCoinPickUpSound;

        #endregion Score_Increasing
        #region DiamondsMembers
        /// <summary>
        /// Saves one more hard currency without touching the text, which UpdateDiamond refreshes;
        /// works with no ScoreManager present.
        /// </summary>
        public static void AddDiamond()
        {
            int d = PlayerPrefsElite.GetInt (Prefs.HardCurrency);
            PlayerPrefsElite.SetInt (Prefs.HardCurrency, d + 1);
        }
        public static void UpdateDiamond ()
        {
            if(Instance != null)
            {
                int d = PlayerPrefsElite.GetInt (Prefs.HardCurrency);
                Instance.DiamondText.text = d.ToString ();
            }
        }

        #endregion DiamondsMembers
        private float temptime;
    }
    /// <summary>
    /// State of one power-up slot: puTimer is the elapsed seconds, puTime the duration, and the
    /// radial fill shows their ratio.
    /// </summary>
    [System.Serializable]
    public class PowerUpTimerUI
    {
        public GameObject PowerUpPanel;
        public Image PuTimerRadialImage;
        public Image PowerUpImage;
        [HideInInspector]
        public float puTime;
        [HideInInspector]
        public float puTimer;
        [HideInInspector]
        public bool puTimerActive;
        [HideInInspector]
        public PowerUpType PowerUpType;
        [HideInInspector]
        public ScoreManager.PowerUpFinishCallback callback;
    }

}
