using UnityEngine;
using UnityEngine.UI;

namespace ElnoLia.Shop
{
    /// <summary>
    /// Credits a reward or a purchase and shows it in a popup until its Close button is pressed.
    /// </summary>
    public class TakeYourMoneyPopup : MonoBehaviour
    {
        private static TakeYourMoneyPopup Instance;

        public GameObject Panel;
        public Text AmountText;

        private void Awake()
        {
            Instance = this;
            Panel.SetActive(false);
        }

        /// <summary>
        /// Diamonds go to the hard currency; Pearl and Coins to the soft one.
        /// </summary>
        public static void Show(Transform parent, CurrencyType type, int amount)
        {
            CurrencyMenuController.AddCurrency(type == CurrencyType.Diamonds ? CurrencyType.Diamonds : CurrencyType.Coins, amount);
            if (Instance == null) return;
            Instance.transform.SetParent(parent, false);
            Instance.AmountText.text = "+" + amount + " " + type;
            Instance.Panel.SetActive(true);
        }

        public void Close()
        {
            Panel.SetActive(false);
        }
    }
}
