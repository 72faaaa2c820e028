/*
 * Drives one boost bonus entry in the shop. On enable it reads from PlayerPrefsElite whether the
 * bonus is owned and which bonus is in use, then shows either a buy button with the price or a
 * select button. The static SelectedItem is shared by all entries, so selecting or buying one
 * resets the previous entry to SELECT before marking the new one, keeping a single SELECTED entry.
 * Purchases go through CurrencyMenuController.TryBuy and are reported to Unity Analytics.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

using System.Collections.Generic;

namespace ElnoLia
{
    public class BoostBonusItem : MonoBehaviour
    {

        private static BoostBonusItem SelectedItem;

        public BoostBonusEnum Type;
        
        public int price = 1000;

        public Button SelectButton;
        public GameObject BuyButton;
        public Text PriceText;
        public Text SelectedText;

        void Start1()
        {
            if(SelectedItem == this)
            {
                SelectedItem.SelectButton.interactable = false;
            }
            
        }

        void OnEnable()
        {

            // The ownership key is the prefix plus the enum's integer value; a stored value of 1
            // or more means owned.
            int itemState = PlayerPrefsElite.GetInt( Prefs.BoostBPre + ( (int) Type ).ToString() );

            // The bonus whose value is 0 never needs buying.
            if(itemState < 1 && (int)Type != 0)
            {
                BuyButton.SetActive( true );
                SelectButton.gameObject.SetActive( false );

                PriceText.text = price.ToString();
            }
            else
            {
                BuyButton.SetActive( false );
                SelectButton.gameObject.SetActive( true );

                int usedBonus = PlayerPrefsElite.GetInt( Prefs.BoostBUsed );
                if (usedBonus == (int)Type)
                {
                    SetSelectedButton();
                }
                else
                {
                    SetSelectButton();
                }
     
            }


        }


        void SetSelectButton()
        {
            BuyButton.SetActive( false );
            SelectButton.gameObject.SetActive( true );

            SelectedText.text = "SELECT";
            SelectButton.interactable = true;
        }

        void SetSelectedButton()
        {
            BuyButton.SetActive( false );
            SelectButton.gameObject.SetActive( true );

            // Because it saves here, every selection, including the one made on enable, rewrites
            // the in-use bonus.
            PlayerPrefsElite.SetInt( Prefs.BoostBUsed, (int)Type );

            SelectedItem = this;

            SelectedText.text = "SELECTED";
            SelectButton.interactable = false;
        }

        public void SelectItemCallback()
        {
            Shop.ShopUI.PlayButtonSoundSt();

            if( SelectedItem != null )
            {
                SelectedItem.SetSelectButton();
            }
            SetSelectedButton();
        }

        public void BuyItemCallback()
        {
            Shop.ShopUI.PlayButtonSoundSt();

            // Pearl is not Diamonds, so TryBuy charges it from the soft currency balance.
            if ( CurrencyMenuController.Instance != null 
                && CurrencyMenuController.Instance.TryBuy( CurrencyType.Pearl, price ) )
            {
                PlayerPrefsElite.SetInt( Prefs.BoostBPre + ( (int) Type ).ToString(), 1 );
                if( SelectedItem != null )
                {
                    SelectedItem.SetSelectButton();
                }
                SetSelectedButton();

                Dictionary<string, object> data = new Dictionary<string, object>();
                data.Add( "bonusid", (int) Type );
                data.Add( "price", price );
                // This is read after TryBuy, so it records the balance left after the purchase.
                data.Add( "pearls", PlayerPrefsElite.GetInt( Prefs.SoftCurrency ) );

                Analytics.CustomEvent( "BuyBoostBonus", data );
            }
        }
    }
}
