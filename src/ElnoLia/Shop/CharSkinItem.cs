/*
 * Holds one character skin's price, currency and button, and switches which currency icon is shown
 * beside the price.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElnoLia.Shop
{
    public class CharSkinItem : MonoBehaviour
    {
        public CurrencyType UsedCurrency;
        
        public GameObject DiamondImage;
        public GameObject CoinImage;
        public int Price = 1000;
        public int SkinId;

        public SkinState State;
        public Button Button;
        public Text ButtonText;

        public Animation SkinAnim;

        /// <summary>
        /// Copies currency and price from another item and shows the icon that matches the copied
        /// currency.
        /// </summary>
        public void SetPrice(CharSkinItem item)
        {
            if (item.UsedCurrency == CurrencyType.Diamonds)
            {
                DiamondImage.SetActive(true);
                CoinImage.SetActive(false);
            }
            else
            {
                DiamondImage.SetActive(false);
                CoinImage.SetActive(true);
            }


            UsedCurrency = item.UsedCurrency;
            Price = item.Price;
        }

        /// <summary>
        /// When active, the button text becomes the price, centred, with one currency icon. When
        /// inactive, both icons are hidden and the text is left unchanged but aligned left.
        /// </summary>
        public void SetActivePrice(bool active)
        {
            if (active)
            {
                ButtonText.text = Price.ToString();
                ButtonText.alignment = TextAnchor.MiddleCenter;
                if (UsedCurrency == CurrencyType.Diamonds)
                {
                    DiamondImage.SetActive(true);
                    CoinImage.SetActive(false);
                }
                else
                {
                    DiamondImage.SetActive(false);
                    CoinImage.SetActive(true);
                }
            }
            else
            {
                DiamondImage.SetActive(false);
                CoinImage.SetActive(false);
                ButtonText.alignment = TextAnchor.MiddleLeft;
            }
        }
    }

}
