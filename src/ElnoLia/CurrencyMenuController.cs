/*
 * Keeps the soft and hard currency balances in static fields mirrored to PlayerPrefsElite, and
 * shows them on the menu texts when an Instance exists. Static methods work without a scene
 * instance: they update the stored values and only skip the text refresh. Start loads both
 * balances and the high score for display.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElnoLia
{
    public class CurrencyMenuController : MonoBehaviour
    {
        public static CurrencyMenuController Instance;
        public Text HardCurText;
        public Text SoftCurText;
        public Text ScoreText;

        /// <summary>
        /// These are static so that static callers and any later instance see the same cached
        /// balances.
        /// </summary>
        private static int hardCurrencyValue;
        private static int softCurrencyValue;
        public int HardCurrencyValue
        {
            get { return hardCurrencyValue; }
        }
        public int SoftCurrencyValue
        {
            get { return softCurrencyValue; }
        }

        private void Awake()
        {
            Instance = this;
        }

        // Use this for initialization
        void Start()
        {
            softCurrencyValue = PlayerPrefsElite.GetInt( Prefs.SoftCurrency );
            hardCurrencyValue = PlayerPrefsElite.GetInt( Prefs.HardCurrency );

            SoftCurText.text = softCurrencyValue.ToString();
            HardCurText.text = hardCurrencyValue.ToString();

            ScoreText.text = PlayerPrefsElite.GetInt(Prefs.HighScore).ToString();
        }

        /// <summary>
        /// Reads the stored balance rather than the cache, adds value and saves. Currencies other
        /// than Coins and Diamonds change nothing, though show still refreshes the texts.
        /// </summary>
        public static void AddCurrency( CurrencyType currency, int value, bool show = true )
        {
            if( currency == CurrencyType.Coins )
            {
                softCurrencyValue = PlayerPrefsElite.GetInt( Prefs.SoftCurrency ) + value;
                PlayerPrefsElite.SetInt( Prefs.SoftCurrency, softCurrencyValue );
            }
            if( currency == CurrencyType.Diamonds )
            {
                hardCurrencyValue = PlayerPrefsElite.GetInt( Prefs.HardCurrency ) + value;
                PlayerPrefsElite.SetInt( Prefs.HardCurrency, hardCurrencyValue );
            }
            if( show )
            {
                UpdateCurrencyUI();
            }
        }


        private static void SetHardCurrency( int amount )
        {
            hardCurrencyValue = amount;
            PlayerPrefsElite.SetInt( Prefs.HardCurrency, hardCurrencyValue );
            UpdateCurrencyUI();
        }

        private static void SetSoftCurrency( int amount )
        {
            softCurrencyValue = amount;
            PlayerPrefsElite.SetInt( Prefs.SoftCurrency, softCurrencyValue );
            UpdateCurrencyUI();
        }

        /// <summary>
        /// Without an Instance the texts are left alone, but the static values have already
        /// changed.
        /// </summary>
        public static void UpdateCurrencyUI()
        {

            if( Instance != null )
            {
                Instance.SoftCurText.text = softCurrencyValue.ToString();
                Instance.HardCurText.text = hardCurrencyValue.ToString();
            }
        }

        /// <summary>
        /// Reloads the balance from storage before comparing, so an out-of-date cache cannot decide
        /// the purchase. A price equal to the balance succeeds and leaves 0. Any currency other
        /// than Diamonds is charged from the soft balance. On false nothing is written.
        /// </summary>
        public bool TryBuy( CurrencyType cur, int price )
        {
            if( cur == CurrencyType.Diamonds )
            {
                hardCurrencyValue = PlayerPrefsElite.GetInt( Prefs.HardCurrency );
                if( price <= hardCurrencyValue )
                {
                    SetHardCurrency( hardCurrencyValue - price );
                    return true;
                }
            }
            else
            {
                softCurrencyValue = PlayerPrefsElite.GetInt( Prefs.SoftCurrency );
                if( price <= softCurrencyValue )
                {
                    SetSoftCurrency( softCurrencyValue - price );
                    return true;
                }
            }

            return false;
        }
    }
}
